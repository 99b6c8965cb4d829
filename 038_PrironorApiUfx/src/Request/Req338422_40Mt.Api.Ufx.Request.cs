using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// <para>合约划转查询</para>
    /// <para>合约信息表trade</para>
    /// <para>基础接口: true</para>
    /// <para>请求参数:</para>
    /// <para>int64 request_num 请求数量</para>
    /// <para>string position_str 定位串</para>
    /// <para>响应参数:</para>
    /// <para>uint32 current_reqeust_num 本次记录条数 * @can_be_null</para>
    /// <para>string position_str 定位串 * @can_be_null</para>
    /// <para>int64 cnum 合同编号</para>
    /// <para>string cuacct_code 大宗交易席位</para>
    /// <para>char cbsstype3 产品分类</para>
    /// <para>char cstatus 处理状态 * @dict_entries enum_contract_process_status </para>
    /// <para>char cbita3opertype 操作类型 * @dict_entries enum_gen_op_type </para>
    /// <para>int32 cpr_ssdate 约定购回初始交易日期 * @format DATE </para>
    /// <para>double napplyavl 可申购数量 * @format INTEGER </para>
    /// <para>double nmargin 合同保证金 * @format BALANCE </para>
    /// <para>string ctransacctsets 资金帐户 * @can_be_null</para>
    /// <para>string center_code 资金账户网点 * @can_be_null</para>
    /// <para>int32 list_date 挂牌日期 * @format DATE </para>
    /// <para>double nqty 合同数量 * @format INTEGER </para>
    /// <para>char ccasholdflag 持仓类别 * @dict_entries enum_tc_cashhold_flag </para>
    /// <para>double nfrozenqty 冻结数量 * @format INTEGER </para>
    /// <para>char cinvestprop 投资者类型 * @dict_entries enum_investorpro </para>
    /// <para>double favgprice 成交均价 * @format PRICE </para>
    /// <para>char ctrustkind 是否托管 * @dict_entries enum_nfc_trustflag </para>
    /// <para>double nbidqty 委托数量 * @format INTEGER </para>
    /// <para>double sckqty 可卖数量 * @format INTEGER </para>
    /// <para>char cuacctcode 板块代码 * @can_be_null</para>
    /// <para>char cquitstuats 退市整理标识  @dict_entries enum_delisting_flag </para>
    /// <para>double nlastqty 最后一次操作数量 * @format INTEGER </para>
    /// <para>string ssdate 数据日期 * @format DATETIME </para>
    /// <para>int32 cdate1 约定生效日期（开放期）  * @format DATE </para>
    /// <para>int32 cdate2 约定终止日期（持有期）  * @format DATE </para>
    /// <para>string contractnoopt 普通合同编号</para>
    /// </summary>
    public class Req338422 : IApiReq
    {
        /// <summary>
        /// This holds the caller-assigned request identifier. It is stored only and is never
        /// written into the packet.
        /// </summary>
        int _requestid;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Fields are declared first, and values are then added in the same positional order.
            // Each AddValue fills the next declared field, so adding, removing or moving a field
            // means changing both lists at the same index.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The password goes on the wire as raw bytes rather than a string. Its value comes
            // from Pwd, not Password, so the packet carries the encoded form.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The request_num and position_str fields carry the paging state. A caller asks for
            // request_num records starting after the place marked by position_str. The response
            // returns a new position_str to pass back for the next page.
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This is the first value and pairs with the first declared field. Each later AddValue
            // pairs with the field at the same position.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Pwd is recomputed from Password on every read. This call therefore encodes the
            // password currently held at the moment the packet is built.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // RequestNum is an int here while the field is declared TYPE_INT. Keep these two types
            // in step if either one changes.
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }

        /// <summary>
        /// This is a plain accessor for the stored request identifier. Nothing in this class reads
        /// it.
        /// </summary>
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _requestid; }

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
        /// <para>request_num</para>
        /// <para>请求数量</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public int RequestNum { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>position_str</para>
        /// <para>定位串</para>
        /// <para>Input: NotNull</para>
        /// </summary>
        public string PositionStr { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// <para>password</para>
        /// <para>Raw类型字段不支持MOBIE,可用Pwd属性替代</para>
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// 获得业务编号
        /// </summary>
        public int FunctionID { [MethodImpl(MethodImplOptions.NoInlining)] get { return 338422; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req338422()
        {
        }
    }
}
