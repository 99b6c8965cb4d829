/*
 * Keeps one lazily built instance that holds shared brushes, four loaded strings and tables that
 * map status codes to display text. The private constructor fills every table and field once, when
 * GetInstance is first called. GetSoptStatus and GetFutuStatus ask LangManager for the active
 * language on each call and then choose the matching table, so a language switch affects the next
 * lookup without rebuilding anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Resources;

using Prironor.Common.Utilities;
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.HQ.Model
{
    public class TQGlobalResourse
    {
        /// <summary>
        /// Lazy with a factory and its default thread-safety mode runs the constructor at most
        /// once, even when several threads read Value at the same time, and it delays the work
        /// until that first read.
        /// </summary>
        private static Lazy<TQGlobalResourse> _instance = new Lazy<TQGlobalResourse>(() => new TQGlobalResourse());

        /// <summary>
        /// These are public mutable fields on the shared instance, so reassigning one changes what
        /// every caller sees.
        /// </summary>
        public SolidColorBrush InTheMoneyBG;
        public SolidColorBrush OutOfTheMoneyBG;
        public SolidColorBrush ColorTransparent;
        public SolidColorBrush DefatultFgColor;
        public SolidColorBrush RedColor;
        public SolidColorBrush GreenColor;
        public SolidColorBrush AvgColor;
        public SolidColorBrush AvgNormalColor;
        /// <summary>
        /// Set from resource keys in the constructor, so they keep the text that was current at
        /// first access.
        /// </summary>
        public string strBuyPx;
        public string strBuyVol;
        public string strSalePx;
        public string strSaleVol;

        /// <summary>
        /// Each Chinese table has the same key set as its English partner, so the language only
        /// changes the text returned and never whether a key is found.
        /// </summary>
        private Dictionary<string, string> optionStatusChsDic;
        private Dictionary<char, string> futuStatusCHSDic;
        private Dictionary<string, string> optionStatusEngDic;
        private Dictionary<char, string> futuStatusEngDic;

        #region implementation

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TQGlobalResourse GetInstance()
        {
            return _instance.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSoptStatus(string status)
        {
            // Null, empty and whitespace-only input all give an empty string before any table is
            // consulted.
            if (string.IsNullOrWhiteSpace(status))
            {
                return "";
            }

            if (LangManager.IsChineseLang())
            {
                if (optionStatusChsDic.ContainsKey(status))
                {
                    return optionStatusChsDic[status];
                }
            }
            else
            {
                if (optionStatusEngDic.ContainsKey(status))
                {
                    return optionStatusEngDic[status];
                }
            }

            // An unknown code is passed through unchanged. For example, "STATUS12" returns
            // "STATUS12". Matching uses the default string comparer, so it is exact and
            // case-sensitive.
            return status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFutuStatus(char status)
        {
            // The null character is treated as meaning no status.
            if (status == '\u0000')
            {
                return "";
            }

            if (LangManager.IsChineseLang())
            {
                if (futuStatusCHSDic.ContainsKey(status))
                {
                    return futuStatusCHSDic[status];
                }    
            }
            else
            {
                if (futuStatusEngDic.ContainsKey(status))
                {
                    return futuStatusEngDic[status];
                }    
            }
            
            // Unlike GetSoptStatus, an unknown code gives an empty string and not the code itself.
            // For example, '8' returns "".
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TQGlobalResourse()
        {
            // Several keys map to themselves here, so in Chinese mode those codes come back
            // unchanged, just as unknown codes would.
            optionStatusChsDic = new Dictionary<string, string>
            {
                {"开仓", "开仓"},
                {"多开", "多开"},
                {"多平", "多平"},
                {"多换", "多开平"},
                {"空开", "空开"},
                {"空平", "空平"},
                {"空换", "空开平"},
                {"换仓", "开平"},
                {"STATUS9", "STATUS9"},
                {"STATUS10", "STATUS10"},
                {"STATUS11", "STATUS11"}
            };

            futuStatusCHSDic = new Dictionary<char, string>()
            {
                { '0', "交易阶段" },
                { '1', "停牌阶段" },
                { '2', "闭市阶段" },
                { '3', "波动性中断阶段" },
                { '4', "临时停牌阶段" },
                { '5', "盘后阶段" },
                { '6', "盘前阶段" },
                { '7', "启动前阶段" },
                { 'X', "价格变化" }
            };

            optionStatusEngDic = new Dictionary<string, string>
            {
                { "开仓", "OPEN" },
                { "多开", "BUYOPEN" },
                { "多平", "BUYCLOSE" },
                { "多换", "BUYRFSH" },
                { "空开", "SELLOPEN" },
                { "空平", "SELLCLOSE" },
                { "空换", "SELLRFSH" },
                { "换仓", "OPENCLOSE" },
                { "STATUS9", "STATUS9" },
                { "STATUS10", "STATUS10" },
                { "STATUS11", "STATUS11" }
            };

            futuStatusEngDic = new Dictionary<char, string>()
            {
                { '0', "TradePeriod" },
                { '1', "SuspensionCommingsoon" },
                { '2', "NonTradeableTime" },
                { '3', "VolatilityInterruptPhase" },
                { '4', "TemporarySuspensionPhase" },
                { '5', "AfterCloseTradingPhase" },
                { '6', "OpenAuctionPhase" },
                { '7', "BeforeOpeningPhase" },
                { 'X', "PriceChange" }
            };

            // These four brushes are loaded directly as SolidColorBrush through ResourceUtility.
            InTheMoneyBG = ResourceUtility.LoadResource<SolidColorBrush>("/app;component/theme/images/IN_THE_MONEY_BG.png");
            OutOfTheMoneyBG = ResourceUtility.LoadResource<SolidColorBrush>("/app;component/theme/images/OUT_OF_THE_MONEY_BG.png");
            ColorTransparent = ResourceUtility.LoadResource<SolidColorBrush>("/app;component/theme/images/COLOR_TRANSPARENT.png");
            DefatultFgColor = ResourceUtility.LoadResource<SolidColorBrush>("/app;component/theme/images/DEFAULT_FG_COLOR.png");

            // These resources are loaded as Color values and wrapped in new brushes.
            RedColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>("/app;component/theme/common/RedColor.png"));
            GreenColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>("/app;component/theme/common/GreenColor.png"));

            // ConvertFromString returns object, so the result is cast to Color before it is
            // wrapped in a brush.
            AvgColor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#ff00ff"));
            AvgNormalColor = ResourceUtility.LoadResource<SolidColorBrush>("/app;component/theme/images/COLOR_TRANSPARENT.png");

            strSalePx = ResourceUtility.LoadString("SALEPX");
            strSaleVol = ResourceUtility.LoadString("SALEVOL");
            strBuyPx = ResourceUtility.LoadString("BUYPX");
            strBuyVol = ResourceUtility.LoadString("BUYVOL");
        }

        #endregion
    }
}
