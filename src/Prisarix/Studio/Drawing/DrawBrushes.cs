/*
 * Holds three fixed brushes per instance, each pairing a WPF brush with its CwColor; Window
 * follows the system window colour.
 */
using System.Windows;
using System.Windows.Media;
using Prisarix.Utils;

namespace Prisarix.Studio.Drawing
{
    internal class DrawBrushes :IDrawBrushes 
    {
        public IDrawBrush Black { get; } = new DrawBrush(System.Windows.Media.Brushes.Black, CwColors.Black);

        public IDrawBrush Window { get; } = new DrawBrush(SystemColors.WindowBrush, CwSystemColors.WindowColor);

        public IDrawBrush White { get; } = new DrawBrush(System.Windows.Media.Brushes.White, CwColors.White);
    }
}
