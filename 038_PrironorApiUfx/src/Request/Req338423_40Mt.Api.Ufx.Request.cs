/*
 * Builds the request for business function 338423, a contract transfer. The caller sets the
 * account, operator and transfer properties, and the packer is then passed to InitParams.
 * InitParams declares twelve named, typed fields and then appends one value per field in the same
 * order, so the packer ends up holding a single row. The password goes out as the encoded byte
 * array from Pwd, not as the Password string. RequestID is held on the object but is never written
 * into the packer.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// <para>合约划转</para>
    /// <para>合约信息表trade</para>
    /// <para>基础接口: true</para>
    /// <para>请求参数:</para>
    /// <para>char fuswap_flag 划转标志 * @dict_entries enum_fuswap_flag </para>
    /// <para>char fuswap_type 划转方向 * @dict_entries enum_swap_in_out </para>
    /// <para>double ask_balance 划转数量 * @format INTEGER </para>
    /// <para>响应参数:</para>
    /// <para>double returnqty 返还数量 * @format INTEGER </para>
    /// </summary>
    public class Req338423 : IApiReq
    {
        /// <summary>
        /// Backing store for RequestID. It lives only on this object and is not sent as a packed
        /// field.
        /// </summary>
        int _requestid;

        /// <summary>
        /// Fills the packer in two passes: first every field declaration, then every value. The
        /// values carry no names, so the packer matches each one to a field by its position alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The first nine fields are the operator, branch, client, account, password and token
            // fields, and they appear in the same order in Req338422. Only the last three fields
            // are specific to this transfer.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The password field is declared as raw bytes, which matches the byte[] value from Pwd
            // that is added for it further down.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // These three fields carry the transfer itself: the transfer flag, the direction and
            // the quantity.
            packer.AddField("fuswap_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fuswap_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // ask_balance is declared as a double to match the double AskBalance property.
            // Changing one type without the other would make the declared field type and the
            // appended value disagree.
            packer.AddField("ask_balance", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            // Values must follow the exact order of the AddField calls above. For example, moving
            // AskBalance ahead of FuswapType would put a double into the fourth-from-last slot,
            // which is declared as a char.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd recomputes it from the current Password each time. Password therefore
            // has to be set before InitParams runs, or a stale or unset value is what gets
            // encoded.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // FuswapFlag and FuswapType are single chars whose allowed values come from the
            // dictionaries named in the class summary.
            packer.AddValue(FuswapFlag);
            packer.AddValue(FuswapType);
            packer.AddValue(AskBalance);
        }

        /// <summary>
        /// Lets the caller tag this request with an id that is kept apart from the packed body.
        /// </summary>
        public int RequestID
        {
            // Returns the id stored in _requestid.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _requestid; }

            // Overwrites the stored id. Nothing here checks the value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _requestid = value; }
        }

        /// <summary>
        /// <para>op_branch_no</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>op_entrust_way</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>op_station</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>branch_no</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>client_id</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public string ClientId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>fund_account</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public string FundAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }


        /// <summary>
        /// <para>password</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>password_type</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public char PasswordType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>user_token</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>fuswap_flag</para>
        /// <para>划转标志</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public char FuswapFlag { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>fuswap_type</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public char FuswapType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>ask_balance</para>
        /// <para>划转数量</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public double AskBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>password</para>
        /// <para>Raw类型字段不支持MOBIE,可用Pwd属性替代</para>
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// 获得业务编号
        /// </summary>
        public int FunctionID { [MethodImpl(MethodImplOptions.NoInlining)] get { return 338423; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req338423()
        {
        }
    }
}
