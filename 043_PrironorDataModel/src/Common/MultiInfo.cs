/*
 * Holds bindable state for an account entry: a selection flag, a chosen server configuration, a
 * server list, a typed account, a password and a delete command. Four setters raise
 * PropertyChanged so that bound controls refresh. Each takes its property name from a
 * KLineConstHelper constant, so that constant must equal the property's name for a binding to
 * update.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Prironor.DataModel.KLines;

namespace Prironor.DataModel.Common
{
    public class MultiInfo : INotifyPropertyChanged
    {
        public void NotifyPropertyChange(String propertyName)
        {
            // With no subscribers the event is null, so raising it without this check would throw
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private bool _IsAccChecked;
        /// <summary>
        /// 是否被选中
        /// </summary>
        public bool IsAccChecked
        {
            get { return _IsAccChecked; }
            set
            {
                // The setter raises even when the value is unchanged, so assigning the same bool
                // still notifies listeners.
                _IsAccChecked = value;
                NotifyPropertyChange(KLineConstHelper.Value_IsAccChecked);
            }
        }

        /// <summary>
        /// 服务器配置
        /// </summary>
        private ServerConfig _SvrConfig;

        public ServerConfig SvrConfig
        {
            get { return _SvrConfig; }
            set { _SvrConfig = value; NotifyPropertyChange(KLineConstHelper.Value_SvrConfig); }
        }
        /// <summary>
        /// 服务器配置
        /// </summary>
        private ObservableCollection<ServerConfig> _SvrConfigList;

        public ObservableCollection<ServerConfig> SvrConfigList
        {
            get { return _SvrConfigList; }
            // No notification is raised here, so replacing the collection goes unseen by existing
            // bindings, although adding or removing items still raises CollectionChanged.
            set { _SvrConfigList = value;}
        }
        /// <summary>
        /// 输入的交易账号
        /// </summary>

        private String _InputAccount;
        public String InputAccount
        {
            get { return _InputAccount; }
            set { _InputAccount = value; NotifyPropertyChange(KLineConstHelper.Value_InputAccount); }
        }
        /// <summary>
        /// 密码
        /// </summary>
        private String _AccPwd;
        public String AccPwd
        {
            get { return _AccPwd; }
            set { _AccPwd = value; NotifyPropertyChange(KLineConstHelper.Value_AccPwd); }
        }
        /// <summary>
        /// 删除账户
        /// </summary>
        private ICommand _AccDelete;

        public ICommand AccDelete
        {
            get { return _AccDelete; }
            set { _AccDelete = value;}
        }
    }
} 
