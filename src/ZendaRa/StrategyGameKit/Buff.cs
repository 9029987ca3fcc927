using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An effect put on a unit (the sufferer) by a damage box: it sits in the sufferer's buffList
    /// for buffData.duration seconds, then removes itself.
    /// </summary>
    public class Buff : MonoBehaviour
    {
        public BuffData buffData;
        protected Character causer;
        protected Character sufferer;
        private float time;

        public virtual void Init(BuffData data, Character causer, Character sufferer)
        {
            buffData = data;
            this.causer = causer;
            this.sufferer = sufferer;
            sufferer.buffList.Add(this);
        }

        protected virtual void Update()
        {
            time += TimeManager.FrameTime;
            if (time >= buffData.duration)
            {
                Remove();
            }
        }

        protected void Remove()
        {
            sufferer.buffList.Remove(this);
            Destroy(this);
        }
    }
}
