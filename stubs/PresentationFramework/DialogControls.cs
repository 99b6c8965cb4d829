// Stands in for WPF's PresentationFramework under Mono test runs: the control types that fields of
// the client's dialogs are declared with (the order confirmation dialog a conditional order may show).
namespace System.Windows.Controls
{
    public class Label
    {
    }

    public class TextBox
    {
    }

    public class CheckBox
    {
    }

    public class Button
    {
    }
}
