// Stands in for WPF's PresentationFramework under Mono test runs: the application object whose
// dispatcher the view models post their list changes to. No application runs in a test, so there is
// none to find (as in WPF before an Application is created).
namespace System.Windows
{
    public partial class Application
    {
        public static Application Current
        {
            get { return current; }
        }
    }
}
