/*
 * Holds the fields of an offset-action response as a plain mutable object. Each public property
 * reads and writes its own private field with no checks, conversion or change notification, so any
 * value, including null strings, is stored and returned unchanged.
 */
namespace Prironor.DataModel.Rsponse
{
    public class RspOptOffsetAction
    {
        private int _requestID;

        public int RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }

        /// <summary>
        /// ErrorNo and ErrorInfo are stored independently, and nothing here keeps them consistent;
        /// ErrorNo defaults to 0 until set.
        /// </summary>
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

        private int _entrustNo;

        public int EntrustNo
        {
            get { return _entrustNo; }
            set { _entrustNo = value; }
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
        /// Char fields start as '\0' until set, so a reader cannot tell an unset flag from one
        /// explicitly given that value.
        /// </summary>
        private char _offsetType;

        public char OffsetType
        {
            get { return _offsetType; }
            set { _offsetType = value; }
        }

        private char _offsetActionType;

        public char OffsetActionType
        {
            get { return _offsetActionType; }
            set { _offsetActionType = value; }
        }
    }
}
