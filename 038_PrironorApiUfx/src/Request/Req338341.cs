/*
 * Collects the inputs for request 338341 and writes them into a T2 packer as a single row. Callers
 * set the properties and then call InitParams. InitParams declares thirteen fields first, then
 * appends thirteen values in the same order, so each value lands under the field at the same
 * position. The password is kept as plain text and is converted to bytes only when Pwd is read
 * during packing. RequestID is stored on the object but never written to the packer.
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
    /// <summary>
    /// Satisfies IApiReq through FunctionID and InitParams. Every other member is a plain value
    /// holder that InitParams reads.
    /// </summary>
    public class Req338341 : IApiReq
    {

        #region 字段

        /// <summary>
        /// Backing field for RequestID. InitParams does not read it, so its value never reaches the
        /// packer.
        /// </summary>
        private int requestid;
        private int opbranchno;
        private char opentrustway;
        private string opStation;
        private int branchno;
        private string clientId;
        private string fundaccount;
        /// <summary>
        /// Plain-text password. Its packed form is produced by Pwd, so a change here alters what
        /// the next InitParams call writes.
        /// </summary>
        private string password;
        private string usertoken;
        private string futuExchType;
        /// <summary>
        /// A char that is never assigned stays '\0', and that value is packed unchanged into its
        /// TYPE_CHAR field.
        /// </summary>
        private char futuproductType;
        private string futucodeType;
        private int requestnum;
        private string positionStr;

        #endregion

        #region 属性

        public int RequestID
        {
            // Every accessor in this class carries NoInlining, so the JIT keeps each one as a real
            // call instead of folding it into the caller.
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
        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return usertoken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { usertoken = value; }
        }
        public string FutuExchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuExchType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuExchType = value; }
        }
        public char FutuProductType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuproductType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuproductType = value; }
        }
        public string FutucodeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futucodeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futucodeType = value; }
        }
        public int RequestNum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return requestnum; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { requestnum = value; }
        }
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return positionStr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { positionStr = value; }
        }
        /// <summary>
        /// Computed on every read rather than cached. Password goes through Tool.PwdString2Byte,
        /// and those bytes through Crypto.EncodeExCSharp, so the result always follows the current
        /// Password. There is no setter; change Password instead.
        /// </summary>
        public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        /// <summary>
        /// Fixed function number, the same digits as the class name, with no setter.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 338341; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Works in two passes on one packer: all thirteen field declarations first, then one value
        /// per field in matching order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field is declared with the same trailing arguments, 16000000 and 4; only the
            // name key and the type vary. This TYPE_INT field receives OpBranchNo.
            packer.AddField(ProtectedStrings.Get(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(ProtectedStrings.Get(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);//委托方式
            packer.AddField(ProtectedStrings.Get(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);//委托站点名
            packer.AddField(ProtectedStrings.Get(906), T2PackerFieldType.TYPE_INT, 16000000, 4);//资金帐户所属营业部
            packer.AddField(ProtectedStrings.Get(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ProtectedStrings.Get(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);//资金账号
            // TYPE_RAW, unlike the string fields around it, because the value paired with it is
            // the byte array returned by Pwd.
            packer.AddField(ProtectedStrings.Get(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);//委托密码
            packer.AddField(ProtectedStrings.Get(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);//用户验证票据
            packer.AddField(ProtectedStrings.Get(5820), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(ProtectedStrings.Get(5852), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(ProtectedStrings.Get(3722), T2PackerFieldType.TYPE_STRING, 16000000, 4);//代码类型
            packer.AddField(ProtectedStrings.Get(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);//请求数量
            packer.AddField(ProtectedStrings.Get(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values must line up one to one with the declarations above. Adding, removing or
            // swapping a line here without the matching AddField shifts every later value under
            // the wrong field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);//委托方式
            packer.AddValue(OpStation);//委托站点名
            packer.AddValue(BranchNo);//资金帐户所属营业部
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);//资金账号
            // Reading Pwd here triggers the Password conversion at pack time, so the bytes reflect
            // whatever Password holds at this call.
            packer.AddValue(Pwd);//委托密码
            packer.AddValue(UserToken);//用户验证票据
            packer.AddValue(FutuExchType);
            // A char value for the TYPE_CHAR field declared tenth above.
            packer.AddValue(FutuProductType);
            packer.AddValue(FutucodeType);//代码类型
            // An int matched to the TYPE_INT field declared twelfth.
            packer.AddValue(RequestNum);//请求数量
            // Last value, pairing with the last declared field, which closes the row.
            packer.AddValue(PositionStr);

        }
        #endregion

    }
}
