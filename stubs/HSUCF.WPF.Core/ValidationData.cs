// Stands in for the HSUCF host framework (HSUCF.WPF.Core): notifying base of data-entry view models.
using System.ComponentModel;

namespace HSUCF.WPF.Core
{
    public partial class ValidationData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
