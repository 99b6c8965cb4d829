/*
 * Chooses a direction glyph for a bid/offer row by reading the DealModel of a
 * QuaberixQuoteBidOfferVM and returning Path markup as text. A Buy deal gets one path with one
 * fill resource key, and every other direction gets a second path with a different key. The
 * strings are handed back as they are and are not parsed into elements here. ProvideValue returns
 * this instance so the class can be written inline as a markup extension.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;
    using System.Windows.Media;
    using QUABERIX.Common.Models;

    /// <summary>
    /// 买卖报价-买卖方向
    /// </summary>
    public class QuaberixQuoteBidOfferSvgCanvasTemplateConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays empty when the value is not a QuaberixQuoteBidOfferVM, so the bound target
            // receives an empty string rather than null.
            string value2 = string.Empty;
            try
            {
                // The as-cast yields null for null or for any other type, which skips both
                // branches.
                QuaberixQuoteBidOfferVM quaberixQuoteBidOfferVM = value as QuaberixQuoteBidOfferVM;
                if (quaberixQuoteBidOfferVM != null)
                {
                    // Only DealDirection.Buy takes this branch; any other enum value falls to the
                    // else.
                    if (quaberixQuoteBidOfferVM.DealModel == DealDirection.Buy)
                    {
                        value2 = "<Path Panel.ZIndex=\"1\" Margin=\"-4 10 0 0\" Width=\"18\" Height=\"18\" Stretch=\"Uniform\" Data=\"F1 M 38.003,15.0026L 48.3839,3.83305L 51.3962,6.63995L 38.002,21.0226L 24.6026,6.63941L 27.6165,3.83331L 38.003,15.0026 Z \" Fill=\"{Dynamic resources:QuaberixQuoteTheme/CommonDataGridRowControlRedButtonBGBrush}\" StrokeThickness=\"0\" />";
                    }
                    else
                    {
                        value2 = "<Path Panel.ZIndex=\"1\" Margin=\"-4 10 0 0\" Width=\"18\" Height=\"18\" Stretch=\"Uniform\" Data=\"F1 M 37.9976,21.0002L 27.6167,32.1697L 24.6044,29.3628L 37.9986,14.9802L 51.398,29.3607L 48.3841,32.167L 37.9976,21.0002 Z \" Fill=\"{Dynamic resources:QuaberixQuoteTheme/CommonDataGridRowControlBlueButtonBGBrush}\" StrokeThickness=\"0\" />";
                    }
                }
            }
            catch (Exception)
            {
            }
            return value2;
        }

        /// <summary>
        /// 值反转换
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning null means no value is pushed back to the source.
            return null;
        }

        #endregion

        #region MarkupExtension 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion
    }
}
