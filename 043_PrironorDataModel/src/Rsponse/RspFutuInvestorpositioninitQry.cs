/*
 * Holds one row of a futures position-initialisation query reply as a plain property bag. A
 * request id and an error code and message pair come first, then the position's exchange, account,
 * contract, direction, amounts, prices, margins, profit figures and delivery details. No member
 * has logic, so callers set and read every value directly. Properties left unset keep their
 * defaults: zero for numbers, '\0' for chars and null for strings.
 */
using System.Xml.Serialization;

namespace Prironor.DataModel.Rsponse
{
        /// <summary>
        /// Single-character codes such as EntrustBs, HedgeType, WeaveType and DeliverFlag are typed
        /// as char. Dates and serial numbers are int, and prices, margins and profits are double.
        /// Code that fills this class from text must therefore parse each field into its type. The
        /// class does no validation, so nothing ties ErrorNo to whether the position fields are
        /// filled.
        /// </summary>
        public class RspFutuInvestorpositioninitQry
        {
               ///<summary>请求id</summary>
               public int RequestID { get; set; }
               ///<summary>错误码</summary>
               public int ErrorNo { get; set; }
               ///<summary>错误信息</summary>
               public string ErrorInfo { get; set; }
               ///<summary>导入时间</summary>
               public int InitDate { get; set; }
               ///<summary>开仓时间</summary>
               public int OpenDate { get; set; }
               ///<summary>流水号</summary>
               public int SerialNo { get; set; }
               ///<summary>期货交易所类型</summary>
               public string FutuExchType { get; set; }
               ///<summary>期货账户</summary>
               public string FuturesAccount { get; set; }
               ///<summary>期货代码</summary>
               public string FutuCode { get; set; }
               ///<summary>委买委卖标识</summary>
               public char EntrustBs { get; set; }
               ///<summary>期货交易类型</summary>
               public char HedgeType { get; set; }
               ///<summary>币种类型</summary>
               public string MoneyType { get; set; }
               ///<summary>初始数量</summary>
               public int BeginAmount { get; set; }
               ///<summary>开仓均价</summary>
               public double FutuOpenPrice { get; set; }
               ///<summary>平仓均价</summary>
               public double SquarePrice { get; set; }
               ///<summary>初始持仓保证金</summary>
               public double BeginHoldMargin { get; set; }
               ///<summary>初始交易所持仓保证金</summary>
               public double BeginExchHoldMargin { get; set; }
               ///<summary>持仓浮动盈亏</summary>
               public double HoldIncomeFloat { get; set; }
               ///<summary>已实现持仓盈亏</summary>
               public double RealHoldIncome { get; set; }
               ///<summary>套利持仓号</summary>
               public string ArbitholdId { get; set; }
               ///<summary>套保标识</summary>
               public char WeaveType { get; set; }
               ///<summary>期货流水号</summary>
               public int FutulegNo { get; set; }
               ///<summary>业务编号</summary>
               public string BusinessId { get; set; }
               ///<summary>每手合约面额</summary>
               public double AmountPerHand { get; set; }
               ///<summary>交割标志</summary>
               public char DeliverFlag { get; set; }
               ///<summary>交割日期</summary>
               public int DeliverDate { get; set; }
               ///<summary>每手合约的客户保证金</summary>
               public double MarginPerHand { get; set; }
               ///<summary>每手合约交易所结算保证金</summary>
               public double ExchMarginPerHand { get; set; }
               ///<summary>持仓情况</summary>
               public string PositionStr { get; set; }
        }
}
