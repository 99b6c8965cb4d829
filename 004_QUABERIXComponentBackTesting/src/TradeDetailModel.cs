/*
 * Holds one backtest trade as display text and numbers, with change notification through the
 * inherited SetProperty. GetTradeDetailModel turns an engine TransactionInfo into this model. It
 * formats the timestamp, then asks HoldingDetailModel for a readable side. That side is then
 * passed to GetReadableTradeDirection, so the side must be computed first. Amount, price and fee
 * are converted to decimal.
 */
using System;
using QUABERIX.Common;


namespace QUABERIX.Component.BackTesting
{
    public class TradeDetailModel : ModelBase
    {
        #region 交易日期 Date
        private string _date;
        public string Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value); }
        }
        #endregion

        #region 交易时间 Time
        private string _time;
        public string Time
        {
            get { return _time; }
            set { SetProperty(ref _time, value); }
        }
        #endregion

        #region 合约代码 StockCode
        private string _stockCode;
        public string StockCode
        {
            get { return _stockCode; }
            set { SetProperty(ref _stockCode, value); }
        }
        #endregion

        #region 交易方向 Direction
        private string _direction;
        public string Direction
        {
            get { return _direction; }
            set { SetProperty(ref _direction, value); }
        }
        #endregion

        #region 交易开平 Side
        private string _side;
        public string Side
        {
            get { return _side; }
            set { SetProperty(ref _side, value); }
        }
        #endregion

        #region 交易数量 Amount
        private decimal _amount;
        public decimal Amount
        {
            get { return _amount; }
            set { SetProperty(ref _amount, value); }
        }
        #endregion

        #region 交易价格 Price
        private decimal _price;
        public decimal Price
        {
            get { return _price; }
            set { SetProperty(ref _price, value); }
        }
        #endregion

        #region 交易费用 Fee
        private decimal _fee;
        public decimal Fee
        {
            get { return _fee; }
            set { SetProperty(ref _fee, value); }
        }
        #endregion

        #region method
        /// <summary>
        /// A null transaction is not rejected: it returns a model whose strings are null and whose
        /// numbers are zero.
        /// </summary>
        public static TradeDetailModel GetTradeDetailModel(Engine.BackTesting.TransactionInfo transaction)
        {
            var model = new TradeDetailModel();
            if (transaction != null)
            {
                model.Date = transaction.CreateTime.ToString("yyyy-MM-dd");
                // A timestamp whose time of day is exactly 08:00:00 is shown as "0:00:00". Any
                // other time uses 24-hour HH:mm:ss, e.g. 14:05:09.
                model.Time = transaction.CreateTime.TimeOfDay == TimeSpan.FromHours(8) ? "0:00:00" : transaction.CreateTime.ToString("HH:mm:ss");
                model.StockCode = transaction.StockCode;

                model.Side = HoldingDetailModel.GetReadableTradeSide(transaction.Side, transaction.BusinessDirection);

                // Depends on model.Side set just above; swapping these two steps would pass null
                // as the side.
                model.Direction = TradeDetailModel.GetReadableTradeDirection(transaction.BusinessDirection, transaction.Side, model.Side);

                // Amount is converted with a cast, while price and commission go through
                // Convert.ToDecimal.
                model.Amount = (decimal)transaction.BusinessAmount;
                model.Price = Convert.ToDecimal(transaction.BusinessPrice);
                model.Fee = Convert.ToDecimal(transaction.Commission);
            }
            return model;
        }

        /// <summary>
        /// Starts from businessDirection, where "D" or "P" gives sell (卖) and anything else,
        /// including null, gives buy (买). A side of "6" or "7" then overrides this using only
        /// tradeSide. For example, businessDirection "B" with side "7" and tradeSide "2" yields
        /// buy.
        /// </summary>
        public static string GetReadableTradeDirection(string businessDirection, string tradeSide, string side)
        {
            string readableDirection = businessDirection == "D" || businessDirection == "P" ? "卖" : "买";
            switch (side)
            {
                case "6":
                    // Side "6": a tradeSide of "2" means sell, and any other value means buy.
                    readableDirection = tradeSide == "2" ? "卖" : "买";
                    break;
                case "7":
                    // Side "7" reverses the mapping: a tradeSide of "2" means buy, and any other
                    // value means sell.
                    readableDirection = tradeSide == "2" ? "买" : "卖";
                    break;
                default:
                    break;
            }
            return readableDirection;
        }
        #endregion
    }
}
