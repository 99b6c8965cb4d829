using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货委托查询
    /// </summary>
    public class Rsp338202 : IApiRsp
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        /// <remarks>长度=9</remarks>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        /// <remarks>长度=18</remarks>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        /// <remarks>长度=80，可复制的ASCII码</remarks>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 委托序号
        /// </summary>
        /// <remarks>长度=12</remarks>
        /// <remarks>编号申报时有意义。需要保证当日委托序号的唯一性。</remarks>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 委托参考信息串
        /// </summary>
        /// <remarks>长度=128</remarks>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 会话号
        /// </summary>
        /// <remarks>长度=9</remarks>
        public int SessionNo { get; set; }

        /// <summary>
        /// 交易所分类
        /// </summary>
        /// <remarks>长度=3</remarks>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        /// <remarks>长度=10</remarks>
        public string FutuCode { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        /// <remarks>长度=1</remarks>
        /// <remarks>买卖方向参照CAPI业务字典-买卖方向</remarks>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 多空方向
        /// </summary>
        /// <remarks>长度=1</remarks>
        /// <remarks>多空方向参照CAPI业务字典-多空方向</remarks>
        public char FuturesDirection { get; set; }

        /// <summary>
        /// 投保标志
        /// </summary>
        /// <remarks>长度=1</remarks>
        /// <remarks>投保标志参照CAPI业务字典-投保标志</remarks>
        public char HedgeType { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        /// <remarks>长度=15</remarks>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 期货委托价格
        /// </summary>
        /// <remarks>长度=16，申报单位为：元</remarks>
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        /// 呈交方式
        /// </summary>
        /// <remarks>长度=8</remarks>
        public string EntrustProp { get; set; }

        ///<summary>
        /// 委托状态
        /// </summary>
        /// <remarks>长度=1</remarks>
        /// <remarks>委托状态参照CAPI业务字典-委托状态</remarks>
        public char EntrustStatus { get; set; }

        /// <summary>
        /// 委托时间
        /// </summary>
        /// <remarks>长度=9</remarks>
        /// <remarks>插入时间，包含HH:MM:SS</remarks>
        public int EntrustTime { get; set; }

        /// <summary>
        /// 期货客户代码
        /// </summary>
        /// <remarks>长度=20</remarks>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        /// <remarks>长度=1</remarks>
        /// <remarks>委托方式参照CAPI业务字典-委托方式</remarks>
        public char EntrustType { get; set; }

        /// <summary>
        /// 基金账号
        /// </summary>
        /// <remarks>长度=16</remarks>
        public string FundAccount { get; set; }

        /// <summary>
        /// 委托成交回报方式
        /// </summary>
        /// <remarks>长度=64</remarks>
        public string EntrustOccasion { get; set; }

        /// <summary>
        /// 撤单原因
        /// </summary>
        /// <remarks>长度=1</remarks>
        /// <remarks>撤单原因参照CAPI业务字典-撤单原因</remarks>
        public char WithdrawReason { get; set; }

        #region IApiRsp 成员

        /// <summary>
        /// Copies one reply record from the unpacker into this object. Every field falls back to a
        /// default when absent: 0 for numbers, an empty string for text and a space for flags. An
        /// all-default result therefore cannot be told apart from a missing field.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // ErrorNo is read from a field whose name begins with the char prefix "c" but is read
            // as an int. Check ErrorNo and ErrorInfo before trusting the order fields below.
            ErrorNo = unPacker.GetInt("cErrorNo", 0);
            ErrorInfo = unPacker.GetStr("sTextInfo", "");
            EntrustNo = unPacker.GetInt("lEntrustNo", 0);
            EntrustReference = unPacker.GetStr("sEntrustReference", "");
            SessionNo = unPacker.GetInt("lSessionNo", 0);
            FutuExchType = unPacker.GetStr("sExchType", "");
            // FutuCode is filled from "sFundCode", not from a futures-named field. Keep this key
            // pairing when renaming properties.
            FutuCode = unPacker.GetStr("sFundCode", "");
            // EntrustBs comes from "cDirection" and FuturesDirection from "cEntrustDirection". The
            // names cross over, so swapping them would invert buy/sell against open/close.
            EntrustBs = unPacker.GetChar("cDirection", ' ');
            FuturesDirection = unPacker.GetChar("cEntrustDirection", ' ');
            HedgeType = unPacker.GetChar("cHedgeFlag", ' ');
            EntrustAmount = unPacker.GetInt("lEntrustAmount", 0);
            // A price of 0 may mean the field was missing rather than a real zero price.
            FutuEntrustPrice = unPacker.GetDouble("dbEntrustPrice", 0);
            EntrustProp = unPacker.GetStr("sEntrustProp", "");
            EntrustStatus = unPacker.GetChar("cEntrustStatus", ' ');
            // EntrustTime holds HH:MM:SS packed into an int, so 93015 is 09:30:15. Leading zeros
            // of the hour are lost.
            EntrustTime = unPacker.GetInt("lEntrustTime", 0);
            FuturesAccount = unPacker.GetStr("sHolderAc", "");
            EntrustType = unPacker.GetChar("cEntrustType", ' ');
            // FundAccount is taken from "sHoldID" and FuturesAccount from "sHolderAc". The two
            // keys differ by only a few letters.
            FundAccount = unPacker.GetStr("sHoldID", "");
            EntrustOccasion = unPacker.GetStr("sEntrustOccasion", "");
            WithdrawReason = unPacker.GetChar("cWithdrawReason", ' ');
        }

        #endregion
    }
}
