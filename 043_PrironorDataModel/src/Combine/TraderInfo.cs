using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;
using HSUCF.WPF.Core;

namespace Prironor.DataModel.Combine
{
    /// <summary>
    /// TraderInfo class is a data model reflecting the trader interfaces configured in the database.This class inherited from INotifyPropertyChanged.
    /// </summary>
    public class TraderInfo : INotifyPropertyChanged
    {
        #region publich members
        /// <summary>
        /// Only ForegroundColor, Value, IsCheck and ItemWidth raise this event; TraderID, Name and
        /// ItemCheckedCommand change without notifying bindings.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the foreground color.
        /// </summary>
        public Brush ForegroundColor
        {
            get => mForegroundColor;
            set
            {
                mForegroundColor = value;
                // The event fires on every set, even when the new value equals the old one.
                NotifyPropertyChanged("ForegroundColor");
            }
        }

        /// <summary>
        /// Gets or sets the trader Id.
        /// </summary>
        public string TraderID { get; set; }

        /// <summary>
        /// Gets or sets the name of the trader.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the corresponding value to the name.This value could be the instance Id of the interface.
        /// </summary>
        public string Value
        {
            get => mValue;
            set
            {
                mValue = value;
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Gets or sets whether the trader interface is checked or not.
        /// </summary>
        public bool IsCheck
        {
            get => misCheck;
            set
            {
                misCheck = value;
                NotifyPropertyChanged("IsCheck");
            }
        }

        /// <summary>
        /// Gets or sets the item width.
        /// </summary>
        public double ItemWidth
        {
            get => mItemWidth;
            set
            {
                mItemWidth = value;
                NotifyPropertyChanged("ItemWidth");
            }
        }

        /// <summary>
        /// Gets the command to invoked when the trader interface is checked or not.
        /// </summary>
        public ICommand ItemCheckedCommand { get; set; }

        /// <summary>
        /// Gets the command to invoke when the item drag event occured.
        /// </summary>
        public ICommand ItemDragDeltaCommand => new RelayCommand<object>((e) =>
                                                                         {
                                                                             // Only an ExCommandParameter carrying
                                                                             // DragDeltaEventArgs resizes the item; any other
                                                                             // parameter is ignored.
                                                                             if (e is ExCommandParameter EcmdParams)
                                                                             {
                                                                                 var drag = EcmdParams.EventArgs as System.Windows.Controls.Primitives.DragDeltaEventArgs;
                                                                                 if (drag != null)
                                                                                 {
                                                                                     // The horizontal change is added to the current
                                                                                     // width, so the width tracks the drag, e.g. 180 + 15
                                                                                     // = 195.
                                                                                     double Dis = ItemWidth + drag.HorizontalChange;
                                                                                     // A width outside 60 to 200 is dropped whole rather
                                                                                     // than clamped, so 190 + 20 = 210 leaves the width
                                                                                     // at 190 instead of setting 200.
                                                                                     if (Dis >= 60
                                                                                         && Dis <= 200)
                                                                                     {
                                                                                         ItemWidth = Dis;
                                                                                     }
                                                                                 }
                                                                             }
                                                                         });

        #endregion
        /// <summary>
        /// default constructor.
        /// </summary>
        public TraderInfo()
        {
            // Each instance gets its own brush, so changing one item's color leaves the others
            // untouched.
            mForegroundColor = new SolidColorBrush(Color.FromRgb(246, 166, 35));
            // The starting width of 180 lies inside the 60 to 200 range the drag command allows.
            mItemWidth = 180;
        }

        #region private members
        private Brush mForegroundColor;
        private string mValue;
        private bool misCheck;
        private double mItemWidth;
        #endregion

        #region private methods

        /// <summary>
        /// Raises the PropertyChanged event for the supplied property.
        /// </summary>
        /// <param name="PropertyName">The name of the property upon which PropertyChanged event is raised.</param>
        private void NotifyPropertyChanged(string PropertyName)
        {
            // Nothing happens while no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
        }
        #endregion
    }
}
