// Stands in for the Helix Toolkit 3D library (HelixToolkit.Wpf): its XAML namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]
[assembly: XmlnsPrefix("http://helix-toolkit.org/wpf", "h")]
