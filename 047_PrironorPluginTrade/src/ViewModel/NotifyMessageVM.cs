/*
 * The single shared view model behind the notification window. AddMsg raises the private Msg
 * event, whose only handler is attached in the private constructor and appends to MessageList. The
 * list holds at most 30 entries and drops the oldest first. NotShow holds the don't-show-again
 * choice bound from the window, and ClearMsg empties the list.
 */
using System;
using System.Collections.ObjectModel;

using Prironor.Common.Utilities;
using Prironor.Log;
using Prironor.Plugin.Trade.View;
namespace Prironor.Plugin.Trade.ViewModel
{
    public class NotifyMessageVM : ViewModelBase
    {
        /// <summary>
        /// 访问单例
        /// </summary>

        private static NotifyMessageVM _self = new NotifyMessageVM();
        /// <summary>
        /// _self is created when the type is initialized, so this normally returns that same
        /// instance. The null branch creates one only if the field is empty.
        /// </summary>
        public static NotifyMessageVM GetInstance()
        {
            if (_self == null)
                _self = new NotifyMessageVM();
            return _self;
        }
        /// <summary>
        /// 构造输入实例
        /// </summary>
        private NotifyMessageVM() {
            // Because the constructor is private and Msg is private, this is the only handler on
            // Msg.
            Msg += AddNotificationInfo;
        }

        /// <summary>
        /// 数据列表
        /// </summary>
        private ObservableCollection<NotificationInfo> _values = new ObservableCollection<NotificationInfo>();
        public ObservableCollection<NotificationInfo> Values
        {
            get { return _values; }
            set
            {
                _values = value;
                OnPropertyChanged("Values");
            }
        }

        /// <summary>
        /// 添加列表值
        /// </summary>
        /// <param name="notificationInfo"></param>
        public void AddMsg(NotificationInfo notificationInfo)
        {
            // Raising the event rather than adding directly sends every message through
            // AddNotificationInfo and its size cap.
            Msg?.Invoke(notificationInfo);
        }


        /// <summary>
        /// 消息提示
        /// </summary>
        private event Action<NotificationInfo> Msg;

        /// <summary>
        /// 添加消息事件
        /// </summary>
        /// <param name="notificationInfo"></param>
        private void AddNotificationInfo(NotificationInfo notificationInfo)
        {
            // Example: at 30 entries, a new message removes index 0 and appends, so the count
            // stays 30 and the list runs oldest to newest.
            if (MessageList.Count<30)
            {
                MessageList.Add(notificationInfo);
            }
            else
            {
                MessageList.RemoveAt(0);
                MessageList.Add(notificationInfo);
            }

        }
        /// <summary>
        /// 清空列表
        /// </summary>
        public void ClearMsg()
        {
            MessageList.Clear();
        }

        /// <summary>
        /// 是否不再提示
        /// </summary>
        private bool _NotShow;
        public bool NotShow
        {
            get { return _NotShow; }
            set
            {
                // The setter raises PropertyChanged even when the value is unchanged.
                _NotShow = value;
                OnPropertyChanged("NotShow");
            }
        }

        /// <summary>
        /// 显示列表
        /// </summary>
        private ObservableCollection<NotificationInfo> _MessageList = new ObservableCollection<NotificationInfo>();
        public ObservableCollection<NotificationInfo> MessageList {
            get { return _MessageList; }
            set
            {
                // Replacing the collection raises a change event so bindings switch to the new
                // list, but handlers attached to the old collection stay with the old one.
                _MessageList = value;
                OnPropertyChanged("MessageList");
            }
        }

    }
}
