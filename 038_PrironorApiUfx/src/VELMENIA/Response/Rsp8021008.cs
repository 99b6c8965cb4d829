using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询交易员绑定的组合
    /// </summary>
    public class Rsp8021008 : IApiRsp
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
        /// 所属机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 组合代码
        /// </summary>
        public string PtcombiNo { get; set; }

        /// <summary>
        /// 组合名称
        /// </summary>
        public string CombiName { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        #endregion

        #region 实现IApiRsp接口

        /// <summary>
        /// 解析包
        /// </summary>
        /// <param name="unPacker">解包器</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Parser fills this object from one row only. A trader bound to several portfolios
            // yields several rows, which would need one instance per row.
            this.BranchNo = unPacker.GetInt("BRANCH_NO", 0);
            // OperatorNo comes from OPERATOR_NO.
            this.OperatorNo = unPacker.GetStr("OPERATOR_NO", "");
            this.TraderId = unPacker.GetStr("TRADER_ID", "");
            // PtcombiNo holds the portfolio code and defaults to "" when the field is missing, so
            // an empty value may mean that no portfolio was returned.
            this.PtcombiNo = unPacker.GetStr("PTCOMBI_NO", "");
            this.CombiName = unPacker.GetStr("COMBI_NAME", "");
            this.ProdAccount = unPacker.GetStr("PROD_ACCOUNT", "");
            this.ProductName = unPacker.GetStr("PRODUCT_NAME", "");
            this.Remark = unPacker.GetStr("REMARK", "");
            // PositionStr is kept as sent so that it can mark where the next paged query starts.
            this.PositionStr = unPacker.GetStr("POSITION_STR", "");
        }

        #endregion
    }
}
