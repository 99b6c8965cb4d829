/*
 * Holds one combination's settings: two doubles, Open and Close, plus automation flags, a withdraw
 * time, an auto limit and a save-first flag. It notifies bound listeners through
 * INotifyPropertyChanged. Each backed setter stores the value and then raises PropertyChanged with
 * the property's name, even when the new value equals the old one. CombId and PriorityWay are
 * auto-properties, so changing them raises no notification.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    public class CombConfigInfo:INotifyPropertyChanged
    {
        public string CombId { get; set; }
        private double _open;
        public double Open
        {
            get
            {
                return _open;
            }
            set
            {
                _open = value;
                RaiseChange("Open");
            }
        }
        private double _close;
        public double Close
        {
            get
            {
                return _close;
            }
            set
            {
                _close = value;
                RaiseChange("Close");
            }
        }

        private bool _isauto;
        public bool IsAuto
        {
            get
            {
                return _isauto;
            }
            set
            {
                _isauto = value;
                RaiseChange("IsAuto");
            }
        }

        private bool _isautowithdraw;
        public bool IsAutoWithDraw
        {
            get
            {
                return _isautowithdraw;
            }
            set
            {
                _isautowithdraw = value;
                RaiseChange("IsAutoWithDraw");
            }
        }

        /// <summary>
        /// WithDrawTime is unsigned, so it starts at 0 and can never be negative.
        /// </summary>
        private uint _withdrawtime = 0;
        public uint WithDrawTime
        {
            get
            {
                return _withdrawtime;
            }
            set
            {
                _withdrawtime = value;
                RaiseChange("WithDrawTime");
            }
        }

        private int _autolimit = 0;
        public int AutoLimit
        {
            get
            {
                return _autolimit;
            }
            set
            {
                _autolimit = value;
                RaiseChange("AutoLimit");
            }
        }

        private bool _issavefirst;
        public bool IsSaveFirst
        {
            get
            {
                return _issavefirst;
            }
            set
            {
                _issavefirst = value;
                RaiseChange("IsSaveFirst");
            }
        }

        public char PriorityWay { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The name passed in is a string literal from each setter, so it must match the property
        /// name exactly or bound views will not refresh. The null check skips raising when no
        /// handler is attached.
        /// </summary>
        private void RaiseChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }

        public CombConfigInfo()
        {
            // This goes through the setter and raises PropertyChanged, but no handler can be
            // attached during construction, so nobody is notified.
            this.IsSaveFirst = true;
            // The default is the digit character '0', not the null character '\0'.
            this.PriorityWay = '0';
        }
    }
}
