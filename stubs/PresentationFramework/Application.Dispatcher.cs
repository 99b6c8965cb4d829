// Stands in for WPF's PresentationFramework under Mono test runs: as in WPF, the application object
// is a dispatcher object, so view models can post to Application.Current.Dispatcher (Mono's
// WindowsBase runs the dispatcher of the thread that created the application).
namespace System.Windows
{
    public partial class Application : System.Windows.Threading.DispatcherObject
    {
    }
}
