/*
 * Holds an offset result query reply with the same request, error, account, exchange type and code
 * properties as the action response, plus an integer EntrustAmount and a char OffsetType. Each
 * property is a pass-through wrapper over a private field with no validation or notification.
 */
namespace Prironor.DataModel.Rsponse
{
    public class RspOptOffsetResultQry
    {
        private int _requestID;

        public int RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }

        private int _errorNo;

        public int ErrorNo
        {
            get { return _errorNo; }
            set { _errorNo = value; }
        }

        private string _errorInfo;

        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }

        private string _fundAccount;

        public string FundAccount
        {
            get { return _fundAccount; }
            set { _fundAccount = value; }
        }

        private string _futuExchType;

        public string FutuExchType
        {
            get { return _futuExchType; }
            set { _futuExchType = value; }
        }

        private string _futuCode;

        public string FutuCode
        {
            get { return _futuCode; }
            set { _futuCode = value; }
        }

        /// <summary>
        /// EntrustAmount is a plain int with no range check, so zero or negative amounts are stored
        /// exactly as given.
        /// </summary>
        private int _entrustAmount;

        public int EntrustAmount
        {
            get { return _entrustAmount; }
            set { _entrustAmount = value; }
        }

        private char _offsetType;

        public char OffsetType
        {
            get { return _offsetType; }
            set { _offsetType = value; }
        }
    }
}
