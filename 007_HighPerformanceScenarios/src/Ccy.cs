/*
 * Lists six ISO 4217 currency codes, EUR through RUB, as an internal enumeration.
 */
namespace HighPerformanceScenarios
{
    internal enum Ccy{
        EUR, USD, JPY, CHF, GBP, RUB
    }
}
