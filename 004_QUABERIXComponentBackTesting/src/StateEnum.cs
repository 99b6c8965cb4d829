/*
 * Uses fixed numeric values; no member has value 4, so Continue is 5.
 */
namespace QUABERIX.Component.BackTesting
{
    public enum StateEnum
    {
        Start = 0,
        Running = 1,
        Pause = 2,
        Stop = 3,
        Continue = 5,
    }
}
