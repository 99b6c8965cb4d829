/*
 * Holds one reply to an operator limit query as plain mutable properties: a request number, an
 * error number and text, a trader id and two limits. Each property reads and writes its own
 * backing field with no checks, so unset numbers stay 0 and unset strings stay null.
 */
namespace Prironor.DataModel.Rsponse
{   
    public class RspOperatorLimitQry
    {
        private  int              _RequestID  ;

        public  int RequestID
        {
            get { return _RequestID;}
            set { _RequestID = value;}
        }
                   
        private  int              _ErrorNo  ;

        public  int ErrorNo
        {
            get { return _ErrorNo;}
            set { _ErrorNo = value;}
        }
                 
        private  string           _ErrorInfo  ;

        public  string ErrorInfo
        {
            get { return _ErrorInfo;}
            set { _ErrorInfo = value;}
        }
                 
        private  string           _TraderId   ;

        public  string TraderId 
        {
            get { return _TraderId ;}
            set { _TraderId  = value;}
        }
                 
        /// <summary>
        /// Both limits are doubles, so comparisons against them are subject to binary rounding.
        /// </summary>
        private  double           _TradeLimit ;

        public  double TradeLimit
        {
            get { return _TradeLimit;}
            set { _TradeLimit = value;}
        }
                 
        private  double           _EnanbleLimit;

        public  double EnanbleLimit
        {
            get { return _EnanbleLimit;}
            set { _EnanbleLimit = value;}
        }
    }
}
