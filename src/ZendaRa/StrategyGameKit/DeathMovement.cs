using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Dying: posts CHARACTER_DEAD (which takes the unit off its team list), plays the death
    /// effect coloured by team and the death tone, throws the ragdoll away from the hit and, for an
    /// opponent, drops its package by its drop chance. The unit goes back to the pool after its
    /// "dead" animation event (AnimationBridge). A unit that crossed the endless dead line (wujin)
    /// goes back at once, without effect or drop.
    /// </summary>
    public class DeathMovement : Movement
    {
        public bool wujin;
        public DamageInfo damageInfo;

        public override AnimationState AnimationState
        {
            get { return AnimationState.DEATH; }
        }

        public void Clear()
        {
            wujin = false;
            damageInfo = null;
        }

        public override void GainingControl()
        {
            character.State = CharacterState.DEAD;
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHARACTER_DEAD, character, new DeathEventArgs(character, character.TeamType));
            if (wujin)
            {
                character.State = CharacterState.Recycle;
                return;
            }
            GameObject effect = ParticleManager.Instance.PlayEffect(character.CharacterData.DeathAction, Quaternion.identity, character.transform.position);
            if (effect != null && effect.transform.HasComponent<DeathPartcileSelector>())
            {
                effect.GetComponent<DeathPartcileSelector>().SetTeamType(character.TeamType);
            }
            AudioManager.Instance.PlayTone(character.CharacterData.deathTone);
            if (character.Skeleton.HasComponent<DeathRagdoll2D>())
            {
                character.Skeleton.GetComponent<DeathRagdoll2D>().RagdollFly(character.CharacterData.Id,
                    damageInfo == null ? Vector3.zero : character.transform.position - damageInfo.DamageBox.transform.position);
            }
            if (character.TeamType == TeamType.Opponent && Random.Range(0f, 1f) < character.DropPackChance)
            {
                DropPackManager.Instance.CreateDropPack(character, character.transform.position);
            }
        }
    }
}
