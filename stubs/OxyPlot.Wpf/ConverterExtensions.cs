// Stands in for the OxyPlot WPF control library (OxyPlot.Wpf.ConverterExtensions): WPF mouse input as
// OxyPlot input.
using System.Windows;
using System.Windows.Input;

namespace OxyPlot.Wpf
{
    public static class ConverterExtensions
    {
        public static ScreenPoint ToScreenPoint(this Point point)
        {
            return new ScreenPoint(point.X, point.Y);
        }

        public static OxyModifierKeys ToModifierKeys(this ModifierKeys keys)
        {
            OxyModifierKeys result = OxyModifierKeys.None;
            if ((keys & ModifierKeys.Shift) != 0) result |= OxyModifierKeys.Shift;
            if ((keys & ModifierKeys.Control) != 0) result |= OxyModifierKeys.Control;
            if ((keys & ModifierKeys.Alt) != 0) result |= OxyModifierKeys.Alt;
            if ((keys & ModifierKeys.Windows) != 0) result |= OxyModifierKeys.Windows;
            return result;
        }

        /// <summary>The mouse position relative to the given element, with the keys held.</summary>
        public static OxyMouseEventArgs ToMouseEventArgs(this MouseEventArgs e, IInputElement relativeTo)
        {
            return new OxyMouseEventArgs
            {
                Position = e.GetPosition(relativeTo).ToScreenPoint(),
                ModifierKeys = Keyboard.Modifiers.ToModifierKeys()
            };
        }
    }
}
