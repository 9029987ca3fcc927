namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// While the sufferer walks, it goes value units per second faster.
    /// </summary>
    public class Buff_Rush : Buff
    {
        protected override void Update()
        {
            if (sufferer.State == CharacterState.GROUND)
            {
                float step = buffData.value * TimeManager.FrameTime;
                sufferer.Translate(sufferer.CurrentHorizontalDirection == Direction.Left ? -step : step, 0);
            }
            base.Update();
        }
    }
}
