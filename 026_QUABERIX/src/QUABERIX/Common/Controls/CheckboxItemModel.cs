/*
 * Holds one checkable entry for a multi-select list. IsChecked and Content are stored through the
 * base class's GetValue/SetValue calls. Value is a plain field, so assigning it makes no
 * base-class call.
 */
using HSUCF.WPF.Core;

namespace QUABERIX.Common.Controls
{
    public class CheckboxItemModel:ViewModelBase
    {
        public CheckboxItemModel(bool? isChecked, string content,string value)
        {
            IsChecked = isChecked;
            Content = content;
            Value = value;
        }

        #region -- IsChecked

        /// <summary>
        /// Nullable. Consumers read null as unchecked through GetValueOrDefault.
        /// </summary>
        public bool? IsChecked
        {
            get { return GetValue(() => IsChecked); }
            set { SetValue(() => IsChecked, value); }
        }
        #endregion

        #region -- Content

        public string Content
        {
            get { return GetValue(() => Content); }
            set { SetValue(() => Content, value); }
        }

        #endregion

        private string _value;

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
