// Stands in for WPF's PresentationFramework under Mono test runs: the view type a trade command
// (ICmd) keeps a field of, so the command service's classes load.
namespace System.Windows.Controls
{
    public class UserControl
    {
    }
}
