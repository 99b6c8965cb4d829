using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteSimpleBoardVM
    {
        /// <summary>
        /// 最新价文字
        /// </summary>
        public string LastPrice
        {
            get { return GetValue(() => LastPrice); }
            set { SetValue(() => LastPrice, value); }
        }

        /// <summary>
        /// 涨跌幅文字
        /// </summary>
        public string ChangePct
        {
            get { return GetValue(() => ChangePct); }
            set { SetValue(() => ChangePct, value); }
        }

        /// <summary>
        /// 涨跌（1 涨，-1 跌，0 平）
        /// </summary>
        public int RiseState
        {
            get { return GetValue(() => RiseState); }
            set { SetValue(() => RiseState, value); }
        }

        /// <summary>
        /// 磁贴宽度
        /// </summary>
        public double ItemWidth
        {
            get { return GetValue(() => ItemWidth); }
            set { SetValue(() => ItemWidth, value); }
        }

        /// <summary>
        /// 用快照刷新价格；无快照或无成交时显示无值文字
        /// </summary>
        public void Update(QuoteSnapshot snapshot)
        {
            if (snapshot == null || snapshot.LastPrice == 0m)
            {
                LastPrice = QuoteBoardDetailVM.NullDisplayString;
                ChangePct = QuoteBoardDetailVM.NullDisplayString;
                RiseState = 0;
                if (snapshot != null && string.IsNullOrEmpty(StockName)) StockName = snapshot.Name;
                return;
            }
            if (string.IsNullOrEmpty(StockName)) StockName = snapshot.Name;
            int precision = snapshot.MarketInfo?.PricePrecision ?? 2;
            LastPrice = QuoteUtil.PriceToStr(snapshot.LastPrice, precision);
            ChangePct = QuoteUtil.PriceToStrWithPrefix(snapshot.ChangePct, 2) + "%";
            RiseState = snapshot.Change > 0 ? 1 : snapshot.Change < 0 ? -1 : 0;
        }
    }
}
