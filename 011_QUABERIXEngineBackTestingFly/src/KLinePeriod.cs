/*
 * Defines candlestick periods by explicit numeric codes, which do not follow the declaration
 * order.
 */
namespace QUABERIX.Engine.BackTesting.Fly
{
    public enum KLinePeriod
    {
        Minute1 = 1,
        Minute120 = 13,
        Minute15 = 3,
        Minute240 = 14,
        Minute3 = 11,
        Minute30 = 4,
        Minute5 = 2,
        Minute60 = 5,
        Minute10 = 12,
        Day = 6,
        Month = 8,
        /// <summary>
        /// Codes 10 to 14 appear only here; codes 1 to 9 match QuoteFrequency.
        /// </summary>
        Second10 = 10,
        Week = 7,
        Year = 9
    }
}
