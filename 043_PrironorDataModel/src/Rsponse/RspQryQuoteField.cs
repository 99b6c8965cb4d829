/*
 * Holds one two-sided quote, with a bid leg and an ask leg, as a mutable record. The record is
 * filled either by setters or by copying a PushQuoteField, and later snapshots of the same quote
 * are merged into it through Update. Update asks DiffChanged whether anything moved forward, and
 * DiffChanged consults IsNewStatus for each leg's status before comparing the prices and volumes.
 * IsFinalState tells the caller when both legs have reached a status from which IsNewStatus
 * accepts no further change. Identifiers, times, account and error fields are never touched by
 * Update.
 */
using Prironor.DataModel.Rsponse;
using System;
using System.Linq;

namespace Prironor.DataModel.Rsponse
{
    #region   股票

    /// <summary>
    /// A plain data holder whose properties do no validation, so any char can be stored in the
    /// status fields, even one that IsNewStatus does not list.
    /// </summary>
    public class RspQryQuoteField
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 客户端提供的报价号
        /// </summary>
        public string QuoteBrokerID { get; set; }

        /// <summary>
        /// 买报单状态
        /// </summary>
        public char BidOrderStatus { get; set; }

        /// <summary>
        /// 买报单开平仓
        /// </summary>
        public char BidOffsetFlag { get; set; }

        /// <summary>
        /// 买报单投机套保
        /// </summary>
        public char BidHedgeType { get; set; }

        /// <summary>
        /// 买报单价格
        /// </summary>
        public double BidOrderPrice { get; set; }

        /// <summary>
        /// 买报单数量
        /// </summary>
        public double BidOrderVolume { get; set; }

        /// <summary>
        /// 买报单成交价格
        /// </summary>
        public double BidTradePrice { get; set; }

        /// <summary>
        /// 买报单成交数量
        /// </summary>
        public double BidTradeVolume { get; set; }
        
        /// <summary>
        /// 买报单撤消数量
        /// </summary>
        public double BidCancelVolume { get; set; }

        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string BidBrokerOrderID { get; set; }
        /// <summary>
        /// 买报单编号
        /// </summary>
        public string BidOrderSysID { get; set; }

        /// <summary>
        /// 报单编号
        /// </summary>
        public string BidOrderRef { get; set; }

        /// <summary>
        /// 卖报单状态
        /// </summary>
        public char AskOrderStatus { get; set; }

        /// <summary>
        /// 卖报单开平仓
        /// </summary>
        public char AskOffsetFlag { get; set; }


        /// <summary>
        /// 卖报单投机套保
        /// </summary>
        public char AskHedgeType { get; set; }

        /// <summary>
        /// 卖报单价格
        /// </summary>
        public double AskOrderPrice { get; set; }

        /// <summary>
        /// 卖报单数量
        /// </summary>
        public double AskOrderVolume { get; set; }
        /// <summary>
        /// 卖报单成交价格
        /// </summary>
        public double AskTradePrice { get; set; }

        /// <summary>
        /// 卖报单成交数量
        /// </summary>
        public double AskTradeVolume { get; set; }
        /// <summary>
        /// 卖报单撤消数量
        /// </summary>
        public double AskCancelVolume { get; set; }

        /// <summary>
        /// 卖报单编号
        /// </summary>
        public string AskOrderSysID { get; set; }

        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string AskBrokerOrderID { get; set; }

        /// <summary>
        /// 报单编号
        /// </summary>
        public string QuoteRef { get; set; }

        /// <summary>
        /// 询价编号
        /// </summary>
        public string ForQuoteSysID { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteSysID { get; set; }
        /// <summary>
        /// 卖单ID
        /// </summary>
        public string AskOrderRef { get; set; }

        /// <summary>
        /// 交易编码
        /// </summary>
        public int SessionID { get; set; }

        /// <summary>
        /// 交易日期
        /// </summary>
        public int TradingDay { get; set; }


        /// <summary>
        /// 插入日期
        /// </summary>
        public int InsertDate { get; set; }

        /// <summary>
        /// 插入时间
        /// </summary>

        public int InsertTime { get; set; }

        /// <summary>
        /// 挂牌时间
        /// </summary>
        public int ReportTime { get; set; }

        /// <summary>
        /// 最优限价
        /// </summary>
        public char TopOrderType { get; set; }

        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 标的物代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }

      
        /// <summary>
        /// Leaves strings null, numbers zero and chars '\0'. A '\0' status falls to the default
        /// branch of IsNewStatus, so for such a record Update reacts only to price and volume
        /// differences.
        /// </summary>
        public RspQryQuoteField()
        {
        }

