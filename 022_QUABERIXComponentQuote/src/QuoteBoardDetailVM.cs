/*
 * Supplies WPF binding converters that choose text brushes for quote board fields. The two
 * multi-value converters parse the shown value and a reference value, after stripping the field's
 * prefix and postfix characters. They then pick an up, down or neutral brush, or the field's own
 * brush when the theme resource is absent. Each theme-aware converter keeps a static instance
 * whose brushes come from application resources and are reloaded on a ThemeChangedMessage carrying
 * a new theme name. The custom converter hands the choice to a delegate on the field, and the name
 * converter maps a flag to one of two font brushes.
 */
#pragma warning disable
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Engine.QFormula;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Type = System.Type;
#pragma warning restore
namespace QUABERIX.Component.Quote
{
    public class ForgroundWithPreClose : IMultiValueConverter, IHandle<ThemeChangedMessage>
    {
        /// <summary>
        /// Shared instance that owns the theme brushes; every instance created by a binding reads
        /// its brushes from here, so only this one needs to be subscribed for theme changes.
        /// </summary>
        private static readonly ForgroundWithPreClose _instance;
        private SolidColorBrush _valueUpBrush;
        private SolidColorBrush _valueDownBrush;
        private SolidColorBrush _normalBrush;
        /// <summary>
        /// Starts null, so the first theme message with any non-null name reloads the brushes.
        /// </summary>
        private string _curThemeName;

        /// <summary>
        /// Runs once, before the first use of the type, so the brushes exist before any Convert
        /// call; a missing resource or a non-SolidColorBrush leaves the field null.
        /// </summary>
        static ForgroundWithPreClose()
        {
            _instance = new ForgroundWithPreClose();
            _instance._valueUpBrush = Application.Current.TryFindResource("ColorUp") as SolidColorBrush;
            _instance._valueDownBrush = Application.Current.TryFindResource("ColorDown") as SolidColorBrush;
            _instance._normalBrush = Application.Current.TryFindResource("ColorPreClose") as SolidColorBrush;

            UcfContext.EventAggregator.Subscribe(_instance);
            // A null message fails the guard in MsgHandle, so this call changes nothing.
            _instance.MsgHandle(null);

        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // Reloads only when the theme name differs from the last one handled, so repeated
            // messages for the same theme skip the resource lookups.
            if (value != null && _instance._curThemeName != value.ThemeName)
            {
                _instance._curThemeName = value.ThemeName;

                _instance._valueUpBrush = Application.Current.TryFindResource("ColorUp") as SolidColorBrush;
                _instance._valueDownBrush = Application.Current.TryFindResource("ColorDown") as SolidColorBrush;
                _instance._normalBrush = Application.Current.TryFindResource("ColorPreClose") as SolidColorBrush;
            }
        }

        /// <summary>
        /// Expects values[0] as the displayed value and values[1] as the previous close, with the
        /// field as the converter parameter. The culture argument is not used when parsing.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var field = parameter as QuoteBoardFieldParam;
            if (field != null)
            {
                // A placeholder value gets the field's plain foreground without any comparison.
                if (values[0].ToString() == QuoteBoardDetailVM.NullDisplayString)
                {
                    return field.Foreground;
                }

                // Unparsable text becomes 0, so for example "--" against a close of 10 compares as
                // 0 < 10 and picks the down brush.
                var tmpValue = GetDecimalValue(values[0].ToString(), field);
                var tmpPreClose = GetDecimalValue(values[1].ToString(), field);
                
                // Theme brushes win over the field's own colours, and those are used only when the
                // resource lookup gave null.
                if (tmpValue > tmpPreClose)//net change
                {
                    if (_instance._valueUpBrush != null)
                    {
                        return _instance._valueUpBrush;
                    }
                    else
                    {
                        return field.ValueUpForeground;
                    }
                }
                else if (tmpValue < tmpPreClose)
                {
                    if (_instance._valueDownBrush != null)
                    {
                        return _instance._valueDownBrush;
                    }
                    else
                    {
                        return field.ValueDownForeground;
                    }
                }
                else
                {
                    if (_instance._normalBrush != null)
                    {
                        return _instance._normalBrush;
                    }
                    else
                    {
                        return field.Foreground;
                    }
                }
            }

            return field.Foreground;
        }

