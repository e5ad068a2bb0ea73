// Stand-in for AvalonDock's floating window controls: a window that holds a floating window's layout.
using System.Windows;
using AvalonDock.Layout;

namespace AvalonDock.Controls
{
    /// <summary>The window of a floating layout window.</summary>
    public abstract class LayoutFloatingWindowControl : Window
    {
        protected LayoutFloatingWindowControl(LayoutFloatingWindow model)
        {
            Model = model;
            ShowInTaskbar = false;
            WindowStyle = WindowStyle.ToolWindow;
        }

        /// <summary>The layout the window holds.</summary>
        public ILayoutElement Model { get; }
    }

    /// <summary>The window of a floating window of panels, placed and sized as its layout says.</summary>
    public class LayoutAnchorableFloatingWindowControl : LayoutFloatingWindowControl
    {
        internal LayoutAnchorableFloatingWindowControl(LayoutAnchorableFloatingWindow model)
            : base(model)
        {
            if (model.RootPanel is { } panes)
            {
                Left = panes.FloatingLeft;
                Top = panes.FloatingTop;
                if (panes.FloatingWidth > 0)
                {
                    Width = panes.FloatingWidth;
                }
                if (panes.FloatingHeight > 0)
                {
                    Height = panes.FloatingHeight;
                }
            }
        }
    }
}
