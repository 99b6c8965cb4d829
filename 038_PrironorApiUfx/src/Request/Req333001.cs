/*
 * Holds the parameters of request function 333001 and writes them into a T2 packer. The caller
 * sets the properties, then passes a packer to InitParams. InitParams first declares thirteen
 * fields and then appends thirteen values, with the values in the same order and of the same types
 * as the fields. The password is stored as plain text and only encoded when Pwd is read during
 * packing, so the encoded bytes always reflect the Password set at that moment.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;

    /// <summary>
    /// Request object handed to the packing layer through IApiReq; it carries no logic beyond
    /// property storage, password encoding and field packing.
    /// </summary>
    public class Req333001 : IApiReq
    {
        /// <summary>
        /// Backing fields get the language defaults when left unset: zero for int and double, '\0'
        /// for char, and null for string. InitParams passes those defaults on unchanged.
        /// </summary>
        private int requestId;
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private string ptinvestAccount;
        private int branchNo;
        private string tradeUnit;
        private string operatorNo;
        private string password;
        private char passwordType;
        private string userToken;
        private string ptEntrustProp;
        private string exchangeType;
        private string stockCode;
        private double entrustPrice;
        private string entrustProp;
        private char entrustBs;
        private string tradeUnitStr;
        private char organProp;
        private char entrustType;
        private char cashgroupProp;

        public int RequestID
        {
            get
            {
                return this.requestId;
            }
            set
            {
                this.requestId = value;
            }
        }

        public int OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }

        public char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }

        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }

        public string PtinvestAccount
        {
            get
            {
                return this.ptinvestAccount;
            }
            set
            {
                this.ptinvestAccount = value;
            }
        }

        public int BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }

        public string TradeUnit
        {
            get
            {
                return this.tradeUnit;
            }
            set
            {
                this.tradeUnit = value;
            }
        }

        public string OperatorNo
        {
            get
            {
                return this.operatorNo;
            }
            set
            {
                this.operatorNo = value;
            }
        }

        /// <summary>
        /// Kept as the plain string; Pwd derives the encoded byte form from it on every read.
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        public char PasswordType
        {
            get
            {
                return this.passwordType;
            }
            set
            {
                this.passwordType = value;
            }
        }

        public string UserToken
        {
            get
            {
                return this.userToken;
            }
            set
            {
                this.userToken = value;
            }
        }

        public string PtEntrustProp
        {
            get
            {
                return this.ptEntrustProp;
            }
            set
            {
                this.ptEntrustProp = value;
            }
        }

        public string ExchangeType
        {
            get
            {
                return this.exchangeType;
            }
            set
            {
                this.exchangeType = value;
            }
        }

        public string StockCode
        {
            get
            {
                return this.stockCode;
            }
            set
            {
                this.stockCode = value;
            }
        }

        public double EntrustPrice
        {
            get
            {
                return this.entrustPrice;
            }
            set
            {
                this.entrustPrice = value;
            }
        }

        public string EntrustProp
        {
            get
            {
                return this.entrustProp;
            }
            set
            {
                this.entrustProp = value;
            }
        }

        public char EntrustBs
        {
            get
            {
                return this.entrustBs;
            }
            set
            {
                this.entrustBs = value;
            }
        }

        public string TradeUnitStr
        {
            get
            {
                return this.tradeUnitStr;
            }
            set
            {
                this.tradeUnitStr = value;
            }
        }

        public char OrganProp
        {
            get
            {
                return this.organProp;
            }
            set
            {
                this.organProp = value;
            }
        }

        public char EntrustType
        {
            get
            {
                return this.entrustType;
            }
            set
            {
                this.entrustType = value;
            }
        }

        public char CashgroupProp
        {
            get
            {
                return this.cashgroupProp;
            }
            set
            {
                this.cashgroupProp = value;
            }
        }

        /// <summary>
        /// Computed on each get and never cached. Tool.PwdString2Byte turns Password into bytes,
        /// and Crypto.EncodeExCSharp encodes them. Changing Password after one read gives different
        /// bytes on the next read.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// Fixed identifier of this request, the same number as in the class name; it does not
        /// depend on any property.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 333001;
            }
        }

        /// <summary>
        /// Builds the request body in two passes over the same sequence: AddField calls describe
        /// each field's id and type, then AddValue calls supply the data. The n-th value must match
        /// the n-th field's type. For example, the first field is TYPE_INT and the first value is
        /// the int OpBranchNo, and the sixth field is TYPE_RAW and the sixth value is the byte
        /// array from Pwd. Inserting, removing or reordering a field therefore needs the same
        /// change at the same position in the value block.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All field declarations are made before any value is added; keep that grouping when
            // adding fields.
            packer.AddField(23780, T2PackerFieldType.TYPE_INT, 0xf42400, 4);
            packer.AddField(18858, T2PackerFieldType.TYPE_CHAR, 0xf42400, 4);
            packer.AddField(11078, T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            packer.AddField(906, T2PackerFieldType.TYPE_INT, 0xf42400, 4);
            packer.AddField(928, T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            // The sixth declaration is the only raw-bytes field; it holds the encoded password
            // rather than the plain string.
            packer.AddField(23838, T2PackerFieldType.TYPE_RAW, 0xf42400, 4);
            packer.AddField(23808, T2PackerFieldType.TYPE_CHAR, 0xf42400, 4);
            packer.AddField(8502, T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            packer.AddField(0x3ec, T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            packer.AddField(11248, T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            packer.AddField(1114, T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            // The twelfth declaration is the only double field, matching EntrustPrice in the value
            // block.
            packer.AddField(0x5e8, T2PackerFieldType.TYPE_DOUBLE, 0xf42400, 4);
            packer.AddField(0x6aa, T2PackerFieldType.TYPE_STRING, 0xf42400, 4);
            // The value block starts here and follows the declaration order above exactly.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            // Reading Pwd here runs the encoding at packing time, using whatever Password holds
            // now.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.StockCode);
            // The double is passed as stored, with no rounding to a price step in this class.
            packer.AddValue(this.EntrustPrice);
            // The last value pairs with the last declared field, a string, which keeps both blocks
            // at thirteen entries.
            packer.AddValue(this.EntrustProp);
        }
    }
}
