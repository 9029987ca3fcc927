/*
 * Builds and places the battle's characters and keeps the two team lists that combat code queries.
 * Init must run first: it lays out the ground and sky spawn rows from global config values, picks
 * the stage's opponent waves for the game mode, and caches the character and NPC tables.
 * GenerateOneUnit is the common path for every unit. It takes an object from Resources or the
 * pool, applies Spine skins, colours the health bar, places the unit on a row, initializes it and
 * adds it to PlayerTeamList or OpponentTeamList. CallOpponent drives timed waves through
 * GenerateUnits, and the CHARACTER_DEAD listener removes dead units from the lists.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// Carries an explicit spawn point. When GenerateOneUnit gets a non-null instance, this
	/// position replaces the random row choice for every character type that is placed.
	/// </summary>
	public class BornConfig
	{
		public Vector3 BornPosition;

		public BornConfig(Vector3 BornPosition)
		{
			this.BornPosition = BornPosition;
		}
	}
	/// <summary>
	/// Exposes itself through the static Instance set in Awake. Other code reads its team lists,
	/// spawn rows and Y bounds, so those stay null or zero until Init has run.
	/// </summary>
	public class CharacterLoader : MonoBehaviour
    {
        #region 脚本工具生成的代码
        /// <summary>
        /// GROUND_Y_MIN and GROUND_Y_MAX are copied from the bottom and top player ground rows in
        /// Init. SKY_Y_MIN and SKY_Y_MAX are copied the same way from the player sky rows.
        /// </summary>
        [HideInInspector]
        public float GROUND_Y_MIN;
        [HideInInspector]
        public float GROUND_Y_MAX;
        [HideInInspector]
        public float SKY_Y_MIN;
        [HideInInspector]
        public float SKY_Y_MAX;
        private const float PLAYER_BORN_OFFSET_X = -7f;
        private const float ENEMY_BORN_OFFSET_X = 27f;
        private const float CHARACTER_BORN_OFFSET_Y = -2f;
        /// <summary>
        /// Init fills 8 ground slots: indexes 0–3 form the player column at x = -7 and indexes 4–7
        /// form the opponent column at x = 27, each listed from the bottom row upward.
        /// </summary>
        public Vector2[] groundBornPosition;
        /// <summary>
        /// Init fills 6 sky slots: indexes 0–2 sit in the player column and 3–5 in the opponent
        /// column, using the same x offsets as the ground rows.
        /// </summary>
        public Vector2[] skyBornPosition;
        /// <summary>
        /// Highest value Endless_Round may reach. Init sets it to the global value under key "113"
        /// minus one, and InstallEnemy stops incrementing the round once the round equals it.
        /// </summary>
        private int Endlless_MaxLevel;
        /// <summary>
        /// Counts finished passes over the loop wave in endless mode. CallOpponent moves to a new
        /// stage after 2 passes, and InstallEnemy resets the count to 0.
        /// </summary>
        private int EndlessRepeatTimes;

        /// <summary>
        /// Character and NPC tables cached by Init. CallOpponent resolves each wave entry's
        /// opponentId to an NPC and then to that NPC's characterId.
        /// </summary>
        private Dictionary<string, CharacterData> characterDataDictionary;
        private Dictionary<string, NPCData> npcDataDictionary;

        /// <summary>
        /// Incremented only when GenerateOneUnit posts CHARACTER_BORN, so it counts those
        /// notifications rather than every unit created. Init resets it to 0.
        /// </summary>
        public int TotalCount;
        #endregion

        #region Get/Set
        /// <summary>
        /// Wave lists read by CallOpponent. They hold the stage data's own list objects rather than
        /// copies, and InstallEnemy swaps them for another stage's lists in endless mode.
        /// </summary>
        public List<OpponentUnit> OpponentContainer_Init { get; protected set; }
        public List<OpponentUnit> OpponentContainer_Loop { get; protected set; }
        /// <summary>
        /// Living units per side. GenerateOneUnit adds to them and OnCharacterDead removes from
        /// them, and both are null until Init creates them.
        /// </summary>
        public List<Character> OpponentTeamList { get; protected set; }
        public List<Character> PlayerTeamList { get; protected set; }
        /// <summary>
        /// Added to each wave entry's numeric opponentId in endless mode to pick a stronger NPC. It
        /// starts at -1 in Init and is raised by InstallEnemy.
        /// </summary>
        public int Endless_Round { get; set; }

        #endregion

        public static CharacterLoader Instance;

        /// <summary>
        /// Publishes this component as the static Instance; OnDestroy sets it back to null.
        /// </summary>
        void Awake()
        {
            Instance = this;
        }


        void OnEnable() {
			// Subscribes while enabled so deaths posted through XJEventManager remove units from
			// the team lists; OnDisable unsubscribes with a new delegate for the same method.
			Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, new System.EventHandler(OnCharacterDead));
        }
         void OnDisable() {
			Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, new System.EventHandler(OnCharacterDead));
        }

        void OnDestroy() {
            // Clears the static reference so nothing reaches this loader after it is destroyed.
            StopCoroutine(CallOpponent());
            Instance = null;
        }

        #region 初始化

        //处理生成数据
        public void Init(string stageId)
        {
            // Creates fresh team lists, so calling Init again starts both sides empty. It must
            // precede any spawning or CallOpponent, because those read the lists, the rows and the
            // wave containers set up here.
            PlayerTeamList = new List<Character>();
            OpponentTeamList = new List<Character>();

            groundBornPosition = new Vector2[8];
            skyBornPosition = new Vector2[6];

            groundBornPosition[0] = new Vector2(PLAYER_BORN_OFFSET_X, CHARACTER_BORN_OFFSET_Y);
            // Each row above the first adds a config gap to the row below. With entries 2, 3 and 4
            // each equal to 1.5, the rows sit at y = -2, -0.5, 1 and 2.5.
            groundBornPosition[1] = new Vector2(PLAYER_BORN_OFFSET_X, groundBornPosition[0].y + StrategyGameData.Instance.globalDataConfig.globalDataList[2].value);
            groundBornPosition[2] = new Vector2(PLAYER_BORN_OFFSET_X, groundBornPosition[1].y + StrategyGameData.Instance.globalDataConfig.globalDataList[3].value);
            groundBornPosition[3] = new Vector2(PLAYER_BORN_OFFSET_X, groundBornPosition[2].y + StrategyGameData.Instance.globalDataConfig.globalDataList[4].value);

            // The opponent column repeats the same vertical spacing as the player column, moved to
            // x = 27.
            groundBornPosition[4] = new Vector2(ENEMY_BORN_OFFSET_X, CHARACTER_BORN_OFFSET_Y);
            groundBornPosition[5] = new Vector2(ENEMY_BORN_OFFSET_X, groundBornPosition[4].y + StrategyGameData.Instance.globalDataConfig.globalDataList[2].value);
            groundBornPosition[6] = new Vector2(ENEMY_BORN_OFFSET_X, groundBornPosition[5].y + StrategyGameData.Instance.globalDataConfig.globalDataList[3].value);
            groundBornPosition[7] = new Vector2(ENEMY_BORN_OFFSET_X, groundBornPosition[6].y + StrategyGameData.Instance.globalDataConfig.globalDataList[4].value);

            // The lowest sky row starts at -2 plus half of ground gap 2 plus entry 7. With entry 2
            // = 1.5 and entry 7 = 3, that gives -2 + 0.75 + 3 = 1.75; entries 5 and 6 then stack
            // the next two rows.
            skyBornPosition[0] = new Vector2(PLAYER_BORN_OFFSET_X, CHARACTER_BORN_OFFSET_Y + (StrategyGameData.Instance.globalDataConfig.globalDataList[2].value / 2) + StrategyGameData.Instance.globalDataConfig.globalDataList[7].value);
            skyBornPosition[1] = new Vector2(PLAYER_BORN_OFFSET_X, skyBornPosition[0].y + StrategyGameData.Instance.globalDataConfig.globalDataList[5].value);
            skyBornPosition[2] = new Vector2(PLAYER_BORN_OFFSET_X, skyBornPosition[1].y + StrategyGameData.Instance.globalDataConfig.globalDataList[6].value);

            skyBornPosition[3] = new Vector2(ENEMY_BORN_OFFSET_X, CHARACTER_BORN_OFFSET_Y + (StrategyGameData.Instance.globalDataConfig.globalDataList[2].value / 2) + StrategyGameData.Instance.globalDataConfig.globalDataList[7].value);
            skyBornPosition[4] = new Vector2(ENEMY_BORN_OFFSET_X, skyBornPosition[3].y + StrategyGameData.Instance.globalDataConfig.globalDataList[5].value);
            skyBornPosition[5] = new Vector2(ENEMY_BORN_OFFSET_X, skyBornPosition[4].y + StrategyGameData.Instance.globalDataConfig.globalDataList[6].value);

            // Bounds come from the player column only, which has the same Y values as the opponent
            // column. They are the true minimum and maximum only when the configured gaps are
            // positive.
            GROUND_Y_MIN = groundBornPosition[0].y;
            GROUND_Y_MAX = groundBornPosition[3].y;
            SKY_Y_MIN = skyBornPosition[0].y;
            SKY_Y_MAX = skyBornPosition[2].y;

            TotalCount = 0;

            //生成与stage配置相关的数据
            if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
            {
                // Normal mode uses the stage named by stageId directly; a stageId missing from the
                // dictionary throws KeyNotFoundException.
                StageData stageData = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[stageId];
                OpponentContainer_Init = stageData.opponentunitList_Init;
                OpponentContainer_Loop = stageData.opponentunitList_Loop;
            }
            if(StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                // Starting at -1 lets the InstallEnemy call just below raise the round to 0 for
                // the first stage. Endless mode ignores stageId and takes a random stage from
                // InstallEnemy.
                Endless_Round = -1;
                Endlless_MaxLevel = (int)StrategyGameData.Instance.globalDataConfig.globalDataDictionary["113"].value - 1;
                InstallEnemy();
            }
            //生成与stage配置无关的数据
            characterDataDictionary = StrategyGameData.Instance.characterDataConfig.characterDataDictionary;
            npcDataDictionary = StrategyGameData.Instance.npcConfig.npcDataDictionary;
        }

        #endregion

        #region 玩家角色生成
        /// <summary>
        /// Builds the hero's stats from the profile's current gear instead of reading the character
        /// table. Attack comes from the weapon; defence and hp add hat and equip, so a hat with 50
        /// hp and equip with 120 hp give 170.
        /// </summary>
        public Character GeneratePlayer(Vector3 position)
        {
            //武器数据
            Dictionary<string, WeaponData> weapon_dictionary = StrategyGameData.Instance.weaponConfig.weaponDataDictionary;
            //装备数据
            Dictionary<string, EquipData> equip_dictionary = StrategyGameData.Instance.equipConfig.equipDataDictionary;

            //玩家人物数据
            CharacterData characterData_player = new CharacterData();
            // The "Player" id is what GenerateOneUnit checks to load a new prefab instead of a
            // pooled one, to skin the Leg, Body, Bow and Cloak parts, and to skip the
            // CHARACTER_BORN notification.
            characterData_player.Id = "Player";
            characterData_player.selfType = CharacterType.Ground;
            characterData_player.attack = weapon_dictionary[StrategyGameData.Instance.profile.WeaponId].attack;
            characterData_player.defence = equip_dictionary[StrategyGameData.Instance.profile.HatId].defence +
                                           equip_dictionary[StrategyGameData.Instance.profile.EquipId].defence;
            characterData_player.hp = equip_dictionary[StrategyGameData.Instance.profile.HatId].hp +
                                      equip_dictionary[StrategyGameData.Instance.profile.EquipId].hp;

            characterData_player.attackId_1 =
                weapon_dictionary[StrategyGameData.Instance.profile.WeaponId].attackId;
            characterData_player.attackAnim_1 = "ATTACK0";
            characterData_player.attackId_2 = "-1";
            characterData_player.AIBehaviorId = "-1";
            characterData_player.resourceFileName = "Player";
            characterData_player.deathType = DeathType.RagDoll;

            // Passing a BornConfig makes the hero appear exactly at the given position instead of
            // on a random ground row.
            return GenerateOneUnit(characterData_player, TeamType.Player, new BornConfig(position));
        }
        #endregion

        #region 换装
        /// <summary>
        /// 角色换装,角色自己本身，只有进战斗场景的时候会换装
        /// </summary>
        void ChangeSkin(GameObject obj, CharacterData characterData)
        {
            // Skins a non-hero player unit. A "999" id always gets the "default" skin; otherwise
            // Level picks a growth stage, so Level 2 uses growList[1].skeletonName and Level 0 or
            // below uses skin "1".
            if (characterData == null)
            {
                Debug.LogError("characterData = null, 换装失败");
                return;
            }
            SkeletonAnimation body_skeletonAnimation = obj.GetComponentInChildren<SkeletonAnimation>();
            if (characterData.Id.Equals("999"))
            {
                body_skeletonAnimation.Skeleton.SetSkin("default");
                // SetSkin alone leaves the previous attachments visible. Resetting the slots to
                // setup pose and re-applying the current animation state shows the new skin at
                // once, and every branch repeats this step.
                body_skeletonAnimation.Skeleton.SetSlotsToSetupPose();
                body_skeletonAnimation.AnimationState.Apply(body_skeletonAnimation.Skeleton);
                return;
            }
            if (characterData.Level > 0)
            {
                body_skeletonAnimation.Skeleton.SetSkin(characterData.growList[characterData.Level - 1].skeletonName);
                body_skeletonAnimation.Skeleton.SetSlotsToSetupPose();
                body_skeletonAnimation.AnimationState.Apply(body_skeletonAnimation.Skeleton);
            }
            else
            {
                body_skeletonAnimation.Skeleton.SetSkin("1");
                body_skeletonAnimation.Skeleton.SetSlotsToSetupPose();
                body_skeletonAnimation.AnimationState.Apply(body_skeletonAnimation.Skeleton);
            }

        }

        void ChangeSkin(GameObject obj, NPCData npcData)
        {
            
            // Skins an opponent from its NPC entry. It needs an id of at least three characters,
            // because Substring(0,3) throws on shorter ids.
            if (npcData == null)
            {
                Debug.LogError("npcData = null, 换装失败");
                return;
            }
            if (npcData.id.Substring(0,3).Equals("999"))
            {
                // Setting initialSkinName as well keeps the "default" skin if the
                // SkeletonAnimation is initialized again later.
                obj.GetComponentInChildren<SkeletonAnimation>().initialSkinName = "default";
                // A pooled object's skeleton is already built, so it takes the skin now too.
                SkeletonAnimation defaultRenderer = obj.GetComponentInChildren<SkeletonAnimation>();
                defaultRenderer.Skeleton.SetSkin("default");
                defaultRenderer.Skeleton.SetSlotsToSetupPose();
                defaultRenderer.AnimationState.Apply(defaultRenderer.Skeleton);
                return;
            }
            SkeletonAnimation bodyRenderer = obj.GetComponentInChildren<SkeletonAnimation>();
            // Ids not starting with "999" use the NPC's own skeletonName as the skin name.
            bodyRenderer.Skeleton.SetSkin(npcData.skeletonName);
            bodyRenderer.Skeleton.SetSlotsToSetupPose();
            bodyRenderer.AnimationState.Apply(bodyRenderer.Skeleton);
        }


        #endregion
        /// <summary>
        /// Searches only the direct children of parent, in order, and returns the first with that
        /// exact name, or null if none matches.
        /// </summary>
        Transform GetTransformByName(Transform parent, string transformName)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i).name.Equals(transformName))
                    return parent.GetChild(i);
            }
            return null;
        }
        /// <summary>
        /// Returns the sibling index of me under its parent, or -1 when not found. It requires a
        /// non-null parent.
        /// </summary>
        int GetMyIndexInMyParent(Transform me)
        {
            Transform parent = me.parent;
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i) == me)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Counts the siblings listed after me. With 5 children and me at index 1, the result is 5
        /// - 1 - 1 = 3; if me is not found, index stays 0 and the result is childCount - 1.
        /// </summary>
        int GetMyBrotherCountBelowMe(Transform me)
        {
            Transform parent = me.parent;
            int index = 0;
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i) == me)
                {
                    index = i;
                    break;
                }
            }
            return parent.childCount - 1 - index;
        }
        #region 生成角色
        /// <summary>
        /// 生成一个角色
        /// </summary>
        public Character GenerateOneUnit(CharacterData characterData, TeamType teamType, BornConfig bornConfig=null, NPCData npcData = null)
        {
            // The counts checked here are taken before this unit is added. So CHARACTER_BORN fires
            // and TotalCount grows only once the opponent side already has 2 or more units and the
            // player side 3 or more. The hero and Base units never trigger it.
            if (!characterData.Id.Equals("Player") && characterData.selfType != CharacterType.Base)
            {
                if (OpponentTeamList.Count > 1 && PlayerTeamList.Count > 2)
                {
                    Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHARACTER_BORN, this, System.EventArgs.Empty);
                    TotalCount += 1;
                }
            }

            GameObject generateObj;
            if (characterData.Id.Equals("Player"))
            {
                // The hero always gets a new instance from Resources, while every other unit is
                // taken from the ResourceManager pool using its resourceFileName. This is why the
                // skin code must overwrite whatever skin a reused object still carries.
                generateObj = Instantiate(Resources.Load("Prefab/Character/Player") as GameObject);
            }
            else
            {
                generateObj = ResourceManager.Instance.GetObjectFromPool( "Prefab/Character/" + characterData.resourceFileName,true,3,typeof(Character),false);
            }

            // Pooled objects may come back inactive, so the object is activated before skins are
            // changed and components are read.
            generateObj.SetActive(true);

            //换装
            if (teamType == TeamType.Player)
            {
                if (!characterData.Id.Equals("Player"))
                {
                    ChangeSkin(generateObj, characterData);
                }
                //玩家换皮肤
                else
                {
                    // Leg, Body and Cloak all take the equip's equipSpriteName and the Bow takes
                    // the weapon's weaponSpriteName. The hat changes stats only, not the look.
                    Dictionary<string, EquipData> equipDataDictionary = StrategyGameData.Instance.equipConfig.equipDataDictionary;
                    Dictionary<string, WeaponData> weaponDataDictionary = StrategyGameData.Instance.weaponConfig.weaponDataDictionary;
                    string currentEquip = StrategyGameData.Instance.profile.EquipId;
                    string currentWeapon = StrategyGameData.Instance.profile.WeaponId;

                    SkeletonAnimation legRenderer = generateObj.transform.FindDeepChild("Leg").GetComponent<SkeletonAnimation>();
                    SkeletonAnimation bodyRenderer = generateObj.transform.FindDeepChild("Body").GetComponent<SkeletonAnimation>();
                    SkeletonAnimation bowRenderer = generateObj.transform.FindDeepChild("Bow").GetComponent<SkeletonAnimation>();
                    SkeletonAnimation cloakRenderer = generateObj.transform.FindDeepChild("Cloak").GetComponent<SkeletonAnimation>();

                    legRenderer.Skeleton.SetSkin(equipDataDictionary[currentEquip].equipSpriteName);
                    legRenderer.Skeleton.SetSlotsToSetupPose();
                    legRenderer.AnimationState.Apply(legRenderer.Skeleton);

                    bodyRenderer.Skeleton.SetSkin(equipDataDictionary[currentEquip].equipSpriteName);
                    bodyRenderer.Skeleton.SetSlotsToSetupPose();
                    bodyRenderer.AnimationState.Apply(bodyRenderer.Skeleton);

                    bowRenderer.Skeleton.SetSkin(weaponDataDictionary[currentWeapon].weaponSpriteName);
                    bowRenderer.Skeleton.SetSlotsToSetupPose();
                    bowRenderer.AnimationState.Apply(bowRenderer.Skeleton);

                    cloakRenderer.Skeleton.SetSkin(equipDataDictionary[currentEquip].equipSpriteName);
                    cloakRenderer.Skeleton.SetSlotsToSetupPose();
                    cloakRenderer.AnimationState.Apply(cloakRenderer.Skeleton);
                }

            }
            else
            {
                // Opponents are reskinned only when NPC data is supplied; without it, a pooled
                // object keeps whatever skin it last had.
                if (npcData != null)
                {
                    ChangeSkin(generateObj, npcData);
                }
            }

            // Resets scale so a reused pooled object does not keep a scale from an earlier use.
            generateObj.transform.localScale = Vector3.one;

            Character character_generate = generateObj.GetComponent<Character>();

            Transform bloodUpDown = generateObj.transform.Find("Canvas/blooddown");
            Transform bloodUp = generateObj.transform.Find("Canvas/blooddown/bloodup");
            // The health bar is optional in the prefab. When blooddown exists, its child bloodup
            // is expected to exist too, and opponents use sprites 0 and 1 while every other team
            // uses 2 and 3.
            if (bloodUpDown != null)
            {
                bloodUpDown.gameObject.SetActive(true);
                if (teamType == TeamType.Opponent)
                {
                    bloodUpDown.GetComponent<Image>().sprite = ArcheryGameData.Instance.UISpriteArray.bloodSprites[0];
                    bloodUp.GetComponent<Image>().sprite = ArcheryGameData.Instance.UISpriteArray.bloodSprites[1];
                }
                else
                {
                    bloodUpDown.GetComponent<Image>().sprite = ArcheryGameData.Instance.UISpriteArray.bloodSprites[2];
                    bloodUp.GetComponent<Image>().sprite = ArcheryGameData.Instance.UISpriteArray.bloodSprites[3];
                }

            }

            //站位
            if (teamType == TeamType.Player)
            {
                switch (characterData.selfType)
                {
                    case CharacterType.Ground:
                    case CharacterType.Building:
                        // Random.Range with int arguments excludes the upper bound, so (0, 4)
                        // picks ground rows 0–3 and (0, 3) below picks sky rows 0–2. Building
                        // units share the Ground rows.
                        int randomIndex = Random.Range(0, 4);
                        if (bornConfig != null)
                        {
                            generateObj.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            generateObj.transform.position = new Vector3(groundBornPosition[randomIndex].x, groundBornPosition[randomIndex].y, 0f);
                        }
                        character_generate.SwitchHorizontalDirection(Direction.Right);
                        break;
                    case CharacterType.Sky:
                        randomIndex = Random.Range(0, 3);
                        if (bornConfig != null)
                        {
                            generateObj.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            generateObj.transform.position = new Vector3(skyBornPosition[randomIndex].x, skyBornPosition[randomIndex].y, 0f);
                        }
                        character_generate.SwitchHorizontalDirection(Direction.Right);
                        break;
                    // Magic units do not pick a row at random: they use the lowest player ground
                    // row unless a BornConfig gives a position.
                    case CharacterType.Magic:
                        if (bornConfig != null)
                        {
                            generateObj.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            generateObj.transform.position = new Vector3(groundBornPosition[0].x, groundBornPosition[0].y, 0f);
                        }
                        character_generate.SwitchHorizontalDirection(Direction.Right);
                        break;
                }
            }
            else
            {
                switch (characterData.selfType)
                {
                    case CharacterType.Ground:
                    case CharacterType.Building:
                        // Opponents use the upper half of each array: ground 4–7 and sky 3–5.
                        // Outside Normal mode each spawn point is moved 3 units further right, for
                        // example x = 27 becomes 30.
                        int randomIndex = UnityEngine.Random.Range(4, 8);
                        if (bornConfig != null)
                        {
                            generateObj.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
                            {
                                generateObj.transform.position = new Vector3(groundBornPosition[randomIndex].x, groundBornPosition[randomIndex].y, 0f);
                            }
                            else
                            {
                                generateObj.transform.position = new Vector3(groundBornPosition[randomIndex].x+3f, groundBornPosition[randomIndex].y, 0f);

                            }
                        }
                        character_generate.SwitchHorizontalDirection(Direction.Left);
                        break;
                    case CharacterType.Sky:
                        randomIndex = UnityEngine.Random.Range(3, 6);
                        if (bornConfig != null)
                        {
                            generateObj.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
                            {
                                generateObj.transform.position = new Vector3(skyBornPosition[randomIndex].x, skyBornPosition[randomIndex].y, 0f);
                            }
                            else
                            {
                                generateObj.transform.position = new Vector3(skyBornPosition[randomIndex].x + 3f, skyBornPosition[randomIndex].y, 0f);
                            }
                        }
                        character_generate.SwitchHorizontalDirection(Direction.Left);
                        break;
                    case CharacterType.Magic:
                        if (bornConfig != null)
                        {
                            generateObj.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
                            {
                                generateObj.transform.position = new Vector3(groundBornPosition[4].x, groundBornPosition[4].y, 0f);
                            }
                            else
                            {
                                generateObj.transform.position = new Vector3(groundBornPosition[4].x + 3f, groundBornPosition[4].y, 0f);
                            }
                        }
                        character_generate.SwitchHorizontalDirection(Direction.Left);
                        break;
                }
                if(npcData != null)
                {
                    // MpProvide is set before Initialize, so Initialize already sees it.
                    character_generate.MpProvide = npcData.mpProvide;
                }
            }


            //初始化角色状态
            character_generate.Initialize(teamType, characterData, CharacterState.IDLE_FIGHT, npcData);
            // Records the spawn point after placement, so it holds the position actually used,
            // whether explicit, random or fixed.
            character_generate.BornPosition = generateObj.transform.position;

            // Only Player and Opponent units are added to a list; a unit with any other team type
            // is created but is not tracked here.
            if (teamType == TeamType.Player)
            {
                PlayerTeamList.Add(character_generate);
            }
            else if (teamType == TeamType.Opponent)
            {
                OpponentTeamList.Add(character_generate);
            }
            return character_generate;

        }

        /// <summary>
        /// Spawns characterData.count copies one after another, waiting bornGap seconds after each,
        /// including the last. A count of 0 spawns nothing.
        /// </summary>
        public IEnumerator GenerateUnits(CharacterData characterData, TeamType teamType,  NPCData npcData = null)
        {
            for (int i = 0; i < characterData.count; i++)
            {
                GenerateOneUnit(characterData, teamType, null, npcData);
                yield return new WaitForSeconds(characterData.bornGap);
            }
        }

        /// <summary>
        /// Must run as a coroutine after Init. In Normal mode it plays the Init wave list once and
        /// then repeats the Loop list for as long as the coroutine runs. Each entry starts its own
        /// GenerateUnits coroutine, so a group's staggered spawns overlap the wait before the next
        /// entry.
        /// </summary>
        public IEnumerator CallOpponent()
        {
            if (StrategyGameData.Instance.currentGameMode == GameMode.Normal)
            {
                for (int i = 0; i < OpponentContainer_Init.Count; i++)
                {
                    // When the game has ended, the spawn is skipped, but the wait below still
                    // runs, so the schedule keeps advancing without creating units.
                    if (!FightSceneManager.Instance.GameEnd)
                    {
                        StartCoroutine(GenerateUnits(characterDataDictionary[npcDataDictionary[OpponentContainer_Init[i].opponentId].characterId], TeamType.Opponent, npcDataDictionary[OpponentContainer_Init[i].opponentId]));
                    }
                    yield return new WaitForSeconds(OpponentContainer_Init[i].nextGap);
                }
                if (OpponentContainer_Loop.Count > 0)
                {
                    while (true)
                    {
                        for (int i = 0; i < OpponentContainer_Loop.Count; i++)
                        {
                            if (!FightSceneManager.Instance.GameEnd)
                            {
                                StartCoroutine(GenerateUnits(characterDataDictionary[npcDataDictionary[OpponentContainer_Loop[i].opponentId].characterId], TeamType.Opponent, npcDataDictionary[OpponentContainer_Loop[i].opponentId]));
                            }
                            yield return new WaitForSeconds(OpponentContainer_Loop[i].nextGap);
                        }
                    }
                }
            }
            //无尽模式
            if(StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                for (int i = 0; i < OpponentContainer_Init.Count; i++)
                {
                    if (!FightSceneManager.Instance.GameEnd)
                    {
						// Endless ids are shifted by the round. Entry "1001" in round 2 becomes
						// 1001 + 2 = 1003 and is looked up as "1003", so every shifted id must
						// exist in the NPC table. Concatenating with string.Empty only turns the
						// sum back into a string.
						StartCoroutine(GenerateUnits(characterDataDictionary[npcDataDictionary[string.Concat(int.Parse(OpponentContainer_Init[i].opponentId) + Endless_Round, string.Empty)].characterId], TeamType.Opponent, npcDataDictionary[string.Concat(int.Parse(OpponentContainer_Init[i].opponentId) + Endless_Round, string.Empty)]));
                    }

                    yield return new WaitForSeconds(OpponentContainer_Init[i].nextGap);
                }
                if (OpponentContainer_Loop.Count > 0)
                {
                    // Each endless stage plays its Loop list twice, with EndlessRepeatTimes
                    // counting 0 then 1. A stage with an empty Loop list goes straight from its
                    // Init list to the next stage.
                    while (EndlessRepeatTimes < 2)
                    {
                        for (int i = 0; i < OpponentContainer_Loop.Count; i++)
                        {
                            if (!FightSceneManager.Instance.GameEnd)
                            {
								StartCoroutine(GenerateUnits(characterDataDictionary[npcDataDictionary[string.Concat(int.Parse(OpponentContainer_Loop[i].opponentId) + Endless_Round, string.Empty)].characterId], TeamType.Opponent, npcDataDictionary[string.Concat(int.Parse(OpponentContainer_Loop[i].opponentId) + Endless_Round, string.Empty)]));
                            }
                            yield return new WaitForSeconds(OpponentContainer_Loop[i].nextGap);
                        }
                        EndlessRepeatTimes++;
                    }
                }
                // Loads a new random stage and raises the round before this method starts itself
                // again, so the next cycle reads the new wave lists and the shifted NPC ids.
                InstallEnemy();
                StopCoroutine(CallOpponent());
                StartCoroutine(CallOpponent());
            }
        }

        /// <summary>
        /// Resets the loop counter and raises Endless_Round by one until it equals
        /// Endlless_MaxLevel, then keeps it there. With a max of 4, later stages keep reusing round
        /// 4. The stage is picked at random each time, so one stage may repeat.
        /// </summary>
        private void InstallEnemy()
        {
            EndlessRepeatTimes = 0;
            if (Endless_Round<Endlless_MaxLevel)
            {
                Endless_Round += 1;
            }
            StageData tempstageData = StrategyGameData.Instance.stageDataConfig.stageDataDictionary[StrategyGameData.Instance.stageDataConfig.RandomAEndlessStage()];
                OpponentContainer_Init = tempstageData.opponentunitList_Init;
                OpponentContainer_Loop = tempstageData.opponentunitList_Loop;
            
        }

        #endregion

        #region 处理

        /// <summary>
        /// Expects e to be DeathEventArgs and sender to be the dying Character, since both are cast
        /// directly. Removing a unit that is not in the list leaves the list unchanged.
        /// </summary>
        void OnCharacterDead(object sender, System.EventArgs e)
        {
            DeathEventArgs dea = (DeathEventArgs)e;
            if (dea.TeamType == TeamType.Opponent)
                OpponentTeamList.Remove((Character)sender);
            else if (dea.TeamType == TeamType.Player) PlayerTeamList.Remove((Character)sender);
        }

        /// <summary>
        /// Scratch values shared by every GetNesrestCharacter call. They are overwritten at the
        /// start of each search and carry nothing useful between calls.
        /// </summary>
        private float minDistance;
        private float minDistanceCache;
        private Character minDistanceCharacter;
        //type 指定目标类型
        public Character GetNesrestCharacter(Character me, bool includeTeammates, AttackTargetType targetType, out float distance, out Direction targetDirection)
        {

            // Each search first takes index 0 of the list as the candidate, whatever its type. So
            // the list must not be empty, and when no unit matches targetType that first unit is
            // returned.
            if (includeTeammates)
            {
                // This mode measures only horizontal distance and searches both teams. For
                // example, units at x = 5 and x = 12 measured from x = 10 give 5 and 2, so the
                // second is chosen.
                minDistance = Mathf.Abs(OpponentTeamList[0].transform.position.x - me.transform.position.x);
                minDistanceCharacter = OpponentTeamList[0];
                for (int i = 0; i < OpponentTeamList.Count; i++)
                {
                    // targetType is a bit set, and each flag admits just one unit type. ToGround |
                    // ToSky accepts Ground and Sky units but never Building; Magic and Base units
                    // match no flag.
                    if ((targetType & AttackTargetType.ToGround) != 0 && OpponentTeamList[i].CharacterData.selfType == CharacterType.Ground)
                    {
                        minDistanceCache = Mathf.Abs(OpponentTeamList[i].transform.position.x - me.transform.position.x);
                        if (minDistanceCache < minDistance)
                        {
                            minDistance = minDistanceCache;
                            minDistanceCharacter = OpponentTeamList[i];
                        }
                    }
                    if ((targetType & AttackTargetType.ToSky) != 0 && OpponentTeamList[i].CharacterData.selfType == CharacterType.Sky)
                    {
                        minDistanceCache = Mathf.Abs(OpponentTeamList[i].transform.position.x - me.transform.position.x);
                        if (minDistanceCache < minDistance)
                        {
                            minDistance = minDistanceCache;
                            minDistanceCharacter = OpponentTeamList[i];
                        }
                    }
                    if ((targetType & AttackTargetType.ToBuilding) != 0 && OpponentTeamList[i].CharacterData.selfType == CharacterType.Building)
                    {
                        minDistanceCache = Mathf.Abs(OpponentTeamList[i].transform.position.x - me.transform.position.x);
                        if (minDistanceCache < minDistance)
                        {
                            minDistance = minDistanceCache;
                            minDistanceCharacter = OpponentTeamList[i];
                        }
                    }
                }

                for (int i = 0; i < PlayerTeamList.Count; i++)
                {
                    if ((targetType & AttackTargetType.ToGround) != 0 && PlayerTeamList[i].CharacterData.selfType == CharacterType.Ground)
                    {
                        minDistanceCache = Mathf.Abs(PlayerTeamList[i].transform.position.x - me.transform.position.x);
                        if (minDistanceCache < minDistance)
                        {
                            minDistance = minDistanceCache;
                            minDistanceCharacter = PlayerTeamList[i];
                        }
                    }
                    if ((targetType & AttackTargetType.ToSky) != 0 && PlayerTeamList[i].CharacterData.selfType == CharacterType.Sky)
                    {
                        minDistanceCache = Mathf.Abs(PlayerTeamList[i].transform.position.x - me.transform.position.x);
                        if (minDistanceCache < minDistance)
                        {
                            minDistance = minDistanceCache;
                            minDistanceCharacter = PlayerTeamList[i];
                        }
                    }
                    if ((targetType & AttackTargetType.ToBuilding) != 0 && PlayerTeamList[i].CharacterData.selfType == CharacterType.Building)
                    {
                        minDistanceCache = Mathf.Abs(PlayerTeamList[i].transform.position.x - me.transform.position.x);
                        if (minDistanceCache < minDistance)
                        {
                            minDistance = minDistanceCache;
                            minDistanceCharacter = PlayerTeamList[i];
                        }
                    }
                }

                // A target at the same x as me counts as being to the Right.
                distance = minDistance;
                if (minDistanceCharacter.transform.position.x < me.transform.position.x)
                    targetDirection = Direction.Left;
                else targetDirection = Direction.Right;
                return minDistanceCharacter;
            }
            else
            {
                if (me.TeamType == TeamType.Player)
                {
                    // Without teammates the search covers only the other side and uses full 3D
                    // distance. A player-team unit searches OpponentTeamList; every other team
                    // falls through to PlayerTeamList below.
                    minDistance = (OpponentTeamList[0].transform.position - me.transform.position).magnitude;
                    minDistanceCharacter = OpponentTeamList[0];
                    for (int i = 0; i < OpponentTeamList.Count; i++)
                    {
                        if ((targetType & AttackTargetType.ToGround) != 0 && OpponentTeamList[i].CharacterData.selfType == CharacterType.Ground)
                        {
                            minDistanceCache = (OpponentTeamList[i].transform.position - me.transform.position).magnitude;
                            if (minDistanceCache < minDistance)
                            {
                                minDistance = minDistanceCache;
                                minDistanceCharacter = OpponentTeamList[i];
                            }
                        }
                        if ((targetType & AttackTargetType.ToSky) != 0 && OpponentTeamList[i].CharacterData.selfType == CharacterType.Sky)
                        {
                            minDistanceCache = (OpponentTeamList[i].transform.position - me.transform.position).magnitude;
                            if (minDistanceCache < minDistance)
                            {
                                minDistance = minDistanceCache;
                                minDistanceCharacter = OpponentTeamList[i];
                            }
                        }
                        if ((targetType & AttackTargetType.ToBuilding) != 0 && OpponentTeamList[i].CharacterData.selfType == CharacterType.Building)
                        {
                            minDistanceCache = (OpponentTeamList[i].transform.position - me.transform.position).magnitude;
                            if (minDistanceCache < minDistance)
                            {
                                minDistance = minDistanceCache;
                                minDistanceCharacter = OpponentTeamList[i];
                            }
                        }
                    }

                    distance = minDistance;
                    if (minDistanceCharacter.transform.position.x < me.transform.position.x)
                        targetDirection = Direction.Left;
                    else targetDirection = Direction.Right;
                    return minDistanceCharacter;
                }

                // Reached for any me that is not on the player team, so opponents look for the
                // nearest player-side unit by straight-line distance.
                minDistance = (PlayerTeamList[0].transform.position - me.transform.position).magnitude;
                minDistanceCharacter = PlayerTeamList[0];
                for (int i = 0; i < PlayerTeamList.Count; i++)
                {
                    if ((targetType & AttackTargetType.ToGround) != 0 && PlayerTeamList[i].CharacterData.selfType == CharacterType.Ground)
                    {
                        minDistanceCache = (PlayerTeamList[i].transform.position - me.transform.position).magnitude;
                        if (minDistanceCache < minDistance)
                        {
                            minDistance = minDistanceCache;
                            minDistanceCharacter = PlayerTeamList[i];
                        }
                    }
                    if ((targetType & AttackTargetType.ToSky) != 0 && PlayerTeamList[i].CharacterData.selfType == CharacterType.Sky)
                    {
                        minDistanceCache = (PlayerTeamList[i].transform.position - me.transform.position).magnitude;
                        if (minDistanceCache < minDistance)
                        {
                            minDistance = minDistanceCache;
                            minDistanceCharacter = PlayerTeamList[i];
                        }
                    }
                    if ((targetType & AttackTargetType.ToBuilding) != 0 && PlayerTeamList[i].CharacterData.selfType == CharacterType.Building)
                    {
                        minDistanceCache = (PlayerTeamList[i].transform.position - me.transform.position).magnitude;
                        if (minDistanceCache < minDistance)
                        {
                            minDistance = minDistanceCache;
                            minDistanceCharacter = PlayerTeamList[i];
                        }
                    }
                }
                // The returned distance is the straight-line magnitude, while the direction still
                // depends only on the x positions.
                distance = minDistance;
                if (minDistanceCharacter.transform.position.x < me.transform.position.x)
                    targetDirection = Direction.Left;
                else targetDirection = Direction.Right;
                return minDistanceCharacter;
            }
        }

        public bool HaveOpponentBetweenMyBaseAndMe(Character charcter)
        {
            return false;
        }
        #endregion
    }
}
