/*
 * Holds the input values for function 333002 and writes them into a T2 packer. Callers set the
 * public properties and then call InitParams. InitParams first declares sixteen typed fields and
 * then appends sixteen values. The packer is given field names and values separately, so it can
 * only match them up by position: the Nth value goes to the Nth declared field. Pwd is the one
 * value that is derived from another property rather than stored.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request {
    /// <summary>
    /// Each property is a plain get/set over its backing field, with no checks, so any value set
    /// before InitParams is passed to the packer as-is.
    /// </summary>
    public class Req333002 : IApiReq {
        private int _requestID;
        public int RequestID {
            get { return _requestID; }
            set { this._requestID = value; }
        }
        private int _opBranchNo;
        public int OpBranchNo {
            get { return _opBranchNo; }
            set { this._opBranchNo = value; }
        }
        private char _opEntrustWay;
        public char OpEntrustWay {
            get { return _opEntrustWay; }
            set { this._opEntrustWay = value; }
        }
        private string _opStation;
        public string OpStation {
            get { return _opStation; }
            set { this._opStation = value; }
        }
        private int _branchNo;
        public int BranchNo {
            get { return _branchNo; }
            set { this._branchNo = value; }
        }
        private string _tradeUnit;
        public string TradeUnit {
            get { return _tradeUnit; }
            set { this._tradeUnit = value; }
        }
        private string _operatorNo;
        public string OperatorNo {
            get { return _operatorNo; }
            set { this._operatorNo = value; }
        }
        private string _password;
        public string Password {
            get { return _password; }
            set { this._password = value; }
        }
        /// <summary>
        /// Recomputed on every read from the current Password: the string is turned into bytes by
        /// Tool.PwdString2Byte and then encoded by Crypto.EncodeExCSharp. Password must therefore
        /// be set before InitParams runs.
        /// </summary>
        public byte[] Pwd {
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        private char _passwordType;
        public char PasswordType {
            get { return _passwordType; }
            set { this._passwordType = value; }
        }
        private string _userToken;
        public string UserToken {
            get { return _userToken; }
            set { this._userToken = value; }
        }
        private string _exchangeType;
        public string ExchangeType {
            get { return _exchangeType; }
            set { this._exchangeType = value; }
        }
        private string _stockCode;
        public string StockCode {
            get { return _stockCode; }
            set { this._stockCode = value; }
        }
        private int _entrustAmount;
        public int EntrustAmount {
            get { return _entrustAmount; }
            set { this._entrustAmount = value; }
        }
        private double _entrustPrice;
        public double EntrustPrice {
            get { return _entrustPrice; }
            set { this._entrustPrice = value; }
        }
        private char _entrustBs;
        public char EntrustBs {
            get { return _entrustBs; }
            set { this._entrustBs = value; }
        }
        private string _entrustProp;
        public string EntrustProp {
            get { return _entrustProp; }
            set { this._entrustProp = value; }
        }
        private int _directNo;
        public int DirectNo {
            get { return _directNo; }
            set { this._directNo = value; }
        }
        private int _batchNo;
        public int BatchNo {
            get { return _batchNo; }
            set { this._batchNo = value; }
        }
        private string _entrustReference;
        public string EntrustReference {
            get { return _entrustReference; }
            set { this._entrustReference = value; }
        }
        private string _meetingSeq;
        public string MeetingSeq {
            get { return _meetingSeq; }
            set { this._meetingSeq = value; }
        }


        /// <summary>
        /// Fixed identifier of this request, returned the same for every instance whatever the
        /// property values.
        /// </summary>
        public int FunctionID {
            get { return 333002; }
        }

        /// <summary>
        /// The t2 argument is optional and is not referenced in this body; only the packer is used.
        /// Fields are declared before any value is added.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
            // Each declared type must match the C# type of the value added at the same position
            // below: INT, CHAR, STRING, INT and STRING for the first five values, and so on.
            packer.AddField("\x005B9C", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("\x0049BA", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("\x002B46", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("\x00038A", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("\x0003A0", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The sixth field is declared TYPE_RAW, which matches the sixth value, the encoded
            // byte array from Pwd, rather than the Password string itself.
            packer.AddField("\x005D06", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("\x005CEC", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("\x00211E", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("\x0003EC", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("\x00045A", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("\x0005B4", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("\x0005E0", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("\x0004B6", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("\x0006BA", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This INT field lines up with BatchNo, the fifteenth value added below.
            packer.AddField("\x0005C4", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("\x002FB0", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // The values must stay in the same order as the AddField calls. Adding, removing or
            // swapping one value without the matching field shifts every later value onto the
            // wrong field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            // Reading Pwd here runs the conversion and encoding at packing time.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.StockCode);
            packer.AddValue(this.EntrustAmount);
            packer.AddValue(this.EntrustPrice);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.EntrustProp);
            // BatchNo comes directly after EntrustProp, at position fifteen, which pairs it with
            // the INT field declared at that position.
            packer.AddValue(this.BatchNo);
            // MeetingSeq is the last value, at position sixteen, and pairs with the final STRING
            // field.
            packer.AddValue(this.MeetingSeq);

        }
    }
}
