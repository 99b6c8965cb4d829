/*
 * Keeps a list of notifications and pages through them for a notice window, showing one at a time.
 * SyncUI copies the current item's fields into bindable properties, and CurrIndex selects which
 * item that is. The constructor loads client notices from ClientService and passes each one
 * through AddMsg, which appends it and jumps to the newest. The Up and Down commands move
 * CurrIndex one step and show the item there. ClearMsg empties the lists and resets the index, but
 * it leaves the displayed properties and TotalCount as they were.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.View;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class NotifyMessageVM : INotifyPropertyChanged
    {
        /// <summary>
        /// This single instance is built when the type is first used, so its constructor's
        /// ClientService calls run at that moment. GetInstance always returns this same object.
        /// </summary>
        private static NotifyMessageVM instance = new NotifyMessageVM();

        /// <summary>
        /// Backing delegate for the PropertyChanged event. The add and remove accessors below
        /// update it with compare-exchange loops.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        private string _dateTime; //时间

        private string _title; //标题

        private string _msg; //当前消息

        private int _currentIndex = 0; //当前消息索引

        private int _totalCount; //当前消息总数

        private string _checkBoxTip; //提示框

        private string _numInfo; //消息条数信息

        private bool _isNotShow = false;

        private string _windowTite;

        private List<NotificationInfo> _notificationInfoList;

        /// <summary>
        /// Private accessor that AddMsg, ClearMsg, ShowMsg, GetNumInfo and the paging commands all
        /// use.
        /// </summary>
        private List<NotificationInfo> Notifications
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _notificationInfoList;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _notificationInfoList = value;
            }
        }

        /// <summary>
        /// Public concurrent dictionary keyed by string. In this class it is only created and then
        /// emptied by ClearMsg.
        /// </summary>
        public ConcurrentDictionary<string, bool> NotTipColl;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotifyMessageVM()
        {
            // Notifications and NotTipColl must be created before the loop below, because AddMsg
            // reads Notifications straight away.
            _currentIndex = 0;

            //默认不显示
            NotShow = false;

            // This is only the default title, because AddMsg overwrites WindowTitle with each
            // notice it adds.
            WindowTitle = ResourceUtility.LoadString("StrAccurateNotice");

            //消息提醒赋值
            Notifications = new List<NotificationInfo>();

            NotTipColl = new ConcurrentDictionary<string, bool>();
            var collUser = ClientService.GetInstance().GetOprUsers();
            var clients = ClientService.GetInstance().GetClientNotice(collUser);
            foreach (var item in clients)
            {
                // The date and time are joined with a single space, so a Date of "D" and a Time of
                // "T" become "D T".
                AddMsg(new NotificationInfo(string.Format("{0} {1}", item.Date, item.Time), item.Title, item.Content, true, item.FundAccount));
            }
        }

        public string DateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dateTime;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setters compare with the old value first, so only real changes raise
                // PropertyChanged. Strings are compared by value.
                if (_dateTime != value)
                {
                    _dateTime = value;
                    OnPropertyChanged("DateTime");
                }
            }
        }

        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _title;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public string CurrMsg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _msg;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_msg != value)
                {
                    _msg = value;
                    OnPropertyChanged("CurrMsg");
                }
            }
        }

        /// <summary>
        /// Zero-based position in Notifications. GetNumInfo shows it to the user as one-based.
        /// </summary>
        public int CurrIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _currentIndex;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_currentIndex != value)
                {
                    _currentIndex = value;
                    OnPropertyChanged("CurrIndex");
                }
            }
        }

        public int TotalCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _totalCount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_totalCount != value)
                {
                    _totalCount = value;
                    OnPropertyChanged("TotalCount");
                }
            }
        }

        public string CheckBoxTip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _checkBoxTip;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_checkBoxTip != value)
                {
                    _checkBoxTip = value;
                    OnPropertyChanged("CheckBoxTip");
                }
            }
        }

        public string Numinfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _numInfo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_numInfo != value)
                {
                    _numInfo = value;
                    OnPropertyChanged("Numinfo");
                }
            }
        }

        public bool NotShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isNotShow;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_isNotShow != value)
                {
                    _isNotShow = value;
                    OnPropertyChanged("NotShow");
                }
            }
        }

        public string WindowTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _windowTite;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_windowTite != value)
                {
                    _windowTite = value;
                    OnPropertyChanged("WindowTitle");
                }
            }
        }

        #region Public Method

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NotifyMessageVM GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 添加消息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddMsg(NotificationInfo msg)
        {
            // Adding always moves the view to the newest item. With 2 items already in the list,
            // TotalCount becomes 3 and CurrIndex becomes 2, and SyncUI then shows "3/3".
            Notifications.Add(msg);
            TotalCount = Notifications.Count;
            CurrIndex = TotalCount - 1;
            WindowTitle = msg.WindowTitle;
            SyncUI(Notifications[CurrIndex]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearMsg()
        {
            // The index goes back to 0, but TotalCount and the shown texts keep their last values
            // until the next AddMsg.
            CurrIndex = 0;
            NotTipColl.Clear();
            Notifications.Clear();
        }

        #endregion Public Method

        #region Private Method

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMsg(int index)
        {
            // An out-of-range index is ignored, so the previous notice stays on screen.
            if (index < 0 || index >= Notifications.Count)
            {
                return;
            }
            SyncUI(Notifications[index]);
        }

        /// <summary>
        /// 同步UI
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncUI(NotificationInfo ntifyInfo)
        {
            // GetNumInfo reads CurrIndex rather than the item passed in. Callers must therefore
            // set CurrIndex before calling SyncUI, as AddMsg and both paging commands do.
            DateTime = ntifyInfo.Datetime;
            Title = ntifyInfo.Title;
            Numinfo = GetNumInfo();
            CurrMsg = ntifyInfo.Msg;
            WindowTitle = ntifyInfo.WindowTitle;
            // The checkbox hint is a localized prefix followed by the notice title.
            CheckBoxTip = ResourceUtility.LoadString("stringDonote") + ntifyInfo.Title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetNumInfo()
        {
            // No counter text appears for zero or one notice. With CurrIndex 1 and 4 notices, the
            // result is "2/4".
            if (Notifications.Count <= 1)
            {
                return string.Empty;
            }
            return string.Format("{0}/{1}", CurrIndex + 1, Notifications.Count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // The null-conditional operator reads the delegate once, so a handler removed on
            // another thread mid-call cannot cause a null invoke.
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Private Method

        #region public CommondSet

        public ICommand UpCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each read of the property builds a new RelayCommand around ProVite.
                return new RelayCommand(ProVite);
            }
        }

        public ICommand DownCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(NextInvite);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // The loop combines the new handler with a snapshot of the current delegate.
                // CompareExchange installs the result only if the field still holds that snapshot;
                // otherwise it retries with the newer value.
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler comparedTo;
                do
                {
                    comparedTo = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(comparedTo, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this._propertyChanged, value2, comparedTo);
                }
                while (handler != comparedTo);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler comparedTo;
                do
                {
                    comparedTo = handler;
                    // Same retry pattern as add, but it removes the handler from the snapshot
                    // instead of combining it.
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(comparedTo, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this._propertyChanged, value2, comparedTo);
                }
                while (handler != comparedTo);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProVite()
        {
            // Stops at the first notice, so CurrIndex never goes below 0.
            if (CurrIndex == 0)
            {
                return;
            }
            CurrIndex--;
            ShowMsg(CurrIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NextInvite()
        {
            // Stops at the last notice. With an empty list, Count - 1 is -1, so CurrIndex 0
            // returns immediately.
            if (CurrIndex >= Notifications.Count - 1)
            {
                return;
            }
            CurrIndex++;
            ShowMsg(CurrIndex);
        }

        #endregion public CommondSet
    }
}
