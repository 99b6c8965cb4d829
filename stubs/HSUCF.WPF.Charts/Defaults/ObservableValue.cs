// Stands in for the HSUCF host framework (HSUCF.WPF.Charts): a chart value that announces its changes.
using System.ComponentModel;

namespace HSUCF.WPF.Charts.Defaults
{
    public partial class ObservableValue : INotifyPropertyChanged
    {
        private double _value;

        public ObservableValue()
        {
        }

        public ObservableValue(double value)
        {
            _value = value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public double Value
        {
            get { return _value; }
            set
            {
                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }
    }
}
