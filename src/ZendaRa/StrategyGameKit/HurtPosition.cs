/*
 * Names the two regions a hit can land on: head or body.
 */
namespace ZendaRa.StrategyGameKit
{
    public enum HurtPosition
    {
        Head,
        Body
    }
}
