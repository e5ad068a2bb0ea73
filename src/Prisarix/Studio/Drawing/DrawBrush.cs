/*
 * Pairs a WPF Brush with the CwColor it reports, letting callers read the colour while drawing
 * uses SystemBrush; Dispose is empty because nothing is owned.
 */
using System.Windows.Media;
using Prisarix.Utils;

namespace Prisarix.Studio.Drawing
{
    internal class DrawBrush :IDrawBrush, IBitmapBrush
    {
        public CwColor Color { get; }

        public DrawBrush(Brush brush, CwColor color)
        {
            Color = color;
            SystemBrush = brush;
        }

        #region Implementation of IBitmapBrush

        public Brush SystemBrush { get; }

        #endregion
        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion
    }
}
