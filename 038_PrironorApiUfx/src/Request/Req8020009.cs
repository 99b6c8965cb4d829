/*
 * Builds the request for function 8020009 by holding its input values in plain properties and
 * writing them into a T2 packer. A caller sets the properties, and then InitParams declares a
 * fixed field list on the packer and adds one value per field in the same order. The password is
 * never packed as text: the Pwd property turns Password into encoded bytes each time it is read.
 * RequestID is stored but is not one of the packed fields.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using StringTable = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Implements IApiReq, so callers can read FunctionID and pass any packer to InitParams. Every
    /// value comes from caller-set state, and nothing is checked before packing.
    /// </summary>
    public class Req8020009 : IApiReq
    {
        /// <summary>
        /// Stored only. InitParams never writes it into the packer, so changing it has no effect on
        /// the packed fields.
        /// </summary>
        public int RequestID
        {
            // Every accessor in this class has NoInlining, so the JIT keeps each get and set as a
            // real call instead of folding it into the caller.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return requestId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { requestId = value; }
        }

        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return opBranchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { opBranchNo = value; }
        }

        /// <summary>
        /// Unset char properties hold '\0', the default for char, and that value is packed as it
        /// is.
        /// </summary>
        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return opEntrustWay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { opEntrustWay = value; }
        }

        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return opStation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { opStation = value; }
        }

        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return branchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { branchNo = value; }
        }

        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return operatorNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { operatorNo = value; }
        }

        /// <summary>
        /// Packed right before the password bytes and declared as a CHAR field, separate from the
        /// RAW password field.
        /// </summary>
        public char PasswordType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return passwordType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { passwordType = value; }
        }

        /// <summary>
        /// Holds the plain text, which InitParams never packs directly. Only the bytes derived from
        /// it through Pwd reach the packer.
        /// </summary>
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return password; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { password = value; }
        }

        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return userToken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { userToken = value; }
        }

        public string TradeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return tradeUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { tradeUnit = value; }
        }

        public string TraderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return traderId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { traderId = value; }
        }

        public string ProdAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return prodAccount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { prodAccount = value; }
        }

        public string BrokerId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return brokerId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { brokerId = value; }
        }

        public char AccessPlatType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return accessPlatType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { accessPlatType = value; }
        }

        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fundAccount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { fundAccount = value; }
        }

        /// <summary>
        /// Packed as an INT. An unset value is 0 and is sent as 0, because InitParams adds it
        /// without a check.
        /// </summary>
        public int RequestNum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return requestNum; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { requestNum = value; }
        }

        public char SortDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sortDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { sortDirection = value; }
        }

        public char RoleType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return roleType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { roleType = value; }
        }

        public int BusinessSerialNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return businessSerialNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { businessSerialNo = value; }
        }

        public string PtcombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ptcombiNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ptcombiNo = value; }
        }

        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuCode = value; }
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return exchangeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { exchangeType = value; }
        }

        /// <summary>
        /// Plain int values with no range check. BeginDate and EndDate are packed in that order as
        /// two INT fields.
        /// </summary>
        public int BeginDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return beginDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { beginDate = value; }
        }

        public int EndDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return endDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { endDate = value; }
        }

        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return positionStr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { positionStr = value; }
        }

        /// <summary>
        /// Read-only and recomputed on every get. Password is first turned into bytes by
        /// Tool.PwdString2Byte, and Crypto.EncodeExCSharp then encodes those bytes. Setting
        /// Password after InitParams has run does not change the bytes already added to the packer.
        /// </summary>
        public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// Fixed for this class. Setting properties cannot change it, and it always returns
        /// 8020009.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 8020009;
            }
        }

        /// <summary>
        /// Works in two passes on the same packer: first all 24 field declarations, then all 24
        /// values. The packer matches values to fields by position, so the nth AddValue fills the
        /// nth AddField. Adding, removing or moving a field means making the same change in both
        /// lists. The t2 argument is optional and is not read here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each field name comes from the string table by index. Every field gets the same
            // width and scale arguments, and only the type differs. The types follow the property
            // types: int maps to TYPE_INT, char to TYPE_CHAR, string to TYPE_STRING.
            packer.AddField(StringTable.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The only RAW field. It sits seventh, matching the seventh value, the Pwd byte array.
            packer.AddField(StringTable.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(2106), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(2436), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(2458), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(2486), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(2508), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // From here the declarations go RequestNum (INT), SortDirection and RoleType (CHAR),
            // then BusinessSerialNo (INT), in the same order as the values added below.
            packer.AddField(StringTable.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(23982), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(18946), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(2396), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(2320), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(1004), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The two INT fields here line up with BeginDate and EndDate. The last STRING field
            // lines up with PositionStr.
            packer.AddField(StringTable.zgnUYztRHj2(23858), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(23882), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringTable.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values follow the same order as the declarations above. For example, OpBranchNo is
            // the first value and fills the first INT field, and OpEntrustWay fills the CHAR field
            // that follows.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(PasswordType);
            // Reads Pwd, which encodes Password again at this point. The result is the byte array
            // that goes into the RAW field.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(TradeUnit);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            // FundAccount is the fourteenth value, matching the fourteenth declaration, a STRING
            // field.
            packer.AddValue(FundAccount);
            packer.AddValue(RequestNum);
            packer.AddValue(SortDirection);
            packer.AddValue(RoleType);
            packer.AddValue(BusinessSerialNo);
            packer.AddValue(PtcombiNo);
            packer.AddValue(FutuCode);
            packer.AddValue(ExchangeType);
            packer.AddValue(BeginDate);
            packer.AddValue(EndDate);
            // The last value. After this call, the number of values equals the number of declared
            // fields.
            packer.AddValue(PositionStr);
        }

        /// <summary>
        /// Backing fields for the properties, starting at their defaults: 0 for int, '\0' for char,
        /// and null for string. This class sets none of them itself.
        /// </summary>
        private int requestId;
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private int branchNo;
        private string operatorNo;
        private char passwordType;
        /// <summary>
        /// Read only through Password and Pwd. It is never packed as text, so the packer sees only
        /// its encoded form.
        /// </summary>
        private string password;
        private string userToken;
        private string tradeUnit;
        private string traderId;
        private string prodAccount;
        private string brokerId;
        private char accessPlatType;
        private string fundAccount;
        private int requestNum;
        private char sortDirection;
        private char roleType;
        private int businessSerialNo;
        private string ptcombiNo;
        private string futuCode;
        private string exchangeType;
        private int beginDate;
        private int endDate;
        /// <summary>
        /// The last backing field, paired with the last packed value.
        /// </summary>
        private string positionStr;
    }
}
