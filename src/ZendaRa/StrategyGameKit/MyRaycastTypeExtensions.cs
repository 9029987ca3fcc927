/*
 * True only when all bits of type are set in container, so a zero type always matches.
 */
namespace ZendaRa.StrategyGameKit
{
    public static class MyRaycastTypeExtensions
    {
        public static bool Contains(this MyRaycastType container, MyRaycastType type)
        {
            if ((container & type) == type)
            {
                return true;
            }
            return false;
        }
    }
}
