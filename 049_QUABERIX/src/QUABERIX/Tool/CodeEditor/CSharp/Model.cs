using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// Base Class to support <see cref="INotifyPropertyChanged"/> interface.
    /// </summary>
    [Serializable]
    public abstract class Model : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>    
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
				/// Set the value to the field and raise <see cref="PropertyChanged" />, if 
				/// the value changed.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
        protected bool SetProperty<T>(ref T field, T value,
            [CallerMemberName] string propertyName = null)
        {
            // Static Equals handles a null field or value and uses the type's Equals override;
            // setting the same value again neither assigns nor notifies.
            if (!Equals(field, value))
            {
                field = value;
                // The field is assigned before the event, so handlers reading the property see the
                // new value.
                RaisePropertyChanged(propertyName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// if the value changed raise <see cref="PropertyChanged" />
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(
            [CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raise <see cref="PropertyChanged" />
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The local copy keeps a handler removed on another thread between the check and the
            // call from causing a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, e);
            }
        }
    }
}
