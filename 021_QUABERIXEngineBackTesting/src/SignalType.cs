/*
 * Trade signal kind: Buy, Sell, or a plain Signal with no side.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum SignalType
    {
        Buy,
        Sell,
        Signal
    }
}
