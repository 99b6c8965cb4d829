using System.Windows;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Bindings written as calls on the object itself, for dependency objects that are not
    /// FrameworkElements (title labels of the custom charts).
    /// </summary>
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Binds a property of any dependency object (FrameworkElement has its own SetBinding).
        /// </summary>
        public static BindingExpressionBase SetBinding(this DependencyObject obj, DependencyProperty property, BindingBase binding)
        {
            return BindingOperations.SetBinding(obj, property, binding);
        }
    }
}
