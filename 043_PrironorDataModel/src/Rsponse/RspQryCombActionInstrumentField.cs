/*
 * Plain property holder for one combination-instrument query reply: a request id and error pair,
 * then exchange, instrument, two direction characters, a combined margin coefficient, a priority
 * level and a strategy id.
 */
namespace Prironor.DataModel.Rsponse
{
        public class RspQryCombActionInstrumentField
        {
               public int RequestID{get; set;}
               public int ErrorNo { get; set; }
               public string ErrorInfo { get; set; }
               public string ExchangeID { get; set; }
               public string InstrumentID { get; set; }
               public char Direction { get; set; }
               public char SecondDirection { get; set; }
               public double CombMarginCoeff { get; set; }
               public double PriorityLevel { get; set; }
               public string CombStrategyID { get; set; }
        }
}
