namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Every interval seconds, calls one unit of hero id value to the sufferer's side, where it
    /// stands; an opponent one comes as NPC id value + skillLevel in two digits (e.g. 11101).
    /// </summary>
    public class Buff_CallSkeleton : Buff
    {
        private float intervalTime;

        protected override void Update()
        {
            intervalTime += TimeManager.FrameTime;
            if (intervalTime >= buffData.interval)
            {
                intervalTime -= buffData.interval;
                string id = ((int)buffData.value).ToString();
                CharacterLoader.Instance.GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary[id], sufferer.TeamType,
                    new BornConfig(sufferer.transform.position),
                    sufferer.TeamType == TeamType.Opponent ? StrategyGameData.Instance.npcConfig.npcDataDictionary[id + buffData.skillLevel.ToString("00")] : null);
            }
            base.Update();
        }
    }
}
