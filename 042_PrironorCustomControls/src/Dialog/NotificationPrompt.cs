/*
 * Holds one notification's type, title, message text and a flag, and raises PropertyChanged when
 * the title, message or flag changes to a different value so bound views can refresh. Type is
 * stored without any notification.
 */
using System;
using System.ComponentModel;

namespace Prironor.CustomControls.Dialog
{
    /// <summary>
    /// 提示消息
    /// </summary>
    public class NotificationPrompt : INotifyPropertyChanged
    {
        /// <summary>
        /// Assigns through the property setters; no handler can be attached yet, so none of these
        /// assignments raises PropertyChanged.
        /// </summary>
        public NotificationPrompt(string type,string title,string msg,bool showNtTip)
        {
            this.Type = type;
            this.Title = title;
            this.Msg = msg;
            this.ShowNotTip = showNtTip;
        }
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null propertyName, the default, is read by WPF bindings as a change to every property
        /// of the object.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName=null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        private string _type;
        /// <summary>
        /// 提示邮件类型
        /// </summary>
        public string Type
        {
            get{
                return _type;
            }
            // No PropertyChanged is raised here, so anything bound to Type keeps its old value if
            // Type changes after construction.
            set
            {
                _type = value;
            }
        }

        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // String inequality is by value, so assigning an equal string raises no event.
                if (_title!=value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        private string _msg;
        public string Msg
        {
            get
            {
                return _msg;
            }
            set
            {
                if (_msg != value)
                {
                    _msg = value;
                    OnPropertyChanged("Msg");
                }
            }
        }

        private bool _showNotTip;
        /// <summary>
        /// 是否显示每次显示提醒
        /// </summary>
        public bool ShowNotTip
        {
            get{
                return _showNotTip;
            }
            set{
                // Only a real flip between true and false raises ShowNotTip's notification.
                if (_showNotTip!=value)
                {
                    _showNotTip = value;
                    OnPropertyChanged("ShowNotTip");
                }
            }
        }
    }
}
