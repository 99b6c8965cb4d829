/*
 * Adjusts the K-line chart's readings and handles clicks on its markers. Volume units follow the
 * largest visible volume, and the money-flow panel is set to Chinese unit numbers. Clicking an
 * announcement or ex-rights marker fills the data behind a popup and sets DisplayAnnounce or
 * DisplayPayout. GetExeRightInfo loads exeRightInfos in the background; until it finishes,
 * exeRightInfos is null and ShowPayoutInfo keeps the payout popup hidden. A few helpers set panel
 * title margins and toggle the cost price line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;

using HSUCF.Log;
using HSUCF.WPF.Core;

using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Core;
using ModulusFE;
using ModulusFE.LineStudies;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteKLineChart : ComponentBase, IHandle<ThemeChangedMessage>, ISupportPersist, IHandle<QFormulaMessage>, IHandle<MenuChangeMessage>, IHandle<DeleteQFormulaMessage>, IHandle<ZoomLevelMessage>, IDisposable, ITradeMarkerDisplayChart
    {
        private void SaveLineEntryInCache()
        {
            // Stores the current line entry models in the default configuration provider, keyed by
            // sCodeTag, so they can be looked up again by the same key.
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig<List<LineEntryModel>>(this.sCodeTag, this.models);
            var re = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<List<LineEntryModel>>(this.sCodeTag);
        }

        /// <summary>
        /// 根据可见区域成交量最大值设置成交量单位
        /// </summary>
        private void SetVolumeReading()
        {
            try
            {
                if (this.volumeSeries != null)
                {
                    // A missing visible maximum becomes 0, which falls into the first branch, so
                    // volumes are shown unscaled.
                    double maxValue = Chart.GetVisibleMaxValue(this.volumeSeries).GetValueOrDefault();

                    // The thresholds pick a divisor from the raw maximum. For example, 99,999
                    // stays unscaled, 5,000,000 uses 万 and is shown as 500, and 2,000,000,000 uses
                    // 亿 and is shown as 20.
                    if (maxValue < 100000)
                    {
                        Chart.VolumePostfixLetter = "";
                        Chart.VolumeDivisor = 1;
                    }
                    else if (maxValue < 1000000000)
                    {
                        Chart.VolumePostfixLetter = "万";
                        Chart.VolumeDivisor = 10000;
                    }
                    else
                    {
                        Chart.VolumePostfixLetter = "亿";
                        Chart.VolumeDivisor = 100000000;
                    }
                    // All three ranges share zero decimal places, so scaled volumes are shown as
                    // whole numbers.
                    Chart.VolumeScalePrecision = 0;
                }
            }
            catch (Exception ex)
            {
                // On failure the chart keeps whatever divisor and postfix it had before.
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteKLineChart", HSLogLevel.Error);
            }
        }

        private void SetMoneyFlowReading()
        {
            try
            {
                // Nothing changes unless both the series and its panel exist. The right axis and
                // the crosshair text are both switched to Chinese unit numbers with no decimals.
                if (this.positionSeries != null && this.positionPanel != null)
                {
                    this.positionPanel.IsRightYAxisConverToChineseUnitNumber = true;
                    this.positionPanel.RightYAxisScalePrecision = 0;
                    this.positionPanel.IsCrossHairTextConverToChineseNumber = true;
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QuaberixQuoteKLineChart", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// Handlers go through the WPF routed event system via AddHandler and RemoveHandler rather
        /// than a private delegate field.
        /// </summary>
        [Description("所属模块单击事件")]
        public event QuaberixQuoteStockBlockWindowEventHandler QuaberixQuoteStockBlockWindowClicked
        {
            add
            {
                this.AddHandler(QuaberixQuoteStockBlockWindowClickedEvent, value);
            }
            remove
            {
                this.RemoveHandler(QuaberixQuoteStockBlockWindowClickedEvent, value);
            }
        }

        /// <summary>
        /// Is component default focused completed
        /// </summary>
        public bool IsDefaultFocused
        {
            // Backed by a dependency property, so the value can be bound and styled.
            get { return (bool)GetValue(IsDefaultFocusedProperty); }
            set { SetValue(IsDefaultFocusedProperty, value); }
        }

        /// <summary>
        /// Callers outside the class can only read this; it returns the dateText field directly.
        /// </summary>
        public string Date
        {
            get { return this.dateText; }
            private set { this.dateText = value; }
        }

        #region 左键弹出公告信息

        /// <summary>
        /// 点击左键公布公告信息
        /// </summary>
        /// <param name="form"></param>
        /// <param name="pe"></param>
        private void BuildAnnouncementInfo(object form, MouseEventArgs pe)
        {
            // A new collection is created on every click, so the previous popup contents are
            // dropped even when no match is found.
            Announcements = new ObservableCollection<AnnouncementModel>();
            var selectedObject = form as StaticText;
            if (selectedObject == null)
            {
                //图表画的公告对象是空的
                DisplayAnnounce = false;
                return;
            }

            // Announcements are matched by comparing TimeFormat of their time with the text drawn
            // on the clicked marker, so both must use the same format. If announcementList is
            // null, the result is null and the popup is hidden.
            var result = this.announcementList?.FindAll(p => TimeFormat(p.Time) == selectedObject.Text);
            if (result == null || result.Count == 0)
            {
                DisplayAnnounce = false;
                return;
            }

            foreach (var item in result)
            {
                // Each entry's Name joins the short date, the type label and the title, separated
                // by four spaces.
                Announcements.Add(new AnnouncementModel()
                {
                    Time = item.Time,
                    Source = item.Source,
                    Title = item.Title,
                    URL = item.URL,
                    Name = item.Time.ToShortDateString() + "    " + GetAnnouceTypeStr(item.Type) + "    " + item.Title
                });
            }

            DisplayAnnounce = true;
        }

        private string GetAnnouceTypeStr(InformationType type)
        {
            // Types not listed fall back to the same label as Announcement.
            switch (type)
            {
                case InformationType.Announcement:
                    return "公告";
                case InformationType.Event:
                    return "事件";
                case InformationType.HotTip:
                    return "提示";
                case InformationType.News:
                    return "新闻";
                case InformationType.InnerReport:
                    return "内部";
                default:
                    return "公告";
            }
        }

        #endregion

        #region 分红

        /// <summary>
        /// 隐藏除权弹出框
        /// </summary>
        /// <param name="form"></param>
        /// <param name="pe"></param>
        private void HidePayoutInfo(object form, MouseEventArgs pe)
        {
            this.DisplayPayout = false;
        }

        /// <summary>
        /// 将yyyyMMdd格式的字符串转换为日期，失败时返回DateTime.MinValue
        /// </summary>
        /// <param name="dateStr"></param>
        /// <returns></returns>
        private DateTime CovertStringToDatetime(string dateStr)
        {
            // The string must be exactly eight characters, split 4-2-2 into year, month and day. A
            // wrong length, an unparsable value or a null string (whose Length throws inside the
            // try) all yield DateTime.MinValue.
            DateTime result = DateTime.MinValue;
            try
            {
                if (dateStr.Length != 8)
                {
                    return result;
                }
                string year = dateStr.Substring(0, 4);
                string month = dateStr.Substring(4, 2);
                string day = dateStr.Substring(6, 2);
                return DateTime.Parse(year + "-" + month + "-" + day);
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// 点击除权点弹出对应的除权信息
        /// </summary>
        /// <param name="form"></param>
        /// <param name="pe"></param>
        private void ShowPayoutInfo(object form, MouseEventArgs pe)
        {
            // The announcement popup is closed first, so the two popups never show at once from
            // this handler.
            this.DisplayAnnounce = false;
            PayoutText selectedObject = form as PayoutText;
            if (selectedObject == null)
            {
                //图表画的除权对象是空的
                this.DisplayPayout = false;
                return;
            }

            // The marker's Date is an integer in yyyyMMdd form. It is converted back through its
            // string form to get a DateTime.
            int dateToInt = selectedObject.Date;
            DateTime date = CovertStringToDatetime(dateToInt.ToString());
            List<ExeRightInfo> exeRightList = null;
            // On a monthly chart one marker stands for a whole month. Every ex-rights record from
            // the first of that month up to, but not including, the first of the next month is
            // collected, comparing yyyyMMdd integers built as year*10000 + month*100 + day.
            // AddMonths handles the December to January rollover.
            if (this.stockChartType == StockChartType.Month)
            {
                DateTime startDate = DateTime.Parse(date.Year.ToString() + "-" + date.Month.ToString() + "-1");
                DateTime endDate = startDate.AddMonths(1);
                exeRightList = this.exeRightInfos?.Where(r => r.Date >= startDate.Year * 10000 + startDate.Month * 100 + startDate.Day && r.Date < endDate.Year * 10000 + endDate.Month * 100 + endDate.Day).ToList();
            }
            else if (this.stockChartType == StockChartType.Year)
            {
                // On a yearly chart the range runs from the first day of the marker's year to the
                // first day of the next year.
                DateTime startDate = DateTime.Parse(date.Year.ToString() + "-1-1");
                DateTime endDate = startDate.AddYears(1);
                exeRightList = this.exeRightInfos?.Where(r => r.Date >= startDate.Year * 10000 + startDate.Month * 100 + startDate.Day && r.Date < endDate.Year * 10000 + endDate.Month * 100 + endDate.Day).ToList();
            }
            else
            {
                // Other chart types need an exact match on the marker's date.
                exeRightList = this.exeRightInfos?.Where(r => r.Date == dateToInt).ToList();
            }

            // A null exeRightInfos, for example while GetExeRightInfo is still loading, is treated
            // like no match.
            if (exeRightList == null || exeRightList.Count == 0)
            {
                this.DisplayPayout = false;
                return;
            }
            string exeStr = "";
            for (int i = 0; i < exeRightList.Count; i++)
            {
                DateTime exeTime = CovertStringToDatetime(exeRightList[i].Date.ToString());
                string info = string.Format("除权除息日：{0}年{1}月{2}日", exeTime.Year, exeTime.Month, exeTime.Day);
                // Per-share figures are stored in hundredths and divided by 100 for display, so a
                // stored 50 is shown as 0.5. Zero values are left out of the text.
                if (exeRightList[i].AllottedPS != 0)
                {
                    info = string.Format("{0}    送股：{1}", info, exeRightList[i].AllottedPS / 100.0);
                }

                if (exeRightList[i].BonusPS != 0)
                {
                    info = string.Format("{0}    派现：{1}", info, exeRightList[i].BonusPS / 100.0);
                }

                if (exeRightList[i].RationedPS != 0)
                {
                    // The rationing ratio and rationing price are both shown divided by 100, with
                    // the price using decimal division.
                    info = string.Format("{0}    配股方案：{1}配发{2}", info, exeRightList[i].RationedPS / 100.0, exeRightList[i].RationedPX / 100m);
                }
                exeStr += info;
                if (i != exeRightList.Count - 1)
                {
                    // The separator goes between entries only, not after the last one.
                    exeStr += "</p>";
                }
            }
            this.DisplayPayout = true;
            this.PayoutInfo = exeStr;
        }
        #endregion

        #region 除权除息

        /// <summary>
        /// 控制除权显示
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="date"></param>
        private async void GetExeRightInfo(string prodCode, string marketCode, DateTime date)
        {
            //控制除权显示
            this.exeRightInfos = null;
            // Clearing exeRightInfos and selectedIndexes first means clicks made while loading
            // find nothing and hide the popup.
            this.selectedIndexes = new List<int>();
            int size = StockChartProperties.GetKLineDataCount(this);
            try
            {
                // The quote request runs on a worker thread. The continuation is scheduled on the
                // calling synchronization context, so exeRightInfos is assigned on the UI thread.
                // If the request throws, task.Result rethrows in the continuation, the awaited
                // task faults, and the catch logs it while exeRightInfos stays null.
                await Task.Factory.StartNew<List<ExeRightInfo>>(() =>
                {
                    // Only one code is requested, so only the first result's array is used. A null
                    // response yields null rather than an exception.
                    return QuaberixContext.QuoteAdapter.GetExeRightsByDate(new List<QuoteCode> { new QuoteCode(prodCode, marketCode) }, date.ToDate())?.FirstOrDefault()?.ExeRightInfoArray;
                }).ContinueWith(task =>
                {
                    this.exeRightInfos = task.Result;
                }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "GetXRDRInfo", HSLogLevel.Error);
            }
        }
        #endregion

        #region 增加或隐藏

        /// <summary>
        /// 设置指定面板的标题边距
        /// </summary>
        public void SetPanelTitleMargin(int panelIndex, Thickness margin)
        {
            // An index at or beyond the panel count, or a missing chart, leaves every margin
            // unchanged.
            if (this.Chart == null || this.Chart.PanelsCollection.Count() <= panelIndex)
            {
                return;
            }
            ChartPanel chartPanel = this.Chart.GetPanelByIndex(panelIndex);
            chartPanel.TitleMargin = margin;
        }

        /// <summary>
        /// 显示/隐藏成本价线
        /// </summary>
        public void ToggleCostPriceLine()
        {
            if (this.costPriceLine != null)
            {
                // Shows the line when it is collapsed and hides it otherwise. When no cost price
                // line exists, the call does nothing.
                this.costPriceLine.ShowInternal(this.costPriceLine.LineVisibility == Visibility.Collapsed);
            }
        }
        #endregion
    }
}
