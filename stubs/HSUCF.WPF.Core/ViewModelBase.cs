// Stands in for the HSUCF host framework (HSUCF.WPF.Core): view-model base with a property store.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace HSUCF.WPF.Core
{
    public partial class ViewModelBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Value stored for the property, default(T) until it is first set.</summary>
        protected T GetValue<T>(Expression<Func<T>> property)
        {
            object value;
            return _values.TryGetValue(PropertyName(property), out value) ? (T)value : default(T);
        }

        /// <summary>Stores the value and raises PropertyChanged when it differs from the stored one.</summary>
        protected void SetValue<T>(Expression<Func<T>> property, T value)
        {
            string name = PropertyName(property);
            object old;
            if (_values.TryGetValue(name, out old) && Equals(old, value)) return;
            _values[name] = value;
            OnPropertyChanged(name);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property) => OnPropertyChanged(PropertyName(property));

        protected void RaisePropertyChanged(string propertyName) => OnPropertyChanged(propertyName);

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property) => OnPropertyChanged(PropertyName(property));

        internal static string PropertyName<T>(Expression<Func<T>> property)
        {
            var member = (property.Body as MemberExpression) ?? ((property.Body as UnaryExpression)?.Operand as MemberExpression);
            if (member == null) throw new ArgumentException("Expression must name a property.", nameof(property));
            return member.Member.Name;
        }
    }
}
