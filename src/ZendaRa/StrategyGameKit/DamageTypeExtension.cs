/*
 * Extension that returns the enum member name of a DamageType.
 */
namespace ZendaRa.StrategyGameKit {
    public static class DamageTypeExtension {
        public static string AsString(this DamageType type) {
            return type.ToString();
        }
    }
}
