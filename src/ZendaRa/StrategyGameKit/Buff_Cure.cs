using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Heals the living sufferer by value every interval seconds, up to its MaxBlood.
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
                if (!sufferer.IsDead)
                {
                    sufferer.Blood = Mathf.Min(sufferer.Blood + buffData.value, sufferer.MaxBlood);
                }
            }
            base.Update();
        }
    }
}
