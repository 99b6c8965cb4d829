namespace Prironor.Business.Core.Tests
{
    /// <summary>
    /// The trade server fixture installs the WPF type names through this; the command service
    /// needs a UserControl besides the Window.
    /// </summary>
    internal static class WpfTypes
    {
        public static void Install()
        {
            Prironor.Business.Cmd.Tests.WpfTypes.Install();
        }
    }
}
