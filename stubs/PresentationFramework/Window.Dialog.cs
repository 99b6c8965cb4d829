// Stands in for WPF's PresentationFramework under Mono test runs: a modal window (the group order
// confirmation). No one can answer it in a test run, so it closes without a result.
namespace System.Windows
{
    public partial class Window
    {
        public bool? DialogResult { get; set; }

        public bool? ShowDialog()
        {
            return DialogResult;
        }
    }
}
