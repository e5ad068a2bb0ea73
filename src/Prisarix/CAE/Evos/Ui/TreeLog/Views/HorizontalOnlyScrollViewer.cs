/*
 * A scroll viewer that scrolls only horizontally and takes the mouse wheel only while Shift is
 * held, leaving plain wheel scrolling to the content inside.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Views;

public sealed class HorizontalOnlyScrollViewer : ScrollViewer
{
    public HorizontalOnlyScrollViewer()
    {
        HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
    }
    
    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
        // The comparison is exact, so Shift combined with Ctrl or Alt is also left unhandled.
        if (Keyboard.Modifiers != ModifierKeys.Shift)
            return; // не перехватывать — дерево сам обработает

        // SHIFT: горизонтальный скролл
        var delta = e.Delta;
        // Subtracting the delta moves right on a downward wheel step: a delta of -120 at offset 0
        // scrolls to 120.
        ScrollToHorizontalOffset(HorizontalOffset - delta);
        e.Handled = true;
    }
}
