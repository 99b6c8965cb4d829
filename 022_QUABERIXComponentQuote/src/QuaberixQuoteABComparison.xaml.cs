/*
 * Handles three button commands of the AB comparison component and re-subscribes quotes it already
 * tracks. Each command handler first runs its action through OpenMakeKline or SubOrUnsubQuote and
 * then records a DataClick behavior entry tagged with the current code. ReSubQuote reads the
 * shared startQuoteList and startIndiQoteList fields and subscribes every entry again for this
 * component.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using QUABERIX.Common.Models.Quote;
using HSUCF.Log;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    ///  AB比组件
    /// </summary>
    public partial class QuaberixQuoteABComparison : QUABERIX.Core.ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 命令执行逻辑

        /// <summary>
        /// 生成K线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MakeKlineExecute(object sender, RoutedEventArgs e)
        {
            // Passes true here and false in the product-selection handler, so both commands share
            // one routine. The behavior entry is written only after this call returns. If
            // currentCode is null, both parts are null and CtroName becomes ".".
            OpenMakeKline(true);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.DataClick,
                new KeyValuePair<string, object>(Constants.BehaviorFunctionName, "aboMakeKLineCmd_Executed"),
                new KeyValuePair<string, object>("CtroName", $"{currentCode?.ProdCode }.{currentCode?.MarketCode}"));
        }

        /// <summary>
        /// 选品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectQuoteCodeExecute(object sender, RoutedEventArgs e)
        {
            // Uses the same routine as K-line generation, but with false. The recorded entry
            // differs only in its function-name value.
            OpenMakeKline(false);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.DataClick,
                new KeyValuePair<string, object>(Constants.BehaviorFunctionName, "aboSelectQuoteCodeCmd_Executed"),
                new KeyValuePair<string, object>("CtroName", $"{currentCode?.ProdCode }.{currentCode?.MarketCode}"));
        }

        /// <summary>
        /// 订阅行情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SubQuoteExecute(object sender, RoutedEventArgs e)
        {
            // Passes false to SubOrUnsubQuote. The entry is recorded after that call returns.
            SubOrUnsubQuote(false);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.DataClick,
                new KeyValuePair<string, object>(Constants.BehaviorFunctionName, "subQuoteCmd_Executed"),
                new KeyValuePair<string, object>("CtroName", $"{currentCode?.ProdCode }.{currentCode?.MarketCode}"));
        }
        #endregion

        #region 私有方法
        
        /// <summary>
        /// 再次订阅行情
        /// </summary>
        private void ReSubQuote()
        {
            // Quote entries are subscribed before indicator entries. Empty lists subscribe
            // nothing, and duplicate entries are subscribed once per occurrence.
            foreach (var item in startQuoteList)
            {
                QuoteUtil.SyncSubscribeQuote(this, item.ProdCode, item.Mic);
            }
            // Indicator entries supply the same ProdCode and Mic pair as the quote entries.
            foreach (var item in startIndiQoteList)
            {
                QuoteUtil.SyncSubscribeQuote(this, item.ProdCode, item.Mic);
            }
        }

        #endregion
    }
}