        /// <summary>
        /// Copies every field of pQuote one by one except RequestID, ErrorNo and ErrorInfo, which
        /// keep their defaults. A null pQuote throws on the first access.
        /// </summary>
        public RspQryQuoteField(PushQuoteField pQuote)
        {
            AccountID = pQuote.AccountID;
            AskOrderStatus = pQuote.AskOrderStatus;
            AskBrokerOrderID = pQuote.AskBrokerOrderID;
            AskHedgeType = pQuote.AskHedgeType;
            AskOffsetFlag = pQuote.AskOffsetFlag;
            AskOrderPrice = pQuote.AskOrderPrice;
            AskOrderVolume = pQuote.AskOrderVolume;
            AskOrderRef = pQuote.AskOrderRef;
            AskOrderSysID = pQuote.AskOrderSysID;
            AskTradePrice = pQuote.AskTradePrice;
            AskTradeVolume = pQuote.AskTradeVolume;
            AskCancelVolume = pQuote.AskCancelVolume;
            BidOrderStatus = pQuote.BidOrderStatus;
            BidBrokerOrderID = pQuote.BidBrokerOrderID;
            BidHedgeType = pQuote.BidHedgeType;
            BidOffsetFlag = pQuote.BidOffsetFlag;
            BidOrderPrice = pQuote.BidOrderPrice;
            BidOrderVolume = pQuote.BidOrderVolume;
            BidOrderRef = pQuote.BidOrderRef;
            BidOrderSysID = pQuote.BidOrderSysID;
            BidTradePrice = pQuote.BidTradePrice;
            BidTradeVolume = pQuote.BidTradeVolume;
            BidCancelVolume = pQuote.BidCancelVolume;
            ErrorMsg = pQuote.ErrorMsg;
            ExchangeID = pQuote.ExchangeID;
            ForQuoteSysID = pQuote.ForQuoteSysID;
            InsertDate = pQuote.InsertDate;
            InsertTime = pQuote.InsertTime;
            InstrumentID = pQuote.InstrumentID;
            QuoteBrokerID = pQuote.QuoteBrokerID;
            QuoteRef = pQuote.QuoteRef;
            QuoteSysID = pQuote.QuoteSysID;
            ReportTime = pQuote.ReportTime;
            SessionID = pQuote.SessionID;
            TopOrderType = pQuote.TopOrderType;
            TradingDay = pQuote.TradingDay;
            UnderlyingInstrID = pQuote.UnderlyingInstrID;
        } 
        /// <summary>
        /// 判断是否是新的状态
        /// </summary>
        /// <param name="CurrentStatus"></param>
        /// <param name="UpdateStatus"></param>
        /// <returns></returns>
        public static bool IsNewStatus(char CurrentStatus, char UpdateStatus)
        {
            // Transition table keyed by the current status: an update counts as new only if it
            // appears in that status's list. The same status repeated is never listed, so it
            // always returns false. For example, from '3' an update to '2' gives true, while an
            // update to '1' gives false.
            switch (CurrentStatus)
            {
                //全部成交
                case '0':
                    // Even a fully filled order accepts these statuses as new, so a '0' leg can
                    // still be moved to '1' by a later snapshot.
                    return new char[] { '1', '2', '5', '6', '7', '8', '9', 'C', 'D', 'S', 'T', 'V' }.Contains(UpdateStatus);
                //部分成交还在队列中
                case '1':
                    return new char[] { '2', '5', '6', '7', '8', '9', 'C', 'D', 'S', 'T', 'V' }.Contains(UpdateStatus);
                //部分成交不在队列中
                case '2':
                    return new char[] { '3', '5', '6', '7', '8', '9', 'D', 'S', 'T' }.Contains(UpdateStatus);
                //未成交
                case '3':
                    return new char[] { '2', '5', '6', '8', '9', 'D', 'S', 'T' }.Contains(UpdateStatus);
                //未成交还在队列中
                case '4':
                    return new char[] { '5', '6', '7', '8', '9', 'D', 'T' }.Contains(UpdateStatus);
                //已报入未应答
                case '7':
                    // From '7', '4' is accepted but '1' and '2' are not, so a partial-fill status
                    // arriving straight after '7' is not treated as a status change by itself.
                    return new char[] { '4', '5', '6', '8', '9', 'D', 'T' }.Contains(UpdateStatus);
                //未知
                case 'C':
                    return new char[] { '2', '5', '6', '7', '8', '9', 'D' }.Contains(UpdateStatus);
                //尚未触发
                case 'D':
                    return new char[] { '3', '4', '5', '6', '7', '8', '9', 'T' }.Contains(UpdateStatus);
                //交易所未接受
                case 'S':
                    return new char[] { '2', '5', '6', '7', '8', '9', 'C','D', 'T' }.Contains(UpdateStatus);
                //未触发
                case 'T':
                    return new char[] { '4', '5', '6', '7', '8', '9',  'D' }.Contains(UpdateStatus);
                //已被触发
                case 'W':
                    // 'W' is the only current status whose list contains '0', so a move to '0' is
                    // accepted as new only from 'W'.
                    return new char[] { '0', '1', '2', '5', '6', '7', '8', '9', 'C', 'D', 'S', 'T', 'V' }.Contains(UpdateStatus);
                //撤单
                case '5':
                //已报入上一成交状态的操作
                case '6':
                //本地撤销
                case '8':
                //交易所已撤销（强平,FAK）
                case '9':
                //未知
                case 'V':
                    // These statuses accept no update as new. They are the same five chars that
                    // IsFinalState treats as final.
                    return false;
                default:
                    // Any status not listed, including '\0' from the parameterless constructor,
                    // also rejects every update.
                    return false;
            }
        }

