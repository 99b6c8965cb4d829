/*
 * Shows a popup for each quote monitoring signal while the control is loaded and AutoNotify is on.
 * On Loaded it hooks the adapter's OnMonitoringSignalPublished event, then starts a worker thread
 * that waits ten seconds before subscribing the signals built from the saved warn-remind
 * configuration. On Unloaded it only unhooks the event. The title and content of each popup are
 * built on the UI thread through the Dispatcher.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情提醒通知
    /// </summary>
    public class QuaberixQuoteNotification : ComponentBase
    {
        /// <summary>
        /// 是否自动弹出窗口通知
        /// </summary>
        public static readonly DependencyProperty AutoNotifyProperty =
            DependencyProperty.Register("AutoNotify", typeof(bool), typeof(QuaberixQuoteNotification), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false, so no popup appears unless this is set.
        /// </summary>
        [Description("是否自动弹出窗口通知")]
        public bool AutoNotify
        {
            get { return (bool)GetValue(AutoNotifyProperty); }
            set { SetValue(AutoNotifyProperty, value); }
        }

        static QuaberixQuoteNotification()
        {
            // Makes WPF look up this control's default style by its own type instead of
            // ComponentBase's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteNotification), new FrameworkPropertyMetadata(typeof(QuaberixQuoteNotification)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Loaded and Unloaded are re-attached each time the template is applied; a repeated apply
            // replaces the earlier handlers rather than adding more.
            Loaded -= QuaberixQuoteNotification_Loaded;
            Loaded += QuaberixQuoteNotification_Loaded;
            Unloaded -= QuaberixQuoteNotification_Unloaded;
            Unloaded += QuaberixQuoteNotification_Unloaded;
        }

        public QuaberixQuoteNotification()
        {

        }

        /// <summary>
        /// 接收提醒消息并弹出提醒窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="monitorData"></param>
        private void QuaberixMonitoringSignalPublished(object sender, MonitoringSignal monitorData)
        {
            // AutoNotify is read when the queued callback runs at ApplicationIdle priority, not
            // when the signal arrives, so clearing it before then also suppresses the popup.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (!this.AutoNotify)
                {
                    return;
                }
                string title = monitorData.ProdName;
                // The title starts as the product name and gets a suffix only for StareField 31 or
                // 20038; any other value leaves the bare product name.
                if (31 == monitorData.StareField)
                {
                    title += "价格已达到提醒值";
                }
                else if (20038 == monitorData.StareField)
                {
                    title += "交易状态发生变化";
                }
                string remindContent = QuaberixWarnRemindHelper.GetMonitoringMessage(monitorData);
                HsNotification.Show(title, remindContent, RectType.MiddlePopUp);
                
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }


        private void SubscribeMonitoringSignal()
        {
            // Any exception while loading the configuration or subscribing is caught and
            // discarded, so a failure leaves no subscription and no report.
            try
            {
                // Gathers the subscriptions from every saved config so they go out in a single Add
                // call with this control as owner; a null config list subscribes nothing.
                List<MonitoringSignal> subList = new List<MonitoringSignal>();
                //上次保存数据
                List<WarnRemindConfigVM> warnRemindConfigVMs = QuaberixWarnRemindHelper.LoadXmlWarnRemindConfig();
                if (warnRemindConfigVMs != null)
                {
                    foreach (var model in warnRemindConfigVMs)
                    {
                        subList.AddRange(QuaberixWarnRemindHelper.GetSubscribeList(model));
                    }

                    QUABERIX.Core.QuaberixContext.QuoteAdapter.MonitoringSignal.SubscribeSignalByCode(subList, this, QUABERIX.Common.Models.SubscribeType.Add);
                }
            }
            catch (Exception ex)
            {
            }
        }        

        private void QuaberixQuoteNotification_Loaded(object sender, RoutedEventArgs e)
        {
            // If MonitoringSignal is null at load time, neither the event hook nor the delayed
            // subscription happens.
            if (QuaberixContext.QuoteAdapter.MonitoringSignal != null)
            {
                // Removing before adding keeps one handler after repeated Loaded events; the
                // removal matches because delegates compare equal by target and method.
                QuaberixContext.QuoteAdapter.MonitoringSignal.OnMonitoringSignalPublished -= new OnMonitoringSignalPublishedEventHandler(QuaberixMonitoringSignalPublished);
                QuaberixContext.QuoteAdapter.MonitoringSignal.OnMonitoringSignalPublished += new OnMonitoringSignalPublishedEventHandler(QuaberixMonitoringSignalPublished);
                // Each Loaded event starts its own thread, so the ten-second wait does not block
                // the UI thread.
                Thread thread = new Thread(SubscribeMonitoringSignalDelay);
                thread.Start();
            }
        }

        private void QuaberixQuoteNotification_Unloaded(object sender, RoutedEventArgs e)
        {
            if (QuaberixContext.QuoteAdapter.MonitoringSignal != null)
            {
                // Only the event is detached; signals subscribed earlier are not removed here.
                QuaberixContext.QuoteAdapter.MonitoringSignal.OnMonitoringSignalPublished -= new OnMonitoringSignalPublishedEventHandler(QuaberixMonitoringSignalPublished);
            }
        }

        private void SubscribeMonitoringSignalDelay()
        {
            Thread.Sleep(10000);
            this.SubscribeMonitoringSignal();
        }
    }
}
