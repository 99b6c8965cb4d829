/*
 * Holds the application's shared quote colors and font sizes as static properties and mirrors them
 * into two ResourceDictionary objects merged into the application resources, so resource lookups
 * and static bindings see the same values. Each reset reads base values with its own dictionary
 * taken out, derives new values, builds a fresh dictionary and merges it back. The color path
 * swaps the up and down colors when IsUpGreenAndDownRed is set. The font path applies a global
 * offset through ChangeFontSize and a separate quote-board offset kept in quoteBoardOffset.
 * Property setters report changes through StaticPropertyChanged with a null sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using QUABERIX.Common.Config;

namespace QUABERIX.Core
{
    public static class SystemCommomStyle
    {
        /// <summary>
        /// Runs once before first use and applies only colors; font entries reach the application
        /// resources only when ResetFontSizeResources runs, through Reload, ChangeFontSize or a
        /// font-size setter.
        /// </summary>
        static SystemCommomStyle()
        {
            ResetColorResources();
        }

        /// <summary>
        /// 重新加载颜色与字体大小
        /// </summary>
        public static void Reload()
        {
            ResetColorResources();
            // Rebuilds the font dictionary from the current backing fields and the stored
            // quote-board offset; it does not re-read font sizes from the resources.
            ResetFontSizeResources();
        }

        /// <summary>
        /// 改变行情表格字体大小
        /// </summary>
        public static void ChangeQuoteBoardFontSize(double offset)
        {
            // Stored so later rebuilds in ResetFontSizeResources reproduce the same quote-board
            // sizes.
            quoteBoardOffset = offset;
            // Row height is 24 + 24 * offset / 12, two units per unit of offset: with offset 3 and
            // default sizes, body text is 13 + 3 = 16, header 12 + 3 = 15 and rows 24 + 6 = 30.
            // These setters notify only for values that change.
            QuoteBoardFontSize = TextFontSize + quoteBoardOffset; QuoteBoardHeadFontSize = HeadFontSize + quoteBoardOffset; QuoteBoardRowHeight = 24.0 + 24.0 * offset / 12.0;
            // Edits the dictionary that is already merged in place instead of rebuilding it; the
            // Contains check covers a dictionary that ResetFontSizeResources has not yet filled.
            if (fontSizeResources.Contains("QuoteBoardFontSize"))
                fontSizeResources["QuoteBoardFontSize"] = QuoteBoardFontSize;
            else
                fontSizeResources.Add("QuoteBoardFontSize", QuoteBoardFontSize);
            if (fontSizeResources.Contains("QuoteBoardHeadFontSize"))
                fontSizeResources["QuoteBoardHeadFontSize"] = QuoteBoardHeadFontSize;
            else
                fontSizeResources.Add("QuoteBoardHeadFontSize", QuoteBoardHeadFontSize);
            if (fontSizeResources.Contains("QuoteBoardRowHeight"))
                fontSizeResources["QuoteBoardRowHeight"] = QuoteBoardRowHeight;
            else
                fontSizeResources.Add("QuoteBoardRowHeight", QuoteBoardRowHeight);
        }

        /// <summary>
        /// 动态改变字体大小
        /// </summary>
        public static void ChangeFontSize(double offset)
        {
            // A failing lookup or conversion, such as a missing key whose null result is turned
            // into a string, lands in the empty catch, and every step after it is skipped.
            try
            {
                // Taking the font dictionary out first makes the lookups below return the sizes
                // from the other resources, so the offset applies to those base sizes and does not
                // stack: with base text 13, calling with 2 and then 3 gives 15 and then 16, not
                // 18. If a later step throws, the dictionary stays out until the next rebuild.
                Application.Current.Resources.MergedDictionaries.Remove(fontSizeResources);
                // Writes go to the backing fields, not the properties, so nothing is rebuilt per
                // size and the single rebuild below does it once; no StaticPropertyChanged is
                // raised for these nine sizes.
                headFontSize = Convert.ToDouble(Application.Current.TryFindResource("HeadFontSize").ToString()) + offset;
                textFontSize = Convert.ToDouble(Application.Current.TryFindResource("TextFontSize").ToString()) + offset;
                fontSizeTen = Convert.ToDouble(Application.Current.TryFindResource("FontSizeTen").ToString()) + offset;
                fontSizeEleven = Convert.ToDouble(Application.Current.TryFindResource("FontSizeEleven").ToString()) + offset;
                fontSizeFourteen = Convert.ToDouble(Application.Current.TryFindResource("FontSizeFourteen").ToString()) + offset;
                fontSizeFifteen = Convert.ToDouble(Application.Current.TryFindResource("FontSizeFifteen").ToString()) + offset;
                fontSizeSixteen = Convert.ToDouble(Application.Current.TryFindResource("FontSizeSixteen").ToString()) + offset;
                fontSizeSeventeen = Convert.ToDouble(Application.Current.TryFindResource("FontSizeSeventeen").ToString()) + offset;
                fontSizeEighteen = Convert.ToDouble(Application.Current.TryFindResource("FontSizeEighteen").ToString()) + offset;
                ResetFontSizeResources();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 重新设置资源中不同的字体大小
        /// </summary>
        private static void ResetFontSizeResources()
        {
            // Detaching the old dictionary before replacing it keeps only one font dictionary in
            // the merged list; otherwise every call would leave another one behind.
            Application.Current.Resources.MergedDictionaries.Remove(fontSizeResources);
            // A new dictionary on every call means Add never meets a duplicate key here.
            fontSizeResources = new ResourceDictionary();
            fontSizeResources.Add("TextFontSize", TextFontSize);
            fontSizeResources.Add("HeadFontSize", HeadFontSize);
            fontSizeResources.Add("FontSizeTen", FontSizeTen);
            fontSizeResources.Add("FontSizeEleven", FontSizeEleven);
            fontSizeResources.Add("FontSizeFourteen", FontSizeFourteen);
            fontSizeResources.Add("FontSizeFifteen", FontSizeFifteen);
            fontSizeResources.Add("FontSizeSixteen", FontSizeSixteen);
            fontSizeResources.Add("FontSizeSeventeen", FontSizeSeventeen);
            fontSizeResources.Add("FontSizeEighteen", FontSizeEighteen);

            // These go through the property setters, so a change of a base size also notifies
            // listeners of the quote-board sizes it moves.
            QuoteBoardFontSize = TextFontSize + quoteBoardOffset;
            QuoteBoardHeadFontSize = HeadFontSize + quoteBoardOffset;
            // QuoteBoardRowHeight is recomputed from the stored offset and written with them.
            QuoteBoardRowHeight = 24.0 + 24.0 * quoteBoardOffset / 12.0;
            fontSizeResources.Add("QuoteBoardFontSize", QuoteBoardFontSize);
            fontSizeResources.Add("QuoteBoardHeadFontSize", QuoteBoardHeadFontSize);
            fontSizeResources.Add("QuoteBoardRowHeight", QuoteBoardRowHeight);

            // Added last, so its keys take precedence over the same keys in earlier merged
            // dictionaries.
            Application.Current.Resources.MergedDictionaries.Add(fontSizeResources);
        }

        /// <summary>
        /// 重新设置资源中的股票颜色
        /// </summary>
        private static void ResetColorResources()
        {
            // Any failure, such as a resource string that ColorConverter cannot parse, is
            // swallowed; brushes assigned before it keep their new values and the color dictionary
            // can stay detached.
            try
            {
                // Detaching the previous color dictionary makes the lookups read the theme's own
                // colors instead of the swapped ones written last time; without it, setting the
                // flag to true and then back to false would not restore the original colors.
                Application.Current.Resources.MergedDictionaries.Remove(colorResources);
                var stockDown = Application.Current.TryFindResource("StockDown");
                var stockUp = Application.Current.TryFindResource("StockUp");
                var stockNormal = Application.Current.TryFindResource("StockNormal");
                // Both keys must resolve for the pair to change; if either is missing, the
                // previous brushes, red and green at start, are kept.
                if (stockDown != null && stockUp != null)
                {
                    // When IsUpGreenAndDownRed is true the pair is crossed: with StockUp #FF0000
                    // and StockDown #00FF00 in the theme, StockUpBrush becomes #00FF00 and
                    // StockDownBrush #FF0000. The resource's string form is parsed back into a
                    // Color.
                    StockUpBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(IsUpGreenAndDownRed ? stockDown.ToString() : stockUp.ToString()));
                    StockDownBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(IsUpGreenAndDownRed ? stockUp.ToString() : stockDown.ToString()));
                }
                if (stockNormal != null)
                {
                    StockNormalBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(stockNormal.ToString()));
                }
                var textDown = Application.Current.TryFindResource("TextDownColor");
                var textUp = Application.Current.TryFindResource("TextUpColor");
                var textNormal = Application.Current.TryFindResource("TextNormalColor");
                if (textDown != null && textUp != null)
                {
                    TextUpBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(IsUpGreenAndDownRed ? textDown.ToString() : textUp.ToString()));
                    TextDownBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(IsUpGreenAndDownRed ? textUp.ToString() : textDown.ToString()));
                }
                if (textNormal != null)
                {
                    TextNormalBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(textNormal.ToString()));
                }
                //重新设置资源
                colorResources = new ResourceDictionary();
                // Entries are Color values, not brushes, under the same keys read above, so the
                // next reset must take this dictionary out again before reading them.
                colorResources.Add("StockUp", StockUpBrush.Color);
                colorResources.Add("StockDown", StockDownBrush.Color);
                colorResources.Add("StockNormal", StockNormalBrush.Color);
                colorResources.Add("TextUpColor", TextUpBrush.Color);
                colorResources.Add("TextDownColor", TextDownBrush.Color);
                colorResources.Add("TextNormalColor", TextNormalBrush.Color);
                Application.Current.Resources.MergedDictionaries.Add(colorResources);
            }
            catch { }
        }

        /// <summary>
        /// 红绿颜色是否反向
        /// </summary>
        public static bool IsUpGreenAndDownRed
        {
            get
            {
                return upGreenAndDownRed;
            }
            set
            {
                // The color dictionary is rebuilt even when the value is unchanged, but
                // ThemeChangedMessage is published only on a real change, with ThemeName set to
                // "True" or "False".
                bool flag = upGreenAndDownRed != value;
                upGreenAndDownRed = value;
                ResetColorResources();
                if (flag)
                {
                    HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(new QUABERIX.Common.Models.ThemeChangedMessage() { ThemeName = value.ToString() }, false, null);
                }
            }
        }

        /// <summary>
        /// WPF's binding to static properties listens for an event with this name and signature;
        /// the sender is always null because there is no instance.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        public static SolidColorBrush StockUpBrush
        {
            get
            {
                return stockUpBrush;
            }
            // Brush setters notify on every assignment, even of an equal brush; they are private,
            // and only ResetColorResources assigns them.
            private set
            {
                stockUpBrush = value;
                if (StaticPropertyChanged != null)
                {
                    SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("StockUpBrush"));
                }
            }
        }

        public static SolidColorBrush StockDownBrush
        {
            get
            {
                return stockDownBrush;
            }
            private set
            {
                stockDownBrush = value;
                if (StaticPropertyChanged != null)
                {
                    SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("StockDownBrush"));
                }
            }
        }

        public static SolidColorBrush StockNormalBrush
        {
            get
            {
                return stockNormalBrush;
            }
            private set
            {
                stockNormalBrush = value;
                if (StaticPropertyChanged != null)
                {
                    SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("StockNormalBrush"));
                }
            }
        }

        public static SolidColorBrush TextUpBrush
        {
            get
            {
                return textUpBrush;
            }
            private set
            {
                textUpBrush = value;
                if (StaticPropertyChanged != null)
                {
                    SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("TextUpBrush"));
                }
            }
        }

        public static SolidColorBrush TextDownBrush
        {
            get
            {
                return textDownBrush;
            }
            private set
            {
                textDownBrush = value;
                if (StaticPropertyChanged != null)
                {
                    SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("TextDownBrush"));
                }
            }
        }

        public static SolidColorBrush TextNormalBrush
        {
            get
            {
                return textNormalBrush;
            }
            private set
            {
                textNormalBrush = value;
                if (StaticPropertyChanged != null)
                {
                    SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("TextNormalBrush"));
                }
            }
        }

        public static double QuoteBoardHeadFontSize
        {
            get
            {
                return quoteBoardHeadFontSize;
            }
            set
            {
                // Quote-board setters only notify and never rebuild fontSizeResources;
                // ChangeQuoteBoardFontSize and ResetFontSizeResources write those dictionary
                // entries themselves.
                if (quoteBoardHeadFontSize != value)
                {
                    quoteBoardHeadFontSize = value;
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("QuoteBoardHeadFontSize"));
                    }
                }
            }
        }

        public static double QuoteBoardFontSize
        {
            get
            {
                return quoteBoardFontSize;
            }
            set
            {
                if (quoteBoardFontSize != value)
                {
                    quoteBoardFontSize = value;
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("QuoteBoardFontSize"));
                    }
                }
            }
        }

        public static double TextFontSize
        {
            get
            {
                return textFontSize;
            }
            set
            {
                // Equal values are ignored; a new value rebuilds the whole font dictionary before
                // notifying. Setting 14 with quote-board offset 2 makes the rebuild set
                // QuoteBoardFontSize to 16, so that event comes before the TextFontSize event.
                if (textFontSize != value)
                {
                    textFontSize = value;
                    ResetFontSizeResources();
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("TextFontSize"));
                    }
                }
            }
        }

        public static double HeadFontSize                 //新加字体大小
        {
            get
            {
                return headFontSize;
            }
            set
            {
                // A change here also moves QuoteBoardHeadFontSize, which the rebuild sets to
                // HeadFontSize plus the quote-board offset.
                if (headFontSize != value)
                {
                    headFontSize = value;
                    ResetFontSizeResources();
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("HeadFontSize"));
                    }
                }
            }
        }

        public static double FontSizeTen
        {
            get
            {
                return fontSizeTen;
            }
            set
            {
                // The numbered sizes follow the same pattern, so setting several of them in a row
                // rebuilds the dictionary once per changed size.
                if (fontSizeTen != value)
                {
                    fontSizeTen = value;
                    ResetFontSizeResources();
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("FontSizeTen"));
                    }
                }
            }
        }

        public static double FontSizeEleven
        {
            get
            {
                return fontSizeEleven;
            }
            set
            {
                if (fontSizeEleven != value)
                {
                    fontSizeEleven = value;
                    ResetFontSizeResources();
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("FontSizeEleven"));
                    }
                }
            }
        }

        public static double FontSizeFourteen
        {
            get
            {
                return fontSizeFourteen;
            }
            set
            {
                if (fontSizeFourteen != value)
                {
                    fontSizeFourteen = value;
                    ResetFontSizeResources();
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("FontSizeFourteen"));
                    }
                }
            }
        }

        public static double FontSizeFifteen
        {
            get
            {
                return fontSizeFifteen;
            }
            set
            {
                if (fontSizeFifteen != value)
                {
                    fontSizeFifteen = value;
                    ResetFontSizeResources();
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("FontSizeFifteen"));
                    }
                }
            }
        }

        public static double FontSizeSixteen
        {
            get
            {
                return fontSizeSixteen;
            }
            set
            {
                if (fontSizeSixteen != value)
                {
                    fontSizeSixteen = value;
                    ResetFontSizeResources();
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("FontSizeSixteen"));
                    }
                }
            }
        }

        public static double FontSizeSeventeen
        {
            get
            {
                return fontSizeSeventeen;
            }
            set
            {
                if (fontSizeSeventeen != value)
                {
                    fontSizeSeventeen = value;
                    ResetFontSizeResources();
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("FontSizeSeventeen"));
                    }
                }
            }
        }

        public static double FontSizeEighteen
        {
            get
            {
                return fontSizeEighteen;
            }
            set
            {
                if (fontSizeEighteen != value)
                {
                    fontSizeEighteen = value;
                    ResetFontSizeResources();
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("FontSizeEighteen"));
                    }
                }
            }
        }

        public static double QuoteBoardRowHeight
        {
            get
            {
                return quoteBoardRowHeight;
            }
            set
            {
                // A value set here directly is overwritten by the next ChangeQuoteBoardFontSize or
                // ResetFontSizeResources, which derive it from quoteBoardOffset.
                if (quoteBoardRowHeight != value)
                {
                    quoteBoardRowHeight = value;
                    if (StaticPropertyChanged != null)
                    {
                        SystemCommomStyle.StaticPropertyChanged(null, new PropertyChangedEventArgs("QuoteBoardRowHeight"));
                    }
                }
            }
        }

        /// <summary>
        /// Extra size for the quote board, set only by ChangeQuoteBoardFontSize; while it is zero a
        /// rebuild sets row height 24 and quote sizes equal to TextFontSize and HeadFontSize.
        /// </summary>
        private static double quoteBoardOffset;

        /// <summary>
        /// Backing field for IsUpGreenAndDownRed; false leaves the up and down colors as the
        /// resources define them.
        /// </summary>
        private static bool upGreenAndDownRed;

        /// <summary>
        /// The color dictionary currently merged; this reference is what lets the next reset remove
        /// it before building a new one.
        /// </summary>
        private static ResourceDictionary colorResources = new ResourceDictionary();

        /// <summary>
        /// Same role for font sizes; ChangeQuoteBoardFontSize edits it in place, the other font
        /// paths replace it.
        /// </summary>
        private static ResourceDictionary fontSizeResources = new ResourceDictionary();

        /// <summary>
        /// Start values kept until the resources supply the matching keys; when keys are missing,
        /// their colors are what the color dictionary receives.
        /// </summary>
        private static SolidColorBrush stockUpBrush = Brushes.Red;

        private static SolidColorBrush stockDownBrush = Brushes.Green;

        private static SolidColorBrush stockNormalBrush = Brushes.Gray;

        private static SolidColorBrush textUpBrush = Brushes.Red;

        private static SolidColorBrush textDownBrush = Brushes.White;

        private static SolidColorBrush textNormalBrush = Brushes.Gray;

        /// <summary>
        /// Starting sizes used until ChangeFontSize reads values from the resources; a rebuild
        /// before that merges these numbers as they are.
        /// </summary>
        private static double quoteBoardHeadFontSize = 12.0;

        private static double quoteBoardFontSize = 12.0;

        private static double textFontSize = 13.0;

        private static double headFontSize = 12.0;                        //新加字体大小

        private static double fontSizeTen = 10.0;

        private static double fontSizeEleven = 11.0;

        private static double fontSizeFourteen = 14.0;

        private static double fontSizeFifteen = 15.0;

        private static double fontSizeSixteen = 16.0;

        private static double fontSizeSeventeen = 17.0;

        private static double fontSizeEighteen = 18.0;

        private static double quoteBoardRowHeight = 24.0;

    }
}
