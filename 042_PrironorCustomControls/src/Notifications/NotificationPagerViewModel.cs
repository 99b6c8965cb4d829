/*
 * View model for a pager over accumulated notifications. Each added notification is appended and
 * immediately becomes the current page, and the Up and Down commands step through the list without
 * wrapping. UpdateCurrentMsg pushes the current page's title, message, checkbox caption and
 * checkbox visibility into bindable properties. The "do not remind" tick is remembered per
 * notification type in NotTipByType, so paging to another item of the same type shows the same
 * state. ClearNotifications empties the list and the flags but leaves TotalCount and the displayed
 * text unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.Concurrent;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Notification = Prironor.CustomControls.Dialog.NotificationPrompt;
using System.Windows.Input;
using HSUCF.WPF.Core;

namespace Notifications
{
    internal class NotificationPagerViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private List<Notification> _notifications;

        /// <summary>
        /// Maps a notification type to whether its "do not remind" box is ticked; written whenever
        /// NotTip changes and read each time a page is shown.
        /// </summary>
        public ConcurrentDictionary<string, bool> NotTipByType;

        /// <summary>
        /// NotTip's setter uses this as the key, so it must be set before NotTip is assigned, which
        /// UpdateCurrentMsg does.
        /// </summary>
        private string _currentType;
        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        private string _currentMsg;
        public string CurrMsg
        {
            get
            {
                return _currentMsg;
            }
            set
            {
                if (_currentMsg != value)
                {
                    _currentMsg = value;
                    OnPropertyChanged("CurrMsg");
                }
            }
        }

        private int _currentIndex;
        public int CurrIndex
        {
            get
            {
                return _currentIndex;
            }
            set
            {
                if (_currentIndex != value)
                {
                    _currentIndex = value;
                    OnPropertyChanged("CurrIndex");
                }
            }
        }

        private int _totalCount;
        public int TotalCount
        {
            get
            {
                return _totalCount;
            }
            set
            {
                if (_totalCount != value)
                {
                    _totalCount = value;
                    OnPropertyChanged("TotalCount");
                }
            }
        }

        private string _checkBoxTip;
        public string CheckBoxTip
        {
            get
            {
                return _checkBoxTip;
            }
            set
            {
                if (_checkBoxTip != value)
                {
                    _checkBoxTip = value;
                    OnPropertyChanged("CheckBoxTip");
                }
            }
        }

        private bool _notTip;
        public bool NotTip
        {
            get
            {
                return _notTip;
            }
            set
            {
                if (_notTip != value)
                {
                    _notTip = value;
                    // Stores the flag before notifying, so a binding that writes NotTip also
                    // updates the per-type map.
                    UpdtNotTips(_currentType, _notTip);
                    OnPropertyChanged("NotTip");
                }
            }
        }

        private Visibility _notTipVisible;
        public Visibility NotTipVisible
        {
            get
            {
                return _notTipVisible;
            }
            set
            {
                if (_notTipVisible != value)
                {
                    _notTipVisible = value;
                    OnPropertyChanged("NotTipVisible");
                }
            }
        }

        public NotificationPagerViewModel()
        {
            _currentIndex = 0;
            _notifications = new List<Notification>();
            NotTipByType = new ConcurrentDictionary<string, bool>();
        }

        public void AddNotification(Notification ntf)
        {
            _notifications.Add(ntf);
            TotalCount = _notifications.Count;
            // Jumps to the newest item; after the third add, TotalCount is 3 and CurrIndex is 2.
            CurrIndex = TotalCount - 1;
            UpdateCurrentMsg(_notifications[CurrIndex]);
        }

        public void ClearNotifications()
        {
            CurrIndex = 0;
            NotTipByType.Clear();
            _notifications.Clear();
        }

        public ICommand UpCommand
        {
            get
            {
                // A new RelayCommand is built on every get, and each one wraps the same handler.
                return new RelayCommand(UpCommandExecute);
            }
        }

        public ICommand DownCommand
        {
            get
            {
                return new RelayCommand(DownCommandExecute);
            }
        }

        private void UpCommandExecute()
        {
            // Stops at the first item rather than wrapping to the end.
            if (CurrIndex == 0)
            {
                return;
            }

            CurrIndex--;
            UpdateCurrent(CurrIndex);
        }

        private void DownCommandExecute()
        {
            // Stops at the last item; with 3 notifications, index 2 does nothing.
            if (CurrIndex >= _notifications.Count - 1)
            {
                return;
            }
            CurrIndex++;
            UpdateCurrent(CurrIndex);
        }

        private void UpdateCurrent(int idx)
        {
            if (idx < 0 || idx >= _notifications.Count)
            {
                return;
            }

            UpdateCurrentMsg(_notifications[idx]);
        }

        private void UpdateCurrentMsg(Notification ntf)
        {
            _currentType = ntf.Type;
            // MtNtfTilte reads _currentIndex, so CurrIndex must already be updated; index 1 of 3
            // gives the prefix "(2 / 3) ".
            Title = MtNtfTilte() + ntf.Title;
            CurrMsg = ntf.Msg;
            CheckBoxTip = ResourceUtility.LoadString("Mt.CustomControls.LanNotificationWindowCheckBoxTip") + ntf.Title;

            bool tip = false;
            // On a miss, TryGetValue sets tip to false, so a type never recorded shows unticked.
            NotTipByType.TryGetValue(ntf.Type, out tip);
            // Goes through NotTip's setter, so a changed value is written back into NotTipByType
            // under the type just set above.
            NotTip = tip;
            // Hidden rather than Collapsed keeps the checkbox's space in the layout.
            NotTipVisible = ntf.ShowNotTip ? Visibility.Visible : Visibility.Hidden;
        }

        private string MtNtfTilte()
        {
            // A lone notification gets no counter prefix.
            if (_notifications.Count <= 1)
            {
                return string.Empty;
            }
            return string.Format("({0} / {1}) ", _currentIndex + 1, _notifications.Count);
        }

        private void UpdtNotTips(string type, bool ntip)
        {
            bool value;
            // Adds the flag for a new type or overwrites an existing one; TryUpdate succeeds only
            // if the stored value is still the one just read.
            if (NotTipByType.TryGetValue(type, out value))
            {
                NotTipByType.TryUpdate(type, ntip, value);
            }
            else
            {
                NotTipByType.TryAdd(type, ntip);
            }
        }
    }
}
