using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Runs Command with the element once it is loaded (the multi-period chart takes its layout
    /// button this way).
    /// </summary>
    public class LoadedCommandBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(LoadedCommandBehavior), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            base.OnDetaching();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (Command != null && Command.CanExecute(AssociatedObject))
            {
                Command.Execute(AssociatedObject);
            }
        }
    }
}
