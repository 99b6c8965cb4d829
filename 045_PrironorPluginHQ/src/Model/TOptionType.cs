/*
 * Holds the name and code of an option type together with the code and name of its exchange, as a
 * bindable item that exposes change notification.
 */
using System.ComponentModel;

namespace Prironor.Plugin.HQ.Model
{
    public class TOptionType : INotifyPropertyChanged
    {
        #region Fileds
        string _strTypeName;
        string _strTypeCode;
        string _strExchType;

        string _strExchName;
        #endregion
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }
        #endregion
        /// <summary>
        /// Each setter stores the value without raising PropertyChanged. Code that changes a
        /// property after it is bound must call OnPropertyChanged with that property's name for the
        /// display to update.
        /// </summary>
        public string OptionTypeName
        {
            get { return _strTypeName; }
            set
            {
                _strTypeName = value;
            }
        }

        public string OptionTypeCode
        {
            get { return _strTypeCode; }
            set
            {
                _strTypeCode = value;
            }
        }

        public string ExchangeType
        {
            get { return _strExchType; }
            set
            {
                _strExchType = value;
            }
        }

        public string ExchangeName
        {
            get { return _strExchName; }
            set
            {
                _strExchName = value;
            }
        }
    }
}
