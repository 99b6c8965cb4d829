using System.Windows;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// The function reference (F2 on the history back-test screen).
    /// </summary>
    public static class DocumentationDialog
    {
        public static void Show(Window owner)
        {
            var window = new HsWindow
            {
                Title = "帮助文档",
                Width = 800,
                Height = 600,
                Content = new QuaberixFunctionTree()
            };
            if (owner != null && owner.IsLoaded)
            {
                window.Owner = owner;
            }
            window.Show();
        }
    }
}
