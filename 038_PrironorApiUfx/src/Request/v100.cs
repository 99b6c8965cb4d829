/*
 * Builds request objects for function numbers 8021005 and 8021006: each holds values set by the
 * caller and writes them into an IT2Packer. A caller fills the public properties and then calls
 * InitParams with a packer. InitParams declares every field by name and type, then appends one
 * value per field in the same sequence. The password is never packed as entered; the Pwd property
 * derives bytes from it on each read, and those bytes go in as a raw field. The two classes differ
 * only in their function number and in whether an amount field is packed.
 */
namespace Prironor.Api.Ufx.Request {
  using Prironor.Api.Ufx.Comm;
  using Prironor.Api.Ufx.Extend;
  using Prironor.Api.Ufx.Impl;
  using Prironor.Api.Ufx.T2Conn;
  using System.Runtime.CompilerServices;


  /// <summary>
  /// Request for function 8021005, which packs twelve fields ending with amount. RequestID and
  /// FunctionID live on the object, but InitParams writes neither of them into the packer.
  /// </summary>
  public class Req8021005 : IApiReq {
        /// <summary>
        /// Exposed through RequestID for the caller. Nothing in this class reads it, and it is not
        /// among the packed fields.
        /// </summary>
        private int requestID;
        /// <summary>
        /// Int fields left unset stay 0, and InitParams packs them as they are with no range or
        /// zero check.
        /// </summary>
        private int opBranchNo;
        /// <summary>
        /// A char field left unset stays '\0'. InitParams packs it without any check, the same way
        /// it packs password_type.
        /// </summary>
        private char opEntrustWay;
        /// <summary>
        /// String fields left unset stay null and are handed to AddValue unchanged, because
        /// InitParams does no null or empty check on any of them.
        /// </summary>
        private string opStation;
        private int branchNo;
        private string operatorNo;
        /// <summary>
        /// Holds the password as the caller set it. It is never passed to the packer directly, only
        /// through Pwd, which derives bytes from it on every read.
        /// </summary>
        private string password;
        /// <summary>
        /// Packed as TYPE_CHAR directly after the raw password bytes. It is sent as set, and
        /// nothing here ties its value to how Pwd is derived.
        /// </summary>
        private char passwordType;
        private string userToken;
        private string modelCode;
        private string exchangeType;
        private string stockCodeReset;
        /// <summary>
        /// Packed as the last field with TYPE_INT, so values are limited to the int range. No sign
        /// or zero check is made before packing.
        /// </summary>
        private int amount;

        #region 公开的属性 
        
        /// <summary>
        /// 请求编号 
        /// </summary>
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.requestID; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.requestID = value; }
        
