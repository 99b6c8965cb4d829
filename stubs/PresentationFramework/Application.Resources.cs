// Stands in for WPF's PresentationFramework under Mono test runs: as in WPF, the application object
// created last is the current one; its resources hold nothing (FindResource hands the key back).
namespace System.Windows
{
    public partial class Application
    {
        private static Application current;

        public Application()
        {
            current = this;
        }

        public object FindResource(object resourceKey)
        {
            return resourceKey;
        }

        public object TryFindResource(object resourceKey)
        {
            return null;
        }
    }
}
