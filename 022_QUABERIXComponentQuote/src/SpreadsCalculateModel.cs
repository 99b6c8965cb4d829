/*
 * Describes a spread between a long and a short security, each configured by its own
 * StockCalculateConfig, plus the formula type, exchange-rate flag, time axis mode and price
 * precision. Every property is read and written through the ViewModelBase GetValue and SetValue
 * calls, keyed by the property expression. Equality depends only on the two legs and the formula
 * type.
 */
using HSUCF.WPF.Core;
using System;

namespace QUABERIX.Component.Quote
{
    [Serializable]
    public class SpreadsCalculateModel : ViewModelBase
    {
        /// <summary>
        /// Both legs start with fresh configs (ratio 1, offset 0, last price), so they are not null
        /// unless replaced; CalculateMode and PricePrecision keep their type defaults.
        /// </summary>
        public SpreadsCalculateModel()
        {
            LongStock = new StockCalculateConfig();
            ShortStock = new StockCalculateConfig();
            IsCalculateExchangeRate = true;
            TimeShowType = DateTimeShowType.InterSection;
        }

        /// <summary>
        /// 买入的证券
        /// </summary>
        public StockCalculateConfig LongStock
        {
            get { return GetValue(() => LongStock); }
            set { SetValue(() => LongStock, value); }
        }

        /// <summary>
        /// 卖出的证券
        /// </summary>
        public StockCalculateConfig ShortStock
        {
            get { return GetValue(() => ShortStock); }
            set { SetValue(() => ShortStock, value); }
        }

        /// <summary>
        /// 价差计算公式类型
        /// </summary>
        public CalculateMode CalculateMode
        {
            get { return GetValue(() => CalculateMode); }
            set { SetValue(() => CalculateMode, value); }
        }

        /// <summary>
        /// 是否汇率计算
        /// </summary>
        public bool IsCalculateExchangeRate
        {
            get { return GetValue(() => IsCalculateExchangeRate); }
            set { SetValue(() => IsCalculateExchangeRate, value); }
        }

        /// <summary>
        /// 时间轴
        /// </summary>
        public DateTimeShowType TimeShowType
        {
            get { return GetValue(() => TimeShowType); }
            set { SetValue(() => TimeShowType, value); }
        }

        /// <summary>
        /// 报价精度
        /// </summary>
        public int PricePrecision
        {
            get { return GetValue(() => PricePrecision); }
            set { SetValue(() => PricePrecision, value); }
        }

        public override bool Equals(object obj)
        {
            if (obj !=null && obj is SpreadsCalculateModel)
            {
                var sel = obj as SpreadsCalculateModel;
                // Legs compare through StockCalculateConfig.Equals, so a model whose leg has no
                // StockCodeKey is unequal; the exchange-rate flag, time axis and precision are
                // ignored.
                return (this.LongStock.Equals(sel.LongStock)
                      &&this.ShortStock.Equals(sel.ShortStock)
                      &&this.CalculateMode == sel.CalculateMode);
            }
            return false;
        }
    }
}
