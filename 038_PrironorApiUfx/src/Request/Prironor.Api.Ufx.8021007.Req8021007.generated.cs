using Prironor.Log;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 解锁交易解锁交易
    /// </summary>
    public partial class Req8021007 : IApiReq 
    {
        /// <summary>
        /// The gateway picks the handler by this fixed number, so it must match the function whose
        /// fields InitParams writes.
        /// </summary>
        public int FunctionID
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 8021007; }
        }

        /// <summary>
        /// RequestID has no default other than zero and is never set in this class; the caller
        /// assigns it.
        /// </summary>
        private int requestID;

        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get { return requestID; } [MethodImpl(MethodImplOptions.NoInlining)] set { requestID = value; } }

        /// <summary>
        /// 操作分支机构
        /// T2 (long) 6
        /// </summary>
        private int opBranchNo;

        /// <summary>
        /// 操作分支机构
        /// T2 (long) 6
        /// </summary>
        public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return opBranchNo; } [MethodImpl(MethodImplOptions.NoInlining)] set { opBranchNo = value; } }

        /// <summary>
        /// 操作渠道
        /// T2 (char) 1
        /// </summary>
        private char opEntrustWay;

        /// <summary>
        /// 操作渠道
        /// T2 (char) 1
        /// </summary>
        public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)] get { return opEntrustWay; } [MethodImpl(MethodImplOptions.NoInlining)] set { opEntrustWay = value; } }

        /// <summary>
        /// 操作站点
        /// T2 (string) 32
        /// </summary>
        private string opStation;

        /// <summary>
        /// 操作站点
        /// T2 (string) 32
        /// </summary>
        public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)] get { return opStation; } [MethodImpl(MethodImplOptions.NoInlining)] set { opStation = value; } }

        /// <summary>
        /// 分支机构
        /// T2 (long) 6
        /// </summary>
        private int branchNo;

        /// <summary>
        /// 分支机构
        /// T2 (long) 6
        /// </summary>
        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return branchNo; } [MethodImpl(MethodImplOptions.NoInlining)] set { branchNo = value; } }

        /// <summary>
        /// 操作员
        /// T2 (string) 11
        /// </summary>
        private string operatorNo;

        /// <summary>
        /// 操作员
        /// T2 (string) 11
        /// </summary>
        public string OperatorNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return operatorNo; } [MethodImpl(MethodImplOptions.NoInlining)] set { operatorNo = value; } }

        /// <summary>
        /// 密码
        /// P字段, 请通过Pwd字段来传值
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get {return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password)); } }

        /// <summary>
        /// 密码
        /// 原始的转入前密码, 可以是原始明文或加密密文, 与 Pwd 互斥
        /// T2 (string) 11
        /// </summary>
        private string password;

        /// <summary>
        /// 密码
        /// 原始的转入前密码, 可以是原始明文或加密密文, 与 Pwd 互斥
        /// T2 (string) 11
        /// </summary>
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)] get { return password; } [MethodImpl(MethodImplOptions.NoInlining)] set { password = value; } }

        /// <summary>
        /// 密码类别
        /// T2 (char) 1
        /// </summary>
        private char passwordType;

        /// <summary>
        /// 密码类别
        /// T2 (char) 1
        /// </summary>
        public char PasswordType { [MethodImpl(MethodImplOptions.NoInlining)] get { return passwordType; } [MethodImpl(MethodImplOptions.NoInlining)] set { passwordType = value; } }

        /// <summary>
        /// 用户令牌
        /// T2 (string) 16
        /// </summary>
        private string userToken;

        /// <summary>
        /// 用户令牌
        /// T2 (string) 16
        /// </summary>
        public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)] get { return userToken; } [MethodImpl(MethodImplOptions.NoInlining)] set { userToken = value; } }

        /// <summary>
        /// 交易类别
        /// T2 (string) 10
        /// </summary>
        private string modelCode;

        /// <summary>
        /// 交易类别
        /// T2 (string) 10
        /// </summary>
        public string ModelCode { [MethodImpl(MethodImplOptions.NoInlining)] get { return modelCode; } [MethodImpl(MethodImplOptions.NoInlining)] set { modelCode = value; } }

        /// <summary>
        /// 交易类型
        /// T2 (string) 100
        /// </summary>
        private string exchangeType;

        /// <summary>
        /// 交易类型
        /// T2 (string) 100
        /// </summary>
        public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)] get { return exchangeType; } [MethodImpl(MethodImplOptions.NoInlining)] set { exchangeType = value; } }

        /// <summary>
        /// 要解锁的证券代码
        /// T2 (string) 100
        /// </summary>
        private string stockCodeReset;

        /// <summary>
        /// 要解锁的证券代码
        /// T2 (string) 100
        /// </summary>
        public string StockCodeReset { [MethodImpl(MethodImplOptions.NoInlining)] get { return stockCodeReset; } [MethodImpl(MethodImplOptions.NoInlining)] set { stockCodeReset = value; } }

        /// <summary>
        /// 金额
        /// T2 (long) 16 20
        /// </summary>
        private int amount;

        /// <summary>
        /// 金额
        /// T2 (long) 16 20
        /// </summary>
        public int Amount { [MethodImpl(MethodImplOptions.NoInlining)] get { return amount; } [MethodImpl(MethodImplOptions.NoInlining)] set { amount = value; } }
    }
}
