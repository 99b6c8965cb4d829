/*
 * Request object for function 8105008. Callers fill the plain properties, and InitParams writes
 * them into a T2 packer as a single row. The packer first gets 24 typed field declarations and
 * then 24 values in the same order, so each value lands on the declaration at the same position.
 * The password is not packed as the stored string; the Pwd property converts and encodes it at
 * pack time. RequestID is held on the object but is not among the values InitParams writes.
 */
namespace Prironor.Api.Ufx.Request
{
    public class Req8105008 : Ufx.T2Conn.IApiReq
    {

        /// <summary>
        /// Stored with the other properties, but InitParams never adds it to the packer, so it does
        /// not appear in the packed row.
        /// </summary>
        private int requestId;
        public int RequestID
        {
            get
            {
                return requestId;
            }
            set
            {
                requestId = value;
            }
        } 
        /// <summary>
        /// Every property is packed exactly as stored, with no checks or defaults. An unset int
        /// goes out as 0, a char as '\0' and a string as null, as the language initialises them.
        /// </summary>
        private int opBranchNo;
        public int OpBranchNo
        {
            get
            {
                return opBranchNo;
            }
            set
            {
                opBranchNo = value;
            }
        } 
        private char opEntrustWay;
        public char OpEntrustWay
        {
            get
            {
                return opEntrustWay;
            }
            set
            {
                opEntrustWay = value;
            }
        } 
        private string opStation;
        public string OpStation
        {
            get
            {
                return opStation;
            }
            set
            {
                opStation = value;
            }
        } 
        private int branchNo;
        public int BranchNo
        {
            get
            {
                return branchNo;
            }
            set
            {
                branchNo = value;
            }
        } 
        private string tradeUnit;
        public string TradeUnit
        {
            get
            {
                return tradeUnit;
            }
            set
            {
                tradeUnit = value;
            }
        } 
        private string operatorNo;
        public string OperatorNo
        {
            get
            {
                return operatorNo;
            }
            set
            {
                operatorNo = value;
            }
        } 
        /// <summary>
        /// Plain text as the caller set it. InitParams never packs this value directly; it reads it
        /// only through Pwd.
        /// </summary>
        private string password;
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        } 
        /// <summary>
        /// Packed as its own CHAR field, directly after the encoded password bytes.
        /// </summary>
        private char passwordType;
        public char PasswordType
        {
            get
            {
                return passwordType;
            }
            set
            {
                passwordType = value;
            }
        } 
        private string userToken;
        public string UserToken
        {
            get
            {
                return userToken;
            }
            set
            {
                userToken = value;
            }
        } 
        private string traderId;
        public string TraderId
        {
            get
            {
                return traderId;
            }
            set
            {
                traderId = value;
            }
        } 
        private string prodAccount;
        public string ProdAccount
        {
            get
            {
                return prodAccount;
            }
            set
            {
                prodAccount = value;
            }
        } 
        private string brokerId;
        public string BrokerId
        {
            get
            {
                return brokerId;
            }
            set
            {
                brokerId = value;
            }
        } 
        private char accessPlatType;
        public char AccessPlatType
        {
            get
            {
                return accessPlatType;
            }
            set
            {
                accessPlatType = value;
            }
        } 
        private string fundAccount;
        public string FundAccount
        {
            get
            {
                return fundAccount;
            }
            set
            {
                fundAccount = value;
            }
        } 
        private string exchangeType;
        public string ExchangeType
        {
            get
            {
                return exchangeType;
            }
            set
            {
                exchangeType = value;
            }
        } 
        private int entrustNo;
        public int EntrustNo
        {
            get
            {
                return entrustNo;
            }
            set
            {
                entrustNo = value;
            }
        } 
        private string ptEntrustReference;
        public string PtEntrustReference
        {
            get
            {
                return ptEntrustReference;
            }
            set
            {
                ptEntrustReference = value;
            }
        } 
        private int ptSessionNo;
        public int PtSessionNo
        {
            get
            {
                return ptSessionNo;
            }
            set
            {
                ptSessionNo = value;
            }
        } 
        private string withdrawReference;
        public string WithdrawReference
        {
            get
            {
                return withdrawReference;
            }
            set
            {
                withdrawReference = value;
            }
        } 
        private int initDate;
        public int InitDate
        {
            get
            {
                return initDate;
            }
            set
            {
                initDate = value;
            }
        } 
        private int entrustAmount;
        public int EntrustAmount
        {
            get
            {
                return entrustAmount;
            }
            set
            {
                entrustAmount = value;
            }
        } 
        private double futuEntrustPrice;
        public double FutuEntrustPrice
        {
            get
            {
                return futuEntrustPrice;
            }
            set
            {
                futuEntrustPrice = value;
            }
        } 
        private double springPrice;
        public double SpringPrice
        {
            get
            {
                return springPrice;
            }
            set
            {
                springPrice = value;
            }
        } 
        private string confirmId;
        public string ConfirmId
        {
            get
            {
                return confirmId;
            }
            set
            {
                confirmId = value;
            }
        } 

