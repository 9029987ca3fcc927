/*
 * Scriptable data asset whose Init publishes it as the static Instance. Init then initializes the
 * profile and every config in a fixed order, so lookups such as the attack and NPC dictionaries
 * only work after it has run.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// The strategy game's data asset: the profile, the configs and the fight to play.
    /// </summary>
    public class StrategyGameData : XJScriptableObject {

        public static StrategyGameData Instance;

        public ProfileData profile;

        public GameMode currentGameMode;
        public string currentStageId;

        public CharacterDataConfig characterDataConfig;
        public CharacterGrowDataConfig characterGrowDataConfig;
        public WeaponConfig weaponConfig;
        public EquipConfig equipConfig;
        public GlobalDataConfig globalDataConfig;
        public StageDataConfig stageDataConfig;
        public DropPackageConfig dropPackageConfig;
        public AIConfig aiConfig;
        public NPCConfig npcConfig;
        public AttackDataConfig attackDataConfig;
        public FightCandidateConfig fightCandidateConfig = new FightCandidateConfig();

        public override void Init() {
            // Instance is assigned first, so code reached during the following Init calls can
            // already use it. A later Init on another asset replaces it.
            Instance = this;
            profile.Init();
            characterDataConfig.Init();
            characterGrowDataConfig.Init();
            weaponConfig.Init();
            equipConfig.Init();
            globalDataConfig.Init();
            stageDataConfig.Init();
            dropPackageConfig.Init();
            aiConfig.Init();
            npcConfig.Init();
            attackDataConfig.Init();
            // An exception thrown by any earlier Init stops the sequence and leaves this and the
            // other later configs unbuilt.
            fightCandidateConfig.Init();
        }
    }
}
