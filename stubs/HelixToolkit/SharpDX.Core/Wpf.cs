// Stand-in for HelixToolkit.SharpDX.Core.Wpf: the parts import the namespace but call nothing in it.
namespace HelixToolkit.SharpDX.Core.Wpf
{
    internal static class NamespaceMarker
    {
    }
}