        /// <summary>
        /// 获取加密密码
        /// </summary>
        public byte[] Pwd
        {
            // The encoding is recomputed on every read. Password goes through PwdString2Byte, and
            // the resulting bytes go through EncodeExCSharp. A later change to Password therefore
            // changes what the next InitParams call packs.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));
            }
        }

        public int FunctionID
        {
            // A constant that does not depend on any property, so every instance reports the same
            // function number.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 8105008;
            }
        }

        /// <summary>
        /// Packing happens in two phases: all AddField calls come before any AddValue, and the
        /// values follow the declaration order exactly, because the packer pairs them by position.
        /// Adding, removing or reordering a property means editing both lists in step. Otherwise a
        /// value is written under another field's name and type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            // Declaration n pairs with value n below. For example, this first INT field takes
            // OpBranchNo, and the third, a STRING, takes OpStation. All 24 declarations pass the
            // same last two arguments.
            packer.AddField("RKGPKHV5CPYVCF9", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("TNXASGT0JH9M3M5", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("17C84V8PJ1416W37", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1Y78KZJTFI2I17", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("CB1OUADS0Q3", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("15ECL5EYOJOV9H", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The only RAW field in the row, placed seventh to line up with the byte array that
            // Pwd returns, not a string.
            packer.AddField("ZF5ZOKH00SYCA", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("47V4R9PAB67IMV5", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("HX9XYNCUYCY", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("13X4HIQ78H", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1FB02CU4NI", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("1ILFTKA53YR", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("BJ1VON8CP7", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("BPXS8OB1KH", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("8BO58T5V11S", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("17XQKVXGNMQ5", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("AXKGGIT0GO", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("15795M3EG21G", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("MRR9IQLKUC", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ZVSG1C6JC", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("LATSW7JP64D", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            // The two DOUBLE declarations sit twenty-second and twenty-third, matching
            // FutuEntrustPrice and SpringPrice, the only double properties.
            packer.AddField("1O9IDOPD3TL7", Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("CNHB6AOYGX", Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("QW4R7JS2N8", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow declaration order, and each value's C# type agrees with its field
            // type. For example, OpEntrustWay is a char for the second, CHAR field, and BranchNo
            // an int for the fourth, INT field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here runs the conversion and encoding at pack time, so Password must be
            // set before InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            packer.AddValue(FundAccount);
            packer.AddValue(ExchangeType);
            // EntrustNo is the sixteenth value and fills the first INT declaration after the run
            // of strings and chars that begins with UserToken.
            packer.AddValue(EntrustNo);
            packer.AddValue(PtEntrustReference);
            packer.AddValue(PtSessionNo);
            packer.AddValue(WithdrawReference);
            // InitDate and EntrustAmount are both ints and fill the twentieth and twenty-first
            // declarations, both INT, one after the other.
            packer.AddValue(InitDate);
            packer.AddValue(EntrustAmount);
            packer.AddValue(FutuEntrustPrice);
            packer.AddValue(SpringPrice);
            // ConfirmId is the 24th value and closes the row against the last STRING declaration.
            // One value too few or too many would shift the row against its schema.
            packer.AddValue(ConfirmId);
        }
    }
}
