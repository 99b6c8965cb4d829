using System;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// 期权盘口
    /// </summary>
    public class CommonMarketInfo
    {
        public string OptionCode { get; set; }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 'C' 认购, 'P' 认沽
        /// </summary>
        public char OptionType { get; set; }

        public double ExercisePrice { get; set; }

        public double AmountPerHand { get; set; }

        public double LastPrice { get; set; }

        /// <summary>
        /// 昨结算价
        /// </summary>
        public double PreSquarePrice { get; set; }

        public double RiseAndFallValue { get; set; }

        /// <summary>
        /// 涨跌幅 %
        /// </summary>
        public double RiseAndFallRange { get; set; }

        public double BuyPrice1 { get; set; }
        public double BuyPrice2 { get; set; }
        public double BuyPrice3 { get; set; }
        public double BuyPrice4 { get; set; }
        public double BuyPrice5 { get; set; }
        public double BuyAmount1 { get; set; }
        public double BuyAmount2 { get; set; }
        public double BuyAmount3 { get; set; }
        public double BuyAmount4 { get; set; }
        public double BuyAmount5 { get; set; }
        public double SalePrice1 { get; set; }
        public double SalePrice2 { get; set; }
        public double SalePrice3 { get; set; }
        public double SalePrice4 { get; set; }
        public double SalePrice5 { get; set; }
        public double SaleAmount1 { get; set; }
        public double SaleAmount2 { get; set; }
        public double SaleAmount3 { get; set; }
        public double SaleAmount4 { get; set; }
        public double SaleAmount5 { get; set; }

        public string delta { get; set; }
        public string gamma { get; set; }
        public string theta { get; set; }
        public string vega { get; set; }
        public string rho { get; set; }

        /// <summary>
        /// 隐含波动率
        /// </summary>
        public string yinBo { get; set; }
    }

    /// <summary>
    /// 标的盘口; every field is text.
    /// </summary>
    public class CommonSecMarketInfo
    {
        public string stock_code;
        public string stock_name;
        public string exchange_type;
        public string last_price;
        public string close_price;
        public string high_price;
        public string low_price;
        public string opt_up_price;
        public string opt_down_price;
        public string riseAndFallValue;
        public string riseAndFallRange;
        public string business_amount;
        public string business_balance;
        public string buy_price1;
        public string buy_price2;
        public string buy_price3;
        public string buy_price4;
        public string buy_price5;
        public string buy_amount1;
        public string buy_amount2;
        public string buy_amount3;
        public string buy_amount4;
        public string buy_amount5;
        public string sale_price1;
        public string sale_price2;
        public string sale_price3;
        public string sale_price4;
        public string sale_price5;
        public string sale_amount1;
        public string sale_amount2;
        public string sale_amount3;
        public string sale_amount4;
        public string sale_amount5;
    }

    /// <summary>
    /// 期权合约; every field is text.
    /// </summary>
    public class CommonOptionInfo
    {
        public string option_code;
        public string option_name;
        public string exchange_type;
        /// <summary>
        /// 标的
        /// </summary>
        public string stock_code;
        public string stock_name;
        /// <summary>
        /// "C" 认购, "P" 认沽
        /// </summary>
        public string option_type;
        /// <summary>
        /// 到期日 yyyyMMdd
        /// </summary>
        public string end_date;
        public string exercise_price;
        public string amount_per_hand;
        public string opt_up_price;
        public string opt_down_price;
        public string opt_price_step;
    }

    public class StockClosePriceInfo
    {
        public int Date { get; set; }

        public int Time { get; set; }

        public DateTime DateTime { get; set; }

        public decimal close_price { get; set; }

        /// <summary>
        /// Position in the series.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 收益率
        /// </summary>
        public double FrequencyValue { get; set; }
    }
}
