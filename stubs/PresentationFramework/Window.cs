// Stands in for WPF's PresentationFramework under Mono test runs: the types that static fields of
// the client's classes are declared with.
namespace System.Windows
{
    public partial class Window
    {
    }
}

namespace System.Windows
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
