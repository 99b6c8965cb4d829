/*
 * Evaluates a Binding against any object and returns the result as a string. Evaluate sets the
 * data item as DataContext, binds Value with the stored binding and reads Value back, so one
 * instance can evaluate items one after another.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Prironor.CustomControls.MTControl
{
    public class BindingEvaluator : FrameworkElement
    {
        public static readonly DependencyProperty ValueProperty =
          DependencyProperty.Register("Value", typeof(string), typeof(BindingEvaluator), new FrameworkPropertyMetadata(string.Empty));

        public BindingEvaluator(Binding binding)
        {
            this.ValueBinding = binding;
        }

        public string Value
        {
            get { return (string)this.GetValue(BindingEvaluator.ValueProperty); }
            set { this.SetValue(BindingEvaluator.ValueProperty, value); }
        }

        public Binding ValueBinding
        {
            get;
            set;
        }

        public string Evaluate(object dataItem)
        {
            this.DataContext = dataItem;
            // The binding is set after DataContext changes, and each call replaces the previous
            // data context, so a result reflects only the current item.
            this.SetBinding(BindingEvaluator.ValueProperty, this.ValueBinding);
            return this.Value;
        }
    }
}
