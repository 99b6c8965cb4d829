/*
 * Describes one column offered for export by pairing a display name with a property name and a
 * checked flag that a bound view can watch for changes.
 */
using System.ComponentModel;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 导出列设置
    /// </summary>
    public class ExportColumnModel : INotifyPropertyChanged
    {
        private bool itemChecked;
        private string colounName;
        private string propertyName;

        public bool ItemChecked
        {
            get
            {
                return itemChecked;
            }
            set
            {
                // The event fires only on a real change, so a binding that writes back the same
                // value does not trigger redundant notifications.
                if (itemChecked != value)
                {
                    itemChecked = value;
                    this.Notify($"ItemChecked");
                }
            }
        }

        public string ColumnName
        {
            get
            {
                return colounName;
            }
            set
            {
                // Unlike ItemChecked, this setter raises no PropertyChanged, so a bound view is
                // not told when the name changes later.
                colounName = value;
            }
        }

        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
                propertyName = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void Notify(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }
}
