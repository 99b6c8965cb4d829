using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// 事件命令: runs a view model command when an event of the element is raised. The commands of
    /// the quote grids receive an ExCommandParameter (sender, event args and the selected item);
    /// SelectedItemChanged hands over the selected item itself.
    /// </summary>
    public static class EventCommand
    {
        public static readonly DependencyProperty MouseDoubleClickProperty = DependencyProperty.RegisterAttached(
            "MouseDoubleClick", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, (d, e) => Hook(d, Control.MouseDoubleClickEvent, e)));

        public static readonly DependencyProperty MouseLeftUpProperty = DependencyProperty.RegisterAttached(
            "MouseLeftUp", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, (d, e) => Hook(d, UIElement.PreviewMouseLeftButtonUpEvent, e)));

        public static readonly DependencyProperty SelectionChangedProperty = DependencyProperty.RegisterAttached(
            "SelectionChanged", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, (d, e) => Hook(d, Selector.SelectionChangedEvent, e)));

        public static readonly DependencyProperty SelectedItemChangedProperty = DependencyProperty.RegisterAttached(
            "SelectedItemChanged", typeof(ICommand), typeof(EventCommand), new PropertyMetadata(null, (d, e) => Hook(d, Selector.SelectionChangedEvent, e)));

        public static ICommand GetMouseDoubleClick(DependencyObject d) { return (ICommand)d.GetValue(MouseDoubleClickProperty); }

        public static void SetMouseDoubleClick(DependencyObject d, ICommand value) { d.SetValue(MouseDoubleClickProperty, value); }

        public static ICommand GetMouseLeftUp(DependencyObject d) { return (ICommand)d.GetValue(MouseLeftUpProperty); }

        public static void SetMouseLeftUp(DependencyObject d, ICommand value) { d.SetValue(MouseLeftUpProperty, value); }

        public static ICommand GetSelectionChanged(DependencyObject d) { return (ICommand)d.GetValue(SelectionChangedProperty); }

        public static void SetSelectionChanged(DependencyObject d, ICommand value) { d.SetValue(SelectionChangedProperty, value); }

        public static ICommand GetSelectedItemChanged(DependencyObject d) { return (ICommand)d.GetValue(SelectedItemChangedProperty); }

        public static void SetSelectedItemChanged(DependencyObject d, ICommand value) { d.SetValue(SelectedItemChangedProperty, value); }

        private static void Hook(DependencyObject d, RoutedEvent routedEvent, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element && e.OldValue == null && e.NewValue != null)
            {
                element.AddHandler(routedEvent, new RoutedEventHandler((s, args) => Raise(element, e.Property, args)));
            }
        }

        private static void Raise(UIElement element, DependencyProperty property, RoutedEventArgs args)
        {
            // Selection changes of a combo box inside a grid bubble up; only the element's own count.
            if (args.RoutedEvent == Selector.SelectionChangedEvent && args.OriginalSource != element)
            {
                return;
            }
            ICommand command = element.GetValue(property) as ICommand;
            object selected = (element as Selector)?.SelectedItem;
            object parameter = property == SelectedItemChangedProperty ? selected : new ExCommandParameter { Sender = element, EventArgs = args, Parameter = selected };
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
