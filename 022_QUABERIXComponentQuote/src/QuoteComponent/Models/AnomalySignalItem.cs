/*
 * Holds one selectable anomaly signal entry as a view model with a display name, a checked flag, a
 * numeric type and its signal key, each kept in base class storage rather than in backing fields.
 */
using System;

using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;


namespace QuoteComponent.Models
{
    /// <summary>
    /// 自定义异常信号
    /// </summary>
    internal class AnomalySignalItem : ViewModelBase
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            // The lambda passed to GetValue and SetValue identifies this property to the base
            // class, so each property reads and writes its own stored value.
            get { return GetValue<string>(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 是否选中
        /// </summary>        
        public bool IsChecked
        {
            get { return GetValue<bool>(() => IsChecked); }
            set { SetValue(() => IsChecked, value); }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public int Type
        {
            get { return GetValue<int>(() => Type); }
            set { SetValue(() => Type, value); }
        }

        /// <summary>
        /// 信号Key
        /// </summary>
        public AnomalySignalKey AnomalySignalKey
        {
            get { return GetValue<AnomalySignalKey>(() => AnomalySignalKey); }
            set { SetValue(() => AnomalySignalKey, value); }
        }
    }
}
