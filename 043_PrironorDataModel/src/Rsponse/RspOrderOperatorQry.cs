/*
 * Carries the reply to an order operator query: request number, error number and text, and the
 * operator number. Nothing validates or links these values, so a reply may hold both an error and
 * an operator number.
 */
namespace Prironor.DataModel.Rsponse
{   
    public class RspOrderOperatorQry
    {
        private  int    _RequestID          ;

        public  int RequestID
        {
            get { return _RequestID  ;}
            set { _RequestID = value ;}
        }
                   
        private  int    _ErrorNo            ;

        public  int ErrorNo
        {
            get { return _ErrorNo  ;}
            set { _ErrorNo = value ;}
        }
                  
        private  string _ErrorInfo          ;

        public  string ErrorInfo
        {
            get { return _ErrorInfo  ;}
            set { _ErrorInfo = value ;}
        }
                   
        /// <summary>
        /// A string rather than a number, so any leading zeros are kept.
        /// </summary>
        private  string _OrderOperatorNo    ;

        public  string OrderOperatorNo
        {
            get { return _OrderOperatorNo  ;}
            set { _OrderOperatorNo = value ;}
        }
    }
}
