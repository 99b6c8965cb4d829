/*
 * Holds the inputs for one call to function 338300 and writes eight of them into an IT2Packer. A
 * caller builds the object with the empty constructor, sets properties, then passes a packer to
 * InitParams. InitParams first declares eight named fields with their wire types and then appends
 * one value per field in the same order. The password is stored as given in Password and is only
 * turned into bytes when Pwd is read during packing. FunctionID is a constant, so the packed
 * fields and the function number reach the caller together through IApiReq.
 */
#pragma warning disable
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.Extend;
    using System.Xml.Serialization;
    /// <summary>
    /// Each property is a bare backing field with a getter and a setter; none of them checks, trims
    /// or converts its value, so whatever the caller assigns is what InitParams packs.
    /// </summary>
    public class Req338300 : IApiReq
    {
        /// <summary>
        /// RequestID is not among the fields InitParams writes; it is only stored on this object
        /// for whoever reads it through the interface.
        /// </summary>
        private int requestId;
        public int RequestID
        {
            // Every accessor in this class carries NoInlining, so the JIT keeps each get and set
            // as a real call instead of folding the field access into the caller; the bodies do
            // nothing beyond reading or writing the field.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return requestId;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                requestId = value;
            }
        }
        private int opBranchNo;
        public int OpBranchNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return opBranchNo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                opBranchNo = value;
            }
        }
        /// <summary>
        /// Char fields start as '\0' until set; OpEntrustWay is packed as a single TYPE_CHAR value
        /// under op_entrust_way.
        /// </summary>
        private char opEntrustWay;
        public char OpEntrustWay
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return opEntrustWay;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                opEntrustWay = value;
            }
        }
        /// <summary>
        /// String fields start as null until set, and InitParams passes the current reference
        /// straight to the packer without substituting an empty string.
        /// </summary>
        private string opStation;
        public string OpStation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return opStation;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                opStation = value;
            }
        }
        private string operatorNo;
        public string OperatorNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return operatorNo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                operatorNo = value;
            }
        }
        /// <summary>
        /// UserToken is packed as op_station's sibling string field user_token, seventh in the
        /// field list.
        /// </summary>
        private string userToken;
        public string UserToken
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return userToken;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                userToken = value;
            }
        }
        private int branchNo;
        public int BranchNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return branchNo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                branchNo = value;
            }
        }
        private string ptinvestAccount;
        public string PtinvestAccount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ptinvestAccount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                ptinvestAccount = value;
            }
        }
        private string fundAccount;
        public string FundAccount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return fundAccount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                fundAccount = value;
            }
        }
        private string moneyType;
        public string MoneyType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return moneyType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                moneyType = value;
            }
        }
        /// <summary>
        /// ExchangeType through PositionStr are stored here but InitParams does not read them, so
        /// setting them does not change what this object writes into the packer.
        /// </summary>
        private string exchangeType;
        public string ExchangeType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return exchangeType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                exchangeType = value;
            }
        }
        private string futuCode;
        public string FutuCode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return futuCode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                futuCode = value;
            }
        }
        private char entrustBs;
        public char EntrustBs
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return entrustBs;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                entrustBs = value;
            }
        }
        private char sortDirection;
        public char SortDirection
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return sortDirection;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                sortDirection = value;
            }
        }
        private char queryMode;
        public char QueryMode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return queryMode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                queryMode = value;
            }
        }
        private int requestNum;
        public int RequestNum
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return requestNum;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                requestNum = value;
            }
        }
        private char hedgeFlag;
        public char HedgeFlag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return hedgeFlag;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                hedgeFlag = value;
            }
        }
        private char futuProductType;
        public char FutuProductType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return futuProductType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                futuProductType = value;
            }
        }
        private string positionStr;
        public string PositionStr
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return positionStr;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                positionStr = value;
            }
        }
        /// <summary>
        /// Password is read in this class only through Pwd, so it must be set before InitParams
        /// runs or the conversion works on null.
        /// </summary>
        private string password;
        public string Password
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return password;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                password = value;
            }
        }
        /// <summary>
        /// Pwd has no backing field and is recomputed on every read, so a change to Password made
        /// any time before InitParams is reflected in the packed bytes.
        /// </summary>
        public byte[] Pwd
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The string is first turned into bytes by Tool.PwdString2Byte and that array is
                // then passed to Crypto.EncodeExCSharp; the returned array is what gets packed.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }
        /// <summary>
        /// The constructor sets nothing, so any property left unset is packed as 0, '\0' or null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Req338300()
        {
        }
        /// <summary>
        /// FunctionID is read-only and identical on every instance, tying this request shape to
        /// function 338300.
        /// </summary>
        public int FunctionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 338300;
            }
        }
        /// <summary>
        /// Field declarations must all come before the values: the eight AddField calls set up the
        /// column layout, then the eight AddValue calls fill it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each field is declared with the same two trailing arguments, and its wire type
            // matches the C# type of the property later added for it: int to TYPE_INT, char to
            // TYPE_CHAR, string to TYPE_STRING.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // password is declared TYPE_RAW rather than TYPE_STRING because the value supplied for
            // it is the byte array from Pwd, not the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values are matched to fields purely by position, so the nth AddValue fills the nth
            // AddField; for example, the second value, OpEntrustWay, fills op_entrust_way. Adding
            // or moving a field means changing both lists at the same index, or every later value
            // lands under the wrong name and type.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(FundAccount);
            // Reading Pwd here is the point where Password is converted, so packing sends whatever
            // Password holds at this moment.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            // MoneyType is last to match money_type being declared last, closing the set at eight
            // values for eight fields.
            packer.AddValue(MoneyType);
        }
    }
}
#pragma warning restore