        /// <summary>
        /// 操作分支号 
        /// </summary>
        public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.opBranchNo; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.opBranchNo = value; }
        
        /// <summary>
        /// 操作委托方式 
        /// </summary>
        public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.opEntrustWay; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.opEntrustWay = value; }
        
        /// <summary>
        /// 操作站点 
        /// </summary>
        public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.opStation; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.opStation = value; }
        
        /// <summary>
        /// 网点号 
        /// </summary>
        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.branchNo; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.branchNo = value; }
        
        /// <summary>
        /// 操作员代码 
        /// </summary>
        public string OperatorNo { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.operatorNo; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.operatorNo = value; }
        
        /// <summary>
        /// 交易密码 
        /// </summary>
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.password; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.password = value; }
        
        /// <summary>
        /// 密码类别 
        /// </summary>
        public char PasswordType { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.passwordType; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.passwordType = value; }
        
        /// <summary>
        /// 登录令牌 
        /// </summary>
        public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.userToken; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.userToken = value; }
        
        /// <summary>
        /// 机型号 
        /// </summary>
        public string ModelCode { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.modelCode; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.modelCode = value; }
        
        /// <summary>
        /// 交易所类型 
        /// </summary>
        public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.exchangeType; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.exchangeType = value; }
        
        /// <summary>
        /// 证券代码 
        /// </summary>
        public string StockCodeReset { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.stockCodeReset; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.stockCodeReset = value; }
        
        /// <summary>
        /// 数量 
        /// </summary>
        public int Amount { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.amount; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.amount = value; }
        
        #endregion
        
        #region 组包内部引用的属性 
        
        /// <summary>
        /// Derived on every read rather than cached: Password goes through Tool.PwdString2Byte to
        /// become bytes, and those bytes go through Crypto.EncodeExCSharp. InitParams reads this
        /// once per call and sends the result in the field declared TYPE_RAW, so changing Password
        /// between calls changes what is packed.
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)]
get => Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        
        /// <summary>
        /// 功能 
        /// </summary>
        public int FunctionID { [MethodImpl(MethodImplOptions.NoInlining)]
get => 8021005; }
        #endregion
        /// <summary>
        /// Writes this request into the packer in two passes. First, twelve AddField calls declare
        /// each field's name and type with the same two numeric arguments. Then twelve AddValue
        /// calls append the values in exactly that order. When editing, keep the two lists aligned:
        /// a field added, dropped or moved in one pass needs the same change in the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
            // 操作分支号
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // 操作委托方式
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // 操作站点
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 网点号
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // 操作员代码
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 交易密码
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // 密码类别
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // 登录令牌
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 机型号
            packer.AddField("model_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 交易所类型
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 证券代码
            packer.AddField("stock_code_reset", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 数量
            packer.AddField("amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // 操作分支号
            packer.AddValue(this.OpBranchNo);
            // 操作委托方式
            packer.AddValue(this.OpEntrustWay);
            // 操作站点
            packer.AddValue(this.OpStation);
            // 网点号
            packer.AddValue(this.BranchNo);
            // 操作员代码
            packer.AddValue(this.OperatorNo);
            // 交易密码
            packer.AddValue(this.Pwd);
            // 密码类别
            packer.AddValue(this.PasswordType);
            // 登录令牌
            packer.AddValue(this.UserToken);
            // 机型号
            packer.AddValue(this.ModelCode);
            // 交易所类型
            packer.AddValue(this.ExchangeType);
            // 证券代码
            packer.AddValue(this.StockCodeReset);
            // 数量
            packer.AddValue(this.Amount);
        }
    }

  /// <summary>
  /// Request for function 8021006. Its fields and packing match Req8021005 except that there is no
  /// amount, so it packs eleven fields ending with stock_code_reset.
  /// </summary>
  public class Req8021006 : IApiReq {
        private int requestID;
        /// <summary>
        /// As in Req8021005, int fields left unset stay 0 and are packed without checks.
        /// </summary>
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private int branchNo;
        private string operatorNo;
        /// <summary>
        /// Never packed directly; only Pwd, which is recomputed from this on every read, reaches
        /// the packer.
        /// </summary>
        private string password;
        private char passwordType;
        private string userToken;
        private string modelCode;
        private string exchangeType;
        /// <summary>
        /// Last backing field in this class. With no amount after it, stock_code_reset is the final
        /// value InitParams appends.
        /// </summary>
        private string stockCodeReset;

        #region 公开的属性 
        
        /// <summary>
        /// 请求编号 
        /// </summary>
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.requestID; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.requestID = value; }
        
        /// <summary>
        /// 操作分支号 
        /// </summary>
        public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.opBranchNo; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.opBranchNo = value; }
        
        /// <summary>
        /// 操作委托方式 
        /// </summary>
        public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.opEntrustWay; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.opEntrustWay = value; }
        
        /// <summary>
        /// 操作站点 
        /// </summary>
        public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.opStation; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.opStation = value; }
        
        /// <summary>
        /// 网点号 
        /// </summary>
        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.branchNo; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.branchNo = value; }
        
        /// <summary>
        /// 操作员代码 
        /// </summary>
        public string OperatorNo { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.operatorNo; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.operatorNo = value; }
        
        /// <summary>
        /// 交易密码 
        /// </summary>
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.password; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.password = value; }
        
        /// <summary>
        /// 密码类别 
        /// </summary>
        public char PasswordType { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.passwordType; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.passwordType = value; }
        
        /// <summary>
        /// 登录令牌 
        /// </summary>
        public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.userToken; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.userToken = value; }
        
        /// <summary>
        /// 机型号 
        /// </summary>
        public string ModelCode { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.modelCode; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.modelCode = value; }
        
        /// <summary>
        /// 交易所类型 
        /// </summary>
        public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.exchangeType; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.exchangeType = value; }
        
        /// <summary>
        /// 证券代码 
        /// </summary>
        public string StockCodeReset { [MethodImpl(MethodImplOptions.NoInlining)]
get => this.stockCodeReset; [MethodImpl(MethodImplOptions.NoInlining)]
set => this.stockCodeReset = value; }
        
        #endregion
        
        #region 组包内部引用的属性 
        
        /// <summary>
        /// Same derivation as Req8021005.Pwd: it is recomputed from Password on every read through
        /// Tool.PwdString2Byte and then Crypto.EncodeExCSharp, and the result is packed as the raw
        /// password field.
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)]
get => Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        
        /// <summary>
        /// 功能 
        /// </summary>
        public int FunctionID { [MethodImpl(MethodImplOptions.NoInlining)]
get => 8021006; }
        #endregion
        /// <summary>
        /// Same two-pass layout as Req8021005.InitParams, with eleven AddField calls followed by
        /// eleven AddValue calls in matching order. The field list here stops at stock_code_reset,
        /// so when copying code between the two classes, never bring across only the amount field
        /// or only its value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
            // 操作分支号
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // 操作委托方式
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // 操作站点
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 网点号
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // 操作员代码
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 交易密码
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // 密码类别
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // 登录令牌
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 机型号
            packer.AddField("model_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 交易所类型
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 证券代码
            packer.AddField("stock_code_reset", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 操作分支号
            packer.AddValue(this.OpBranchNo);
            // 操作委托方式
            packer.AddValue(this.OpEntrustWay);
            // 操作站点
            packer.AddValue(this.OpStation);
            // 网点号
            packer.AddValue(this.BranchNo);
            // 操作员代码
            packer.AddValue(this.OperatorNo);
            // 交易密码
            packer.AddValue(this.Pwd);
            // 密码类别
            packer.AddValue(this.PasswordType);
            // 登录令牌
            packer.AddValue(this.UserToken);
            // 机型号
            packer.AddValue(this.ModelCode);
            // 交易所类型
            packer.AddValue(this.ExchangeType);
            // 证券代码
            packer.AddValue(this.StockCodeReset);
        }
    }
}
