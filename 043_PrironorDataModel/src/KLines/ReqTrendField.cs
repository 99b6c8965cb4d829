/*
 * Query parameters of four ints and two strings, with no defaults set, so the strings start null.
 */
namespace Prironor.DataModel.KLines
{
    public class ReqTrendField
    {
        public string Code { get; set; }
        public string ExchangeType { get; set; }
        public int Date { get; set; }
        public int DateOffset { get; set; }
        public int Time { get; set; }
        public int MinTime { get; set; }
    }
}
