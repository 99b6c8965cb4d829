/*
 * Provides only change notification: OnPropertyChanged raises PropertyChanged with the given name
 * when a handler is attached, and does nothing otherwise.
 */
using System.ComponentModel;

namespace Prironor.Plugin.HQ.Model
{
    public class TOptionMonth : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this,new PropertyChangedEventArgs(Name));
            }
        }
        #endregion
    }
}
