using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZendaRa
{
    /// <summary>
    /// Plays the effects listed in ZendaRaData.particleObjectArray: a copy of the effect's prefab,
    /// destroyed after LifeTime unless marked notDestroy.
    /// </summary>
    public class ParticleManager
    {
        public static readonly ParticleManager Instance = new ParticleManager();

        private const float LifeTime = 2f;

        /// <summary>
        /// Returns the effect, or null when the type has no entry.
        /// </summary>
        public GameObject PlayEffect(ParticleType type, Quaternion rotation, Vector3 position)
        {
            ParticleObject particleObject = Array.Find(ZendaRaData.Instance.particleObjectArray, p => p.particleType == type);
            if (particleObject == null)
            {
                return null;
            }
            GameObject effect = (GameObject)Object.Instantiate(Resources.Load(particleObject.path), position, rotation);
            if (!particleObject.notDestroy)
            {
                Object.Destroy(effect, LifeTime);
            }
            return effect;
        }

        /// <summary>
        /// The effect follows parent and is mirrored when direction is Left.
        /// </summary>
        public GameObject PlayEffect(ParticleType type, Vector3 position, Transform parent, Direction direction)
        {
            GameObject effect = PlayEffect(type, Quaternion.identity, position);
            if (effect != null)
            {
                effect.transform.SetParent(parent);
                if (direction == Direction.Left)
                {
                    effect.transform.localScale = effect.transform.localScale.OverturnX();
                }
            }
            return effect;
        }
    }
}
