// Stand-in for HelixToolkit.Wpf.SharpDX's XAML namespace mapping.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf/SharpDX", "HelixToolkit.Wpf.SharpDX")]
[assembly: XmlnsPrefix("http://helix-toolkit.org/wpf/SharpDX", "hx")]
