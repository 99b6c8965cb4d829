/*
 * Extends VarietyInfo with a superimposed flag and a display product code, and raises
 * PropertyChanged only when either one actually changes value.
 */
using ModulusFE;
using System.ComponentModel;

namespace QUABERIX.Component.Quote
{
    public class SuperimposedVarietyInfo : VarietyInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// All three identifiers go straight to the base; both new properties start at their
        /// defaults, false and null.
        /// </summary>
        public SuperimposedVarietyInfo(string name, string prodCode, string marketCode) : base(name, prodCode, marketCode)
        {
        }

        bool isSuperimposed;
        public bool IsSuperimposed
        {
            get
            {
                return isSuperimposed;
            }
            set
            {
                // Comparing first means that assigning the same value again raises no
                // notification.
                if (isSuperimposed != value)
                {
                    isSuperimposed = value;
                    Notify("IsSuperimposed");
                }
            }
        }

        string displayProdCode;
        public string DisplayProdCode
        {
            get
            {
                return displayProdCode;
            }
            set
            {
                if (displayProdCode != value)
                {
                    displayProdCode = value;
                    Notify("DisplayProdCode");
                }
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void Notify(string propName)
        {
            // The null-conditional call skips raising the event when nobody has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
