/*
 * Builds a bindable row for one quote from an RspQryQuoteField response, merging each bid-side and
 * ask-side pair into a single "bid /ask" string. The constructor copies identity, time and text
 * fields once and formats the paired fields. UpdateBySrc later re-formats only the paired fields
 * from a newer response. Every public setter raises PropertyChanged through Notify, but only when
 * the stored value actually differs. That lets a bound view repaint just the cells that changed.
 */
using Prironor.DataModel.Rsponse;
using System.ComponentModel;
using Prironor.Common.Converters;

namespace Prironor.Plugin.Trade.Model
{
    public class QryQuoteModel : INotifyPropertyChanged
    {
        #region Private Fields

        /// <summary>
        /// Backing store for the public properties. Paired bid/ask values are held as already
        /// formatted text, while dates and times keep the raw int values copied from the response.
        /// </summary>
        private string accountID;
        private string cancelVolume;
        private string errorMsg;
        private string exchangeID;
        private string hedgeType;
        private string instrumentID;
        /// <summary>
        /// InsertDate, InsertTime, ReportTime and TradingDay are stored exactly as the response
        /// supplies them, with no conversion or formatting in this class.
        /// </summary>
        private int insertDate;
        private int insertTime;
        private string offertFlag;
        private string orderID;
        private string orderPrice;
        private string orderStatus;
        private string orderVolume;
        private string quoteBrokerID;
        private string quoteRef;
        private string quoteSysID;
        private int reportTime;
        /// <summary>
        /// Filled only by the constructor and written straight to the field, so it has no property
        /// and no change event.
        /// </summary>
        private int sessionID;
        private string tradePrice;
        private int tradingDay;
        private string tradeVolume;
        private string underlyingInstrID;

        #endregion Private Fields

