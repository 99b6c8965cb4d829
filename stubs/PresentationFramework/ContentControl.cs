// Stands in for WPF's PresentationFramework under Mono test runs: the base of the code editor that
// the strategy documents keep a field of, so the document classes load.
namespace System.Windows.Controls
{
    public class ContentControl
    {
    }
}
