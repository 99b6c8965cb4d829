/*
 * Defines quote frequencies whose codes equal those of the same-named KLinePeriod members.
 */
namespace QUABERIX.Engine.BackTesting.Fly
{
    public enum QuoteFrequency
    {
        Day = 6,
        Minute1 = 1,
        Minute15 = 3,
        Minute30 = 4,
        Minute5 = 2,
        Minute60 = 5,
        Month = 8,
        Week = 7,
        Year = 9
    }
}