        #region Private Methods

        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is attached, and
        /// does nothing when there are none. Callers pass the property name as a literal, so
        /// renaming a property also means changing that string.
        /// </summary>
        private void Notify(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Private Methods

        #region Public Events

        /// <summary>
        /// Raised by every property setter after its backing field has been overwritten with a
        /// different value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Public Properties

        public string AccountID
        {
            get { return accountID; }
            set
            {
                // For strings, != compares the text rather than the reference. Assigning an equal
                // string therefore raises no event, and neither does assigning null over null.
                if (accountID != value)
                {
                    accountID = value;
                    Notify("AccountID");
                }
            }
        }

        public string CancelVolume
        {
            get { return cancelVolume; }
            set
            {
                if (cancelVolume != value)
                {
                    cancelVolume = value;
                    Notify("CancelVolume");
                }
            }
        }

        public string ErrorMsg
        {
            get { return errorMsg; }
            set
            {
                if (errorMsg != value)
                {
                    errorMsg = value;
                    Notify("ErrorMsg");
                }
            }
        }

        public string ExchangeID
        {
            get { return exchangeID; }
            set
            {
                if (exchangeID != value)
                {
                    exchangeID = value;
                    Notify("ExchangeID");
                }
            }
        }

        public string HedgeType
        {
            get { return hedgeType; }
            set
            {
                if (hedgeType != value)
                {
                    hedgeType = value;
                    Notify("HedgeType");
                }
            }
        }

        public string InstrumentID
        {
            get { return instrumentID; }
            set
            {
                if (instrumentID != value)
                {
                    instrumentID = value;
                    Notify("InstrumentID");
                }
            }
        }

        /// <summary>
        /// The int properties use the same guard, so, for example, setting InsertDate to the value
        /// it already holds is silent.
        /// </summary>
        public int InsertDate
        {
            get { return insertDate; }
            set
            {
                if (insertDate != value)
                {
                    insertDate = value;
                    Notify("InsertDate");
                }
            }
        }

        public int InsertTime
        {
            get { return insertTime; }
            set
            {
                if (insertTime != value)
                {
                    insertTime = value;
                    Notify("InsertTime");
                }
            }
        }

        public string OffertFlag
        {
            get { return offertFlag; }
            set
            {
                if (offertFlag != value)
                {
                    offertFlag = value;
                    Notify("OffertFlag");
                }
            }
        }

        public string OrderID
        {
            get { return orderID; }
            set
            {
                if (orderID != value)
                {
                    orderID = value;
                    Notify("OrderID");
                }
            }
        }

        public string OrderPrice
        {
            get { return orderPrice; }
            set
            {
                if (orderPrice != value)
                {
                    orderPrice = value;
                    Notify("OrderPrice");
                }
            }
        }

        public string OrderStatus
        {
            get { return orderStatus; }
            set
            {
                if (orderStatus != value)
                {
                    orderStatus = value;
                    Notify("OrderStatus");
                }
            }
        }

        public string OrderVolume
        {
            get { return orderVolume; }
            set
            {
                if (orderVolume != value)
                {
                    orderVolume = value;
                    Notify("OrderVolume");
                }
            }
        }

        public string QuoteBrokerID
        {
            get { return quoteBrokerID; }
            set
            {
                if (quoteBrokerID != value)
                {
                    quoteBrokerID = value;
                    Notify("QuoteBrokerID");
                }
            }
        }

        public string QuoteRef
        {
            get { return quoteRef; }
            set
            {
                if (quoteRef != value)
                {
                    quoteRef = value;
                    Notify("QuoteRef");
                }
            }
        }

        public string QuoteSysID
        {
            get { return quoteSysID; }
            set
            {
                if (quoteSysID != value)
                {
                    quoteSysID = value;
                    Notify("QuoteSysID");
                }
            }
        }

        public int ReportTime
        {
            get { return reportTime; }
            set
            {
                if (reportTime != value)
                {
                    reportTime = value;
                    Notify("ReportTime");
                }
            }
        }

        public string TradePrice
        {
            get { return tradePrice; }
            set
            {
                if (tradePrice != value)
                {
                    tradePrice = value;
                    Notify("TradePrice");
                }
            }
        }

        public int TradingDay
        {
            get { return tradingDay; }
            set
            {
                if (tradingDay != value)
                {
                    tradingDay = value;
                    Notify("TradingDay");
                }
            }
        }

        public string TradeVolume
        {
            get { return tradeVolume; }
            set
            {
                if (tradeVolume != value)
                {
                    tradeVolume = value;
                    Notify("TradeVolume");
                }
            }
        }

        public string UnderlyingInstrID
        {
            get { return underlyingInstrID; }
            set
            {
                if (underlyingInstrID != value)
                {
                    underlyingInstrID = value;
                    Notify("UnderlyingInstrID");
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Requires a non-null response; the first member access on a null rsp throws
        /// NullReferenceException. The assignments go through the setters, but no handler can be
        /// attached while the constructor runs, so no events fire here.
        /// </summary>
        public QryQuoteModel(RspQryQuoteField rsp)
        {
            AccountID = rsp.AccountID;
            ExchangeID = rsp.ExchangeID;
            InstrumentID = rsp.InstrumentID;
            QuoteSysID = rsp.QuoteSysID;
            QuoteBrokerID = rsp.QuoteBrokerID;
            // Joins the bid and ask values as "{0} /{1}": a space, a slash and no space after it.
            // For example, bid 3500 and ask 3502 give "3500 /3502". A null argument renders as
            // empty text, so a missing bid value yields " /3502".
            OrderID = string.Format("{0} /{1}",
                rsp.BidBrokerOrderID, rsp.AskBrokerOrderID);

            // The offset flags are not shown raw. Each side passes through EntrustConverter.GetKp
            // first, and only the converted results are joined.
            OffertFlag = string.Format("{0} /{1}",
                EntrustConverter.GetKp(rsp.BidOffsetFlag), EntrustConverter.GetKp(rsp.AskOffsetFlag));

            OrderPrice = string.Format("{0} /{1}",
                rsp.BidOrderPrice, rsp.AskOrderPrice);

            OrderVolume = string.Format("{0} /{1}",
                rsp.BidOrderVolume, rsp.AskOrderVolume);

            TradePrice = string.Format("{0} /{1}",
                rsp.BidTradePrice, rsp.AskTradePrice);

            TradeVolume = string.Format("{0} /{1}",
                rsp.BidTradeVolume, rsp.AskTradeVolume);

            CancelVolume = string.Format("{0} /{1}",
                rsp.BidCancelVolume, rsp.AskCancelVolume);

            // Each side's status is converted by EntrustConverter.GetStatus before joining, so the
            // column shows the converter's text for both sides.
            OrderStatus = string.Format("{0} /{1}",
                EntrustConverter.GetStatus(rsp.BidOrderStatus), EntrustConverter.GetStatus(rsp.AskOrderStatus));

            // ErrorMsg, TradingDay and the time fields are set only here. UpdateBySrc never
            // touches them, so they keep the values from the first response.
            ErrorMsg = rsp.ErrorMsg;
            TradingDay = rsp.TradingDay;
            InsertDate = rsp.InsertDate;
            InsertTime = rsp.InsertTime;
            ReportTime = rsp.ReportTime;
            // Assigned to the field directly, not through a property, so it bypasses Notify.
            sessionID = rsp.SessionID;
            UnderlyingInstrID = rsp.UnderlyingInstrID;
        }

        /// <summary>
        /// Refreshes an existing row from a later response using the same formatting as the
        /// constructor, but only for the seven paired fields. Identity, error, date and time
        /// properties are left as they were. Nothing checks that rsp refers to the same quote as
        /// this row. A null rsp throws before any property changes.
        /// </summary>
        public void UpdateBySrc(RspQryQuoteField rsp)
        {
            // Because each setter compares before storing, only the columns whose text really
            // changed raise events. For example, if TradeVolume moves from "0 /0" to "1 /0", then
            // TradeVolume notifies while an unchanged OrderPrice stays silent.
            OffertFlag = string.Format("{0} /{1}",
                EntrustConverter.GetKp(rsp.BidOffsetFlag), EntrustConverter.GetKp(rsp.AskOffsetFlag));

            OrderPrice = string.Format("{0} /{1}",
                rsp.BidOrderPrice, rsp.AskOrderPrice);

            OrderVolume = string.Format("{0} /{1}",
                rsp.BidOrderVolume, rsp.AskOrderVolume);

            TradePrice = string.Format("{0} /{1}",
                rsp.BidTradePrice, rsp.AskTradePrice);

            TradeVolume = string.Format("{0} /{1}",
                rsp.BidTradeVolume, rsp.AskTradeVolume);

            CancelVolume = string.Format("{0} /{1}",
                rsp.BidCancelVolume, rsp.AskCancelVolume);

            // Status is updated last. Handlers observing OrderStatus therefore see every other
            // paired column already holding the new response's values.
            OrderStatus = string.Format("{0} /{1}",
                EntrustConverter.GetStatus(rsp.BidOrderStatus), EntrustConverter.GetStatus(rsp.AskOrderStatus));
        }

        #endregion Public Methods
    }
}
