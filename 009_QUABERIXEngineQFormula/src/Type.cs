/*
 * Has two explicit values; System is zero, so an uninitialised Type reads as System.
 */
namespace QUABERIX.Engine.QFormula
{
    public enum Type
    {
        System=0,
        SelfDefined=1,
    }
}
