using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Heals the sufferer by value every interval seconds, up to its MaxBlood.
    /// </summary>
    public class Buff_Cure : Buff
    {
        private float intervalTime;

        protected override void Update()
        {
            intervalTime += TimeManager.FrameTime;
            if (intervalTime >= buffData.interval)
            {
                intervalTime -= buffData.interval;
                sufferer.Blood = Mathf.Min(sufferer.Blood + buffData.value, sufferer.MaxBlood);
            }
            base.Update();
        }
    }
}
