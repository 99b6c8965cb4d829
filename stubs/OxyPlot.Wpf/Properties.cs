// Stands in for the OxyPlot WPF control library (OxyPlot.Wpf): its XAML namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]
[assembly: XmlnsPrefix("http://oxyplot.org/wpf", "oxy")]
