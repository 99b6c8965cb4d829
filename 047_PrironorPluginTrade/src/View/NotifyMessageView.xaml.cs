/*
 * A window that lists reminder notifications from the shared NotifyMessageVM instance. Client
 * notices from ClientService are moved onto the UI dispatcher and added through ShowMsg when they
 * carry a fund account. Closing the window only hides it. At that point the view model's
 * don't-show-again choice is copied into NotShow, and from then on each ShowMsg hides the window
 * after adding. The event-aggregator subscription follows the window's Loaded and Unloaded events.
 */
#region using

using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;

#endregion using

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// NotifyMessageView.xaml 的交互逻辑
    /// </summary>
    public partial class NotifyMessageView : HsWindow
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public NotifyMessageView()
        {
            // The view model is a singleton, so every instance of this window shares one message
            // list.
            this.messageVM = NotifyMessageVM.GetInstance();
    
            InitializeComponent();
            this.DataContext = this.messageVM;

            ClientService.GetInstance().RtnNoticeNotify -= OnClientNotice;
            ClientService.GetInstance().RtnNoticeNotify += OnClientNotice;
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="msg"></param>
        public void ShowMsg(string time,string title, string msg, string FundAccount, bool showNotTip = true)
        {
            // The message is always added to the list. NotShow only decides whether the window is
            // hidden afterwards; this method never shows it.
            this.messageVM.AddMsg(new NotificationInfo(time, title, msg, showNotTip, FundAccount));
            if (NotShow)
            {
                Hide();
            }
        }


       public void OnClientNotice(RspClientNotice notice)
       {
            // BeginInvoke queues the work on the application dispatcher, so the bound collection
            // is only changed on the UI thread.
            Application.Current.Dispatcher.BeginInvoke(new Action( ()=> {

            // Notices with an empty or whitespace fund account are dropped. The time shown is the
            // date and time joined by a space.
            if (!string.IsNullOrWhiteSpace(notice.FundAccount))
            ShowMsg(string.Format("{0} {1}", notice.Date, notice.Time), notice.Title, notice.Content, notice.FundAccount,false);

         
            }));

        }


        #region  成员

        NotifyMessageVM messageVM;

        #endregion

        #region 方法
        #region 窗口关闭
        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotifyMessageView_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window object alive, so hiding replaces closing and
            // the window can be shown again.
            e.Cancel = true;
            Hide();
            CloseEvent();
        }
        #endregion

        #region 窗口加载完成
        private void NotifyMessageView_Loaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Subscribe(this);
        }
        #endregion

        #region 窗口卸载完成
        private void NotifyMessageView_Unloaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }
        #endregion

        #region 关闭
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            Hide();
            CloseEvent();
        }
        #endregion

        #region 是否不再显示
        /// <summary>
        /// A local copy of the view model's flag. It starts false and is refreshed only in
        /// CloseEvent.
        /// </summary>
        private bool NotShow = false;

        /// <summary>
        /// 窗口关闭
        /// </summary>
        void CloseEvent()
        {
            // The flag is read only here, so ticking the option takes effect from the next close
            // onward.
            NotShow = this.messageVM.NotShow;

            if (Owner != null)
            {
                // Gives activation and focus back to the owner window after this one hides.
                Owner.Activate();
                Owner.Focus();
            }
        }
        #endregion
    }
    #endregion
}
