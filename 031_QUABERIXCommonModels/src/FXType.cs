/*
 * Four foreign exchange deal kinds numbered zero to three, Others last.
 */
namespace QUABERIX.Common.Models
{
    public enum FXType
    {
        Spot = 0, 
        Swap = 1, 
        Fwd = 2,
        Others = 3
    }
}
