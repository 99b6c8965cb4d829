// Stands in for WPF's PresentationCore under Mono test runs: the types that static fields of the
// client's classes are declared with.
namespace System.Windows.Input
{
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class KeyEventArgs : EventArgs
    {
    }
}
