// Stand-in for HelixToolkit's ViewportCommands: the routed commands a viewport answers.
using System.Windows.Input;

namespace HelixToolkit.Wpf.SharpDX
{
    /// <summary>Commands of a 3D viewport.</summary>
    public static class ViewportCommands
    {
        /// <summary>Moves the camera sideways with the mouse.</summary>
        public static RoutedCommand Pan { get; } = new RoutedCommand(nameof(Pan), typeof(ViewportCommands));
    }
}
