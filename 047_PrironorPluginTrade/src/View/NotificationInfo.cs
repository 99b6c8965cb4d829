/*
 * Holds one notification for the reminder window: time, title, message text, a don't-show flag,
 * and a window title built from the fund account. Title, Msg, ShowNotTip and WindowTitle raise
 * PropertyChanged only when their value actually changes, so bound views refresh on real edits.
 * Datetime is stored without notification. NotifyMessageView.ShowMsg creates these objects, and
 * NotifyMessageVM keeps them in MessageList.
 */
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
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;

namespace Prironor.Plugin.Trade.View
{
    public class NotificationInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// 属性改变委托
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 重载属性改变
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // With no handler attached, no event is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public NotificationInfo(string time, string title, string msg, bool showNtTip, string FundAccount)
        {
            this.Datetime = time;
            this.Title = title;
            this.Msg = msg;
            this.ShowNotTip = showNtTip;
            // The title is the localized "Reminder" text, then "--", then the account. For account
            // "123" this gives "<Reminder text>--123". A null account leaves only the trailing
            // "--".
            this.WindowTitle = ResourceUtility.LoadString("Reminder") + "--" + FundAccount;
        }
        /// <summary>
        /// 时间
        /// </summary>
        private string _datetime;

        public string Datetime
        {
            get { return _datetime; }
            // This setter raises no change event, so a later assignment does not refresh views
            // bound to Datetime.
            set { _datetime = value; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        private string _title;

        public string Title
        {
            get { return _title; }
            set
            {
                // The equality check keeps a repeated assignment of the same text from raising a
                // change event.
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// 内容
        /// </summary>
        private string _msg;

        public string Msg
        {
            get { return _msg; }
            set
            {
                if (_msg != value)
                {
                    _msg = value;
                    OnPropertyChanged("Msg");
                }
            }
        }
        /// <summary>
        /// 不再弹窗提示
        /// </summary>
        private bool _showNotTip;

        public bool ShowNotTip
        {
            get { return _showNotTip; }
            set
            {
                // The flag notifies only on an actual true/false change.
                if (_showNotTip != value)
                {
                    _showNotTip = value;
                    OnPropertyChanged("ShowNotTip");
                }
            }
        }

        /// <summary>
        /// 窗口标题
        /// </summary>
        private string _WindowTitle;
        public string WindowTitle
        {
            get { return _WindowTitle; }
            set
            {
                if (_WindowTitle != value)
                {
                    _WindowTitle = value;
                    OnPropertyChanged("WindowTitle");
                }
            }
        }
    }
}
