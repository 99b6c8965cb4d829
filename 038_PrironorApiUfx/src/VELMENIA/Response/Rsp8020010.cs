using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询交易员信息
    /// </summary>
    public class Rsp8020010 : IApiRsp
    {
        #region 响应数据定义

        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 交易员名称
        /// </summary>
        public string TraderName { get; set; }

        /// <summary>
        /// 所属机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 交易员股票账号(TraderId不传时使用)
        /// </summary>
        public string TraderAccount { get; set; }

        /// <summary>
        /// 账户名称(TraderId不传时使用）
        /// </summary>
        public string TraderAccountName { get; set; }

        /// <summary>
        /// 是否能使用资产
        /// </summary>
        public char EnAssetProp { get; set; }

        /// <summary>
        /// 交易员账户状态
        /// </summary>
        public char TraderacctStatus { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 交易系统编号
        /// </summary>
        public int SubsysId { get; set; }

        #endregion

        #region 实现IApiRsp接口

        /// <summary>
        /// 解析包
        /// </summary>
        /// <param name="unPacker">解包器</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // OperatorNo is read from the OPERATOR_NO field. Each read falls back to a default when
            // the field is absent, so a missing field gives "", 0 or a space rather than an error.
            this.OperatorNo = unPacker.GetStr("OPERATOR_NO", "");
            this.TraderId = unPacker.GetStr("TRADER_ID", "");
            this.TraderName = unPacker.GetStr("TRADER_NAME", "");
            // A BranchNo of 0 may mean the field was missing, because 0 is also the default.
            this.BranchNo = unPacker.GetInt("BRANCH_NO", 0);
            this.TraderAccount = unPacker.GetStr("TRADER_ACCOUNT", "");
            this.TraderAccountName = unPacker.GetStr("TRADER_ACCOUNT_NAME", "");
            this.EnAssetProp = unPacker.GetChar("EN_ASSET_PROP", ' ');
            // A space is the fallback for both char fields, so a blank status cannot be told apart
            // from a status field that was never sent.
            this.TraderacctStatus = unPacker.GetChar("TRADERACCT_STATUS", ' ');
            // PositionStr is copied through unchanged and can be passed back on a later query to
            // continue from this record.
            this.PositionStr = unPacker.GetStr("POSITION_STR", "");
            // Only one row is read per Parser call, and the fields are filled in the order shown.
            // RequestID and ErrorNo/ErrorInfo are not set here.
            this.SubsysId = unPacker.GetInt("SUBSYS_ID", 0);
        }

        #endregion
    }
}
