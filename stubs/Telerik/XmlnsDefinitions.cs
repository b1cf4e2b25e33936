// Stand-in for Telerik UI for WPF: the XAML namespace http://schemas.telerik.com/2008/xaml/presentation
// (prefix telerik), mapped to the CLR namespaces whose types the XAML uses.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Data")]
[assembly: XmlnsPrefix("http://schemas.telerik.com/2008/xaml/presentation", "telerik")]
