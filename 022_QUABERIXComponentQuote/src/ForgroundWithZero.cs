using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Picks a foreground brush from the sign of a bound numeric value: positive maps to
    /// TextTradeGreenBrush, negative to TextTradeRedBrush and zero to TextTradeNormalBrush. The
    /// three brushes live on one static instance, which loads them from application resources when
    /// the type initializes and reloads them when a theme change message names a different theme.
    /// Convert reads them from that instance, whichever instance the binding uses. When a lookup
    /// found nothing, Convert falls back to the brushes carried by the QuoteBoardFieldParam
    /// parameter.
    /// </summary>
    public class ForgroundWithZero : IValueConverter, IHandle<ThemeChangedMessage>
    {
        SolidColorBrush PriceUpBrush;

        SolidColorBrush PriceDownBrush;

        SolidColorBrush PriceNormalBrush;

        /// <summary>
        /// The field initializer runs before the static constructor body, so instance already
        /// exists when the brushes are assigned and the subscription is made.
        /// </summary>
        static ForgroundWithZero instance = new ForgroundWithZero();
        static ForgroundWithZero()
        {
            // TryFindResource returns null for a missing key, and the as cast yields null for a
            // resource that is not a SolidColorBrush. Either case sends Convert to the parameter's
            // fallback brush.
            instance.PriceUpBrush = Application.Current.TryFindResource("TextTradeGreenBrush") as SolidColorBrush;
            instance.PriceDownBrush =Application.Current.TryFindResource("TextTradeRedBrush") as SolidColorBrush;
            instance.PriceNormalBrush =Application.Current.TryFindResource("TextTradeNormalBrush") as SolidColorBrush;
            UcfContext.EventAggregator.Subscribe(instance);
            instance.MsgHandle(null);
        }

        string CurrentTheme;
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // A null message changes nothing, so the brushes already loaded stay in place.
            if (value == null)
            {
                return;
            }
            if (value.ThemeName != instance.CurrentTheme)
            {
                instance.CurrentTheme = value.ThemeName;


                // Re-reading the same keys after the theme name changes replaces the cached
                // brushes with whatever the application resources now hold.
                instance.PriceUpBrush = Application.Current.TryFindResource("TextTradeGreenBrush") as SolidColorBrush;
                instance.PriceDownBrush = Application.Current.TryFindResource("TextTradeRedBrush") as SolidColorBrush;
                instance.PriceNormalBrush = Application.Current.TryFindResource("TextTradeNormalBrush") as SolidColorBrush;
            }

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            QuoteBoardFieldParam param = parameter as QuoteBoardFieldParam;
            if (param != null)
            {
                if (value != null)
                {
                    // With postfix "%", "-0.35%" parses to -0.35 and takes the down branch, while
                    // text that does not parse counts as 0 and takes the neutral branch.
                    decimal basePrice = GetDecimalFrom(value.ToString(), param);

                    if (basePrice > 0)
                    {
                        if (instance.PriceUpBrush != null)
                        {
                            return instance.PriceUpBrush;
                        }
                        else
                        {
                            return param.ValueUpForeground;

                        }
                    }
                    else if (basePrice < 0)
                    {
                        if (instance.PriceDownBrush != null)
                        {
                            return instance.PriceDownBrush;
                        }
                        else
                        {
                            return param.ValueDownForeground;

                        }
                    }
                    else
                    {
                        if (instance.PriceNormalBrush != null)
                        {
                            return instance.PriceNormalBrush;
                        }
                        else
                        {
                            return param.Foreground;
                        }
                    }
                }
                else
                {
                    // With a parameter but a null value, the parameter's own Foreground is used
                    // instead of the theme brush.
                    return param.Foreground;
                }
            }
            else
            {
                // param is null on this branch, so the theme's neutral brush is used.
                return instance.PriceNormalBrush;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private decimal GetDecimalFrom(string priceString, QuoteBoardFieldParam param)
        {
            // Convert only calls this after checking that param is not null. Prefix and postfix
            // are trimmed as character sets, not as whole strings.
            if (!string.IsNullOrEmpty(param.PrefixString))
            {
                priceString = priceString.TrimStart(param.PrefixString.ToCharArray());
            }
            if (!string.IsNullOrEmpty(param.PostfixString))
            {
                priceString = priceString.TrimEnd(param.PostfixString.ToCharArray());
            }
            decimal baseValue = 0;
            Decimal.TryParse(priceString, out baseValue);
            return baseValue;
        }
    }
}
