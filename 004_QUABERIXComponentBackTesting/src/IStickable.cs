/*
 * Implementers expose a Sticked flag that callers can both read and set.
 */
namespace QUABERIX.Component.BackTesting
{
    public interface IStickable
    {
        bool Sticked { get; set; }
    }
}
