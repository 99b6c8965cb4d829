/*
 * Supplies change notification for bindable models: SetProperty stores a value only when it
 * differs, then raises PropertyChanged through RaisePropertyChanged and the overridable
 * OnPropertyChanged.
 */
using System.ComponentModel;
using System.Windows;

namespace QUABERIX.Component.BackTesting
{
    public abstract class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the Property Changed event
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copies the delegate to a local so the null check and the call use the same handler
            // list.
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

        protected bool SetProperty<T>(ref T field, T value, string propertyName = null)
        {
            // object.Equals treats two nulls as equal, so setting null over null returns false and
            // raises nothing.
            if (Equals(field, value)) return false;
            field = value;
            this.RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged(string propertyName = null)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

    }
}
