using Prironor.Log;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Extend.Util;
using Prironor.Api.Ufx.Impl;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// key_L04664/40 最普通证券密码验证
    /// </summary>
    public partial class Req8021008 : IApiReq 
    {
        public int FunctionID
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 8021008; }
        }

        /// <summary>
        /// Stays zero unless the caller sets it.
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
        /// 交易账户
        /// T2 (string) 20
        /// </summary>
        private string prodAccount;

        /// <summary>
        /// 交易账户
        /// T2 (string) 20
        /// </summary>
        public string ProdAccount { [MethodImpl(MethodImplOptions.NoInlining)] get { return prodAccount; } [MethodImpl(MethodImplOptions.NoInlining)] set { prodAccount = value; } }
    }
}
