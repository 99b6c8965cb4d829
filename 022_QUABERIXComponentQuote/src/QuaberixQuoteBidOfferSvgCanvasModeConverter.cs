/*
 * Maps a deal direction to a text key for the bid/offer side mark. DealDirection.Buy gives "买" and
 * DealDirection.Sell gives "卖". Any other direction, and any value that cannot be unboxed, gives
 * null. ProvideValue returns the converter itself, so it can be written inline in XAML.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QUABERIX 行情 （买一卖一十档,买二卖二十档,买三卖三十档,买四卖四十档,买五卖五十档）
    /// 买卖方向图片转换器
    /// </summary>
    public class QuaberixQuoteBidOfferSvgCanvasModeConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// 最终显示值
        /// </summary>
        /// <param name="value">表示是否是否是买入方向的数据</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // resKey stays null unless one of the two directions matches, and null is the result
            // for every other case.
            string resKey = null;
            try
            {
                // A null value, or one boxed as a type other than DealDirection or its underlying
                // type, throws here. The empty catch swallows it, and the method still returns
                // resKey.
                DealDirection quaberixQuoteBidOfferColorType = (DealDirection)value;
                if (quaberixQuoteBidOfferColorType == DealDirection.Buy)
                {
                    resKey = "买";
                }
                else if (quaberixQuoteBidOfferColorType == DealDirection.Sell)
                {
                    resKey = "卖";
                }

            }
            catch (Exception)
            {
            }
            return resKey;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No reverse mapping exists, so a two-way binding gets null back.
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
