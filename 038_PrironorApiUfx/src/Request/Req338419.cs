/*
 * Collects the inputs for request 338419 and writes them into a T2 packer as a single row of ten
 * fields. InitParams declares the fields first and then appends the values in the same order, so
 * positions must stay aligned. The password is kept as plain text and converted only when Pwd is
 * read during packing, and PasswordType is packed right after it. RequestID is stored but not
 * packed.
 */
#pragma warning disable CS1591

using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using StringProtection;

namespace Prironor.Api.Ufx.Request
{
    public class Req338419 : IApiReq
    {
        #region 字段

        /// <summary>
        /// Backing field for RequestID. InitParams never reads it.
        /// </summary>
        private int requestid;
        private int opbranchno;
        private char opentrustway;
        private string opStation;
        private int branchno;
        private string clientId;
        private string fundaccount;
        /// <summary>
        /// Plain-text password. Pwd derives the packed bytes from it at each read.
        /// </summary>
        private string password;
        /// <summary>
        /// Sent in the field right after the password bytes. If never assigned it stays '\0' and is
        /// packed that way.
        /// </summary>
        private char passwordType;
        private string usertoken;
        private string moneyType;

        #endregion

        #region 属性

        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return requestid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { requestid = value; }
        }
        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return opbranchno; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { opbranchno = value; }
        }
        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return opentrustway; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { opentrustway = value; }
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
            get { return branchno; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { branchno = value; }
        }
        public string ClientId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return clientId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { clientId = value; }
        }
        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fundaccount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { fundaccount = value; }
        }
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return password; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { password = value; }
        }
        public char PasswordType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return passwordType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { passwordType = value; }
        }
        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return usertoken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { usertoken = value; }
        }
        public string MoneyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return moneyType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { moneyType = value; }
        }
        /// <summary>
        /// Recomputed on every read through Tool.PwdString2Byte and then Crypto.EncodeExCSharp, so
        /// it always tracks the latest Password. There is no setter.
        /// </summary>
        public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        #endregion

        #region 方法
        /// <summary>
        /// Sets nothing, so every value must be assigned through the properties before InitParams
        /// is called; otherwise fields pack their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req338419() { }

        /// <summary>
        /// Fixed function number matching the class name, read-only.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 338419; }
        }

        /// <summary>
        /// Declares all ten fields on the packer first, then appends one value per field in the
        /// same sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {

            // All fields share the trailing arguments 16000000 and 4; only the name key and the
            // type differ. This TYPE_INT field takes OpBranchNo.
            packer.AddField(ProtectedStrings.Get(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(ProtectedStrings.Get(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);//委托方式
            packer.AddField(ProtectedStrings.Get(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);//委托站点名
            packer.AddField(ProtectedStrings.Get(906), T2PackerFieldType.TYPE_INT, 16000000, 4);//资金帐户所属营业部
            packer.AddField(ProtectedStrings.Get(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ProtectedStrings.Get(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);//资金账号
            // TYPE_RAW because the value paired with it is the byte array from Pwd.
            packer.AddField(ProtectedStrings.Get(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);//资金密码
            // TYPE_CHAR field for PasswordType, placed directly after the password field; its
            // value must keep the same position below.
            packer.AddField(ProtectedStrings.Get(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);//资金密码类型
            packer.AddField(ProtectedStrings.Get(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);//用户验证票据
            packer.AddField(ProtectedStrings.Get(2544), T2PackerFieldType.TYPE_STRING, 16000000, 4);//币种

            // From here each AddValue must mirror the AddField sequence above. A line moved on
            // only one side puts every later value under the wrong field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);//委托方式
            packer.AddValue(OpStation);//委托站点名
            packer.AddValue(BranchNo);//资金帐户所属营业部
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);//资金账号
            // Reading Pwd here runs the conversion of the current Password at pack time.
            packer.AddValue(Pwd);//资金密码
            // Must stay right after Pwd to match the declaration order.
            packer.AddValue(PasswordType);//资金密码类型
            packer.AddValue(UserToken);//用户验证票据
            // Last value, pairing with the final declared field.
            packer.AddValue(MoneyType);//币种


        }
        #endregion

    }
}
