// Stands in for the DevExpress WPF core library: the application-wide theme setting.
namespace DevExpress.Xpf.Core
{
    public static class ThemeManager
    {
        /// <summary>Name of the theme every themed control of the application uses.</summary>
        public static string ApplicationThemeName { get; set; }
    }
}