        /// <summary>
        /// TrimStart and TrimEnd remove any run of the listed characters, not the exact string. For
        /// example, with prefix "+" and postfix "%", "+3.25%" becomes "3.25" and parses to 3.25.
        /// </summary>
        private decimal GetDecimalValue(string sourceStr, QuoteBoardFieldParam field)
        {
            if (!string.IsNullOrEmpty(field.PrefixString))
            {
                sourceStr = sourceStr.TrimStart(field.PrefixString.ToCharArray());
            }
            if (!string.IsNullOrEmpty(field.PostfixString))
            {
                sourceStr = sourceStr.TrimEnd(field.PostfixString.ToCharArray());
            }

            decimal decValue;
            // The success flag is ignored, and decValue stays 0 on failure. Parsing uses the
            // current thread culture, so decimal separators follow it.
            decimal.TryParse(sourceStr, out decValue);

            return decValue;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// Same brush selection as ForgroundWithPreClose, but the second bound value is a change base
    /// price instead of the previous close. It loads the same three resource keys.
    /// </summary>
    public class ForgroundWithChangeBasePrice : IMultiValueConverter, IHandle<ThemeChangedMessage>
    {
        /// <summary>
        /// Shared instance holding the theme brushes that every bound instance of this converter
        /// reads.
        /// </summary>
        private static readonly ForgroundWithChangeBasePrice _instance;
        private SolidColorBrush _valueUpBrush;
        private SolidColorBrush _valueDownBrush;
        private SolidColorBrush _normalBrush;
        private string _curThemeName;

        static ForgroundWithChangeBasePrice()
        {
            _instance = new ForgroundWithChangeBasePrice();
            _instance._valueUpBrush = Application.Current.TryFindResource("ColorUp") as SolidColorBrush;
            _instance._valueDownBrush = Application.Current.TryFindResource("ColorDown") as SolidColorBrush;
            _instance._normalBrush = Application.Current.TryFindResource("ColorPreClose") as SolidColorBrush;

            UcfContext.EventAggregator.Subscribe(_instance);
            _instance.MsgHandle(null);
        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            if (value != null && _instance._curThemeName != value.ThemeName)
            {
                _instance._curThemeName = value.ThemeName;

                _instance._valueUpBrush = Application.Current.TryFindResource("ColorUp") as SolidColorBrush;
                _instance._valueDownBrush = Application.Current.TryFindResource("ColorDown") as SolidColorBrush;
                _instance._normalBrush = Application.Current.TryFindResource("ColorPreClose") as SolidColorBrush;
            }
        }

        /// <summary>
        /// values[0] is the shown value and values[1] the base price; the null-display check,
        /// parsing and brush fallbacks match ForgroundWithPreClose.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var field = parameter as QuoteBoardFieldParam;
            if (field != null)
            {
                if (values[0].ToString() == QuoteBoardDetailVM.NullDisplayString)
                {
                    return field.Foreground;
                }

                var tmpValue = GetDecimalValue(values[0].ToString(), field);
                var tmpPreClose = GetDecimalValue(values[1].ToString(), field);

                // Equal values, including two values that both failed to parse and became 0, fall
                // to the neutral brush.
                if (tmpValue > tmpPreClose)//net change
                {
                    if (_instance._valueUpBrush != null)
                    {
                        return _instance._valueUpBrush;
                    }
                    else
                    {
                        return field.ValueUpForeground;
                    }
                }
                else if (tmpValue < tmpPreClose)
                {
                    if (_instance._valueDownBrush != null)
                    {
                        return _instance._valueDownBrush;
                    }
                    else
                    {
                        return field.ValueDownForeground;
                    }
                }
                else
                {
                    if (_instance._normalBrush != null)
                    {
                        return _instance._normalBrush;
                    }
                    else
                    {
                        return field.Foreground;
                    }
                }
            }

            return field.Foreground;
        }

        /// <summary>
        /// Strips the prefix and postfix character sets from each end, then parses; text that still
        /// fails to parse yields 0.
        /// </summary>
        private decimal GetDecimalValue(string sourceStr, QuoteBoardFieldParam field)
        {
            if (!string.IsNullOrEmpty(field.PrefixString))
            {
                sourceStr = sourceStr.TrimStart(field.PrefixString.ToCharArray());
            }
            if (!string.IsNullOrEmpty(field.PostfixString))
            {
                sourceStr = sourceStr.TrimEnd(field.PostfixString.ToCharArray());
            }
            decimal decValue;
            decimal.TryParse(sourceStr, out decValue);

            return decValue;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// Delegates brush choice to ForgroundCustomConvertHandler on the field, passing the field and
    /// all bound values unchanged.
    /// </summary>
    public class ForgroundCustomConverter:IMultiValueConverter
    {

        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var field = parameter as QuoteBoardFieldParam;
            if (field != null && field.ForegroundCustomConvertHandler!=null)
            {
                // The handler's return value goes straight back to the binding, so it must be
                // something the target property accepts.
                return field.ForegroundCustomConvertHandler(field,value);
            }

            // Reached when the field has no handler; the field's plain foreground is then used.
            return field.Foreground;
        }

        /// <summary>
        /// Bindings using this converter are one-way; converting back throws.
        /// </summary>
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Maps a boolean to a name colour: ColorFont1 when true, ColorFont3 otherwise. Both brushes
    /// are refreshed on theme changes in the same way as the price converters.
    /// </summary>
    public class NameForgroundConverter : IValueConverter, IHandle<ThemeChangedMessage>
    {
        private SolidColorBrush _disableBrush;
        private SolidColorBrush _enableBrush;
        private string _curThemeName;
        /// <summary>
        /// Shared instance whose brushes every bound instance of this converter returns.
        /// </summary>
        private static readonly NameForgroundConverter _instance;

        static NameForgroundConverter()
        {
            _instance = new NameForgroundConverter();
            _instance._disableBrush = Application.Current.TryFindResource("ColorFont3") as SolidColorBrush;
            _instance._enableBrush = Application.Current.TryFindResource("ColorFont1") as SolidColorBrush;

            UcfContext.EventAggregator.Subscribe(_instance);
            _instance.MsgHandle(null);

        }
        /// <summary>
        /// Reloads both font brushes only when the theme name changes; a null message is ignored.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            if (value != null && value.ThemeName != _instance._curThemeName)
            {
                _instance._curThemeName = value.ThemeName;
                _instance._disableBrush = Application.Current.TryFindResource("ColorFont3") as SolidColorBrush;
                _instance._enableBrush = Application.Current.TryFindResource("ColorFont1") as SolidColorBrush;
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value gives false here, so it shows the disabled brush.
            if ((value as bool?).GetValueOrDefault())
            {
                return _instance._enableBrush;
            }
            else
            {
                return _instance._disableBrush;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