        /// <summary>
        /// 判断是否最终状态 可以删除
        /// </summary>
        /// <returns></returns>
        public bool IsFinalState()
        {
            // Both legs must be in the final set. With a cancelled bid '5' and an ask still at
            // '3', the result is false and the record is kept.
            return new char[] { '5', '6', '8', '9', 'V' }.Contains(BidOrderStatus) && new char[] { '5', '6', '8', '9', 'V' }.Contains(AskOrderStatus);
        }

        /// <summary>
        /// Status is checked first, leg by leg. Then volumes are compared with &lt; so that only
        /// growth counts, while prices are compared with != so that any move counts. For example,
        /// with AskTradeVolume 10 against an incoming 5 and everything else equal, the result is
        /// false and the smaller volume is ignored.
        /// </summary>
        bool DiffChanged(RspQryQuoteField e)
        {
            if (IsNewStatus(AskOrderStatus, e.AskOrderStatus) || IsNewStatus(BidOrderStatus, e.BidOrderStatus))
                return true;
            return AskTradeVolume < e.AskTradeVolume || AskOrderPrice != e.AskOrderPrice ||
                  AskOrderVolume < e.AskOrderVolume || AskTradePrice != e.AskTradePrice ||
                  AskCancelVolume < e.AskCancelVolume ||
                  BidTradeVolume < e.BidTradeVolume ||
                  BidOrderPrice != e.BidOrderPrice || BidOrderVolume < e.BidOrderVolume ||
                  BidTradePrice != e.BidTradePrice || BidCancelVolume < e.BidCancelVolume;   
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="newData"></param>
        public bool Update(RspQryQuoteField newData)
        {
            // DiffChanged decides for the whole record. Once it returns true, all twelve leg
            // fields below are copied without checking each one.
            if (DiffChanged(newData))
            {
                // The status is copied even when only a numeric field triggered the update. A
                // status that IsNewStatus rejected, such as '1' arriving after '0', therefore
                // still overwrites the stored one in that case.
                AskOrderStatus = newData.AskOrderStatus;
                // Volumes are copied as they are, so when a price change triggers the update, a
                // smaller incoming volume replaces a larger stored one.
                AskTradeVolume = newData.AskTradeVolume;
                AskOrderPrice = newData.AskOrderPrice;
                AskOrderVolume = newData.AskOrderVolume;
                AskTradePrice = newData.AskTradePrice;
                AskCancelVolume = newData.AskCancelVolume;
                BidOrderStatus = newData.BidOrderStatus;
                BidTradeVolume = newData.BidTradeVolume;
                BidOrderPrice =newData.BidOrderPrice;
                BidOrderVolume = newData.BidOrderVolume;
                BidTradePrice = newData.BidTradePrice;
                BidCancelVolume = newData.BidCancelVolume;

                // Returning true lets the caller know the stored record changed and may need to be
                // passed on.
                return true;
            }
            // Nothing is written when no difference counts, so repeated or older snapshots leave
            // the record as it was.
            return false;
        }
    }
    #endregion
}
