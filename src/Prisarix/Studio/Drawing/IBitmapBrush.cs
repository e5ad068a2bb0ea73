/*
 * Internal interface, by default access, exposing one read-only WPF Brush.
 */
using System.Windows.Media;

namespace Prisarix.Studio.Drawing
{
    interface IBitmapBrush
    {
        Brush SystemBrush { get; }
    }
}
