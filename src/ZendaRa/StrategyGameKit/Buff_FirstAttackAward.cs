namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The holder's next hit deals value percent more damage; the buff is used up by it.
    /// </summary>
    public class Buff_FirstAttackAward : Buff
    {
        /// <summary>
        /// The damage added to damageValue. Example: value 50 adds 50 to a hit of 100.
        /// </summary>
        public float CalculateDamageChange(float damageValue)
        {
            Remove();
            return damageValue * buffData.value * 0.01f;
        }
    }
}
