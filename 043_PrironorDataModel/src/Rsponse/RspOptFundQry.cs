/*
 * Carries the reply to a fund query: request and error numbers, error text, and a fetch balance.
 * Each property passes straight through to its field, so values stay 0 or null until set.
 */
namespace Prironor.DataModel.Rsponse
{   
    public class RspOptFundQry
    {
        private  int    _RequestID      ;

        public  int RequestID
        {
            get { return _RequestID  ;}
            set { _RequestID = value ;}
        }
                   
        private  int    _ErrorNo        ;

        public  int ErrorNo
        {
            get { return _ErrorNo  ;}
            set { _ErrorNo = value;}
        }
                 
        /// <summary>
        /// Stored as a double with no range check, so negative values are accepted as given.
        /// </summary>
        private  double _FetchBalance   ;

        public  double FetchBalance
        {
            get { return _FetchBalance  ;}
            set { _FetchBalance = value ;}
        }
                 
        private  string _ErrorInfo      ;

        public  string ErrorInfo
        {
            get { return _ErrorInfo  ;}
            set { _ErrorInfo = value ;}
        }          
    }
}
