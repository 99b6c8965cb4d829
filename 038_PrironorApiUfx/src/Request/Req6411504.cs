/*
 * Holds the inputs for UFX request 6411504 in plain fields behind pass-through properties and
 * writes a subset of them into a T2 packer. FunctionID identifies the request by that number.
 * InitParams first declares fourteen packer fields and then appends one value for each, in the
 * same order. The password leaves the object only in encoded form: InitParams reads Pwd, which
 * encodes Password on each access, and sends the bytes as a raw field. Properties must be set
 * before InitParams is called, because it reads their current values directly and does not
 * validate them or trim them to the lengths given in the doc comments.
 */
namespace Prironor.Api.Ufx.Request {
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Meets IApiReq through FunctionID and InitParams. The other members are state that callers
    /// fill and that InitParams reads when it builds the packer.
    /// </summary>
    public class Req6411504 : IApiReq {
        
        private int requestId;
        
        /// <summary>
        /// Int fields hold 0 and char fields hold '\0' until they are set, and InitParams sends
        /// these defaults unchanged.
        /// </summary>
        private int opBranchNo;
        
        private char opEntrustWay;
        
        private string opStation;
        
        private string operatorNo;
        
        /// <summary>
        /// Holds plain text. Only the encoded form produced by Pwd is put into the packer.
        /// </summary>
        private string password;
        
        private string userToken;
        
        private string ptinvestAccount;
        
        private int branchNo;
        
        private string tradeUnit;
        
        private string exchangeType;
        
        private string futuCode;
        
        private char entrustBs;
        
        /// <summary>
        /// The type allows values up to 2147483647, so the seven-digit limit in the doc comment is
        /// not enforced here.
        /// </summary>
        private int requestNum;
        
        private string positionStr;
        
        private string clientId;
        
        private string fundAccount;
        
        private string futuresAccount;
        
        private char futuProductType;
        
        /// <summary>
        /// 8 最长8，int说明  客户的请求ID
        /// </summary>
        public int RequestID {
            // NoInlining keeps each get and set a real method call. The accessor bodies themselves
            // only read or write the backing field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.requestId = value;
            }
        }
        
        /// <summary>
        /// 3 最长3，int说明  柜员机构
        /// </summary>
        public int OpBranchNo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.opBranchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.opBranchNo = value;
            }
        }
        
        /// <summary>
        /// 1 最长1，char说明  委托方式
        /// </summary>
        public char OpEntrustWay {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.opEntrustWay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.opEntrustWay = value;
            }
        }
        
        /// <summary>
        /// 15 最长15，string说明  站点地址
        /// </summary>
        public string OpStation {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.opStation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.opStation = value;
            }
        }
        
        /// <summary>
        /// 8 最长8，string说明  柜员号
        /// </summary>
        public string OperatorNo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.operatorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.operatorNo = value;
            }
        }
        
        /// <summary>
        /// 8 最长8，string说明  密码
        /// </summary>
        public string Password {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.password;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.password = value;
            }
        }
        
        /// <summary>
        /// 64 最长64，string说明  会话标识
        /// </summary>
        public string UserToken {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.userToken;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.userToken = value;
            }
        }
        
        /// <summary>
        /// 15 最长15，string说明  PTINVEST账号
        /// </summary>
        public string PtinvestAccount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.ptinvestAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.ptinvestAccount = value;
            }
        }
        
        /// <summary>
        /// 3 最长3，int说明  营业部代码
        /// </summary>
        public int BranchNo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.branchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.branchNo = value;
            }
        }
        
        /// <summary>
        /// 5 最长5，string说明  交易单元
        /// </summary>
        public string TradeUnit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.tradeUnit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.tradeUnit = value;
            }
        }
        
        /// <summary>
        /// 4 最长4，string说明  交易市场
        /// </summary>
        public string ExchangeType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.exchangeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.exchangeType = value;
            }
        }
        
        /// <summary>
        /// 8 最长8，string说明  期货代码
        /// </summary>
        public string FutuCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.futuCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.futuCode = value;
            }
        }
        
        /// <summary>
        /// 1 最长1，char说明  委托买卖 1-买入 2-卖出
        /// </summary>
        public char EntrustBs {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.entrustBs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.entrustBs = value;
            }
        }
        
        /// <summary>
        /// 7 最长7，int说明  申请委托数额
        /// </summary>
        public int RequestNum {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.requestNum;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.requestNum = value;
            }
        }
        
        /// <summary>
        /// 15 最长15，string说明  头寸套号
        /// </summary>
        public string PositionStr {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.positionStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.positionStr = value;
            }
        }
        
        /// <summary>
        /// 15 最长15，string说明  客户代码
        /// </summary>
        public string ClientId {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.clientId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.clientId = value;
            }
        }
        
        /// <summary>
        /// 15 最长15，string说明  资金帐户
        /// </summary>
        public string FundAccount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.fundAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.fundAccount = value;
            }
        }
        
        /// <summary>
        /// 20 最长20，string说明  股东代码
        /// </summary>
        public string FuturesAccount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.futuresAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.futuresAccount = value;
            }
        }
        
        /// <summary>
        /// 1 最长1，char说明  期货产品类型
        /// </summary>
        public char FutuProductType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.futuProductType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.futuProductType = value;
            }
        }
        
        /// <summary>
        /// 编码后的密码
        /// </summary>
        public byte[] Pwd {
            // The value is recomputed on every read and never cached. Tool.PwdString2Byte turns
            // Password into bytes, and Crypto.EncodeExCSharp encodes those bytes. Changing
            // Password therefore changes what the next read returns.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req6411504() {
        }
        
        /// <summary>
        /// The constant returned here matches the number in the class name and tells callers which
        /// service this request is for.
        /// </summary>
        public int FunctionID {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 6411504;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
            // Every field is declared with the same two trailing arguments, so only the name and
            // the T2PackerFieldType vary from line to line. All the fields are declared before any
            // value is added.
            packer.AddField("OP_BRANCH_NO", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("OP_ENTRUST_WAY", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("OP_STATION", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("FUND_ACCOUNT", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("BRANCH_NO", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("TRADE_UNIT", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("OPERATOR_NO", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW is used because the value for this field is the byte array from Pwd, not a
            // string.
            packer.AddField("PWD", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("USER_TOKEN", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("EXCHANGE_TYPE", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("FUTU_CODE", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("REQUEST_NUM", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("POSITION_STR", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ENTRUST_BS", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Values are appended one for one and in the same order as the fourteen field
            // declarations above. Adding, removing or moving a field needs the same change in this
            // list, or every later value falls under the wrong field name.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.OperatorNo);
            // Reading Pwd here runs the encoding, so Password has to hold its final value before
            // InitParams is called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
            // This is the fourteenth value, which completes the row that matches the last declared
            // field, ENTRUST_BS.
            packer.AddValue(this.EntrustBs);
        }
    }
}
