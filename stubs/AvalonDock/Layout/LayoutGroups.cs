// Stand-in for AvalonDock's panes and panels: containers that keep their children and sizes.
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock.Layout
{
    /// <summary>A group with a docked size and a floating place and size.</summary>
    public abstract class LayoutPositionableGroup<T> : LayoutGroup<T>
        where T : class, ILayoutElement
    {
        /// <summary>The width across a horizontal split.</summary>
        public GridLength DockWidth { get; set; } = new GridLength(1.0, GridUnitType.Star);

        /// <summary>The height across a vertical split.</summary>
        public GridLength DockHeight { get; set; } = new GridLength(1.0, GridUnitType.Star);

        public double FloatingLeft { get; set; }

        public double FloatingTop { get; set; }

        public double FloatingWidth { get; set; }

        public double FloatingHeight { get; set; }
    }

    /// <summary>A split: its children lie side by side or one above another.</summary>
    public class LayoutPanel : LayoutPositionableGroup<ILayoutPanelElement>, ILayoutPanelElement, ILayoutOrientableGroup
    {
        public LayoutPanel()
        {
        }

        public LayoutPanel(ILayoutPanelElement firstChild)
        {
            Children.Add(firstChild);
        }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;
    }

    /// <summary>A docked pane of panels, one shown at a time as tabs.</summary>
    public class LayoutAnchorablePane : LayoutPositionableGroup<LayoutAnchorable>, ILayoutPanelElement
    {
        public LayoutAnchorablePane()
        {
        }

        public LayoutAnchorablePane(LayoutAnchorable anchorable)
        {
            Children.Add(anchorable);
        }
    }

    /// <summary>A split of panel panes, as a floating window holds.</summary>
    public class LayoutAnchorablePaneGroup : LayoutPositionableGroup<LayoutAnchorablePane>, ILayoutPanelElement, ILayoutOrientableGroup
    {
        public LayoutAnchorablePaneGroup()
        {
        }

        public LayoutAnchorablePaneGroup(LayoutAnchorablePane firstChild)
        {
            Children.Add(firstChild);
        }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;
    }

    /// <summary>A pane of documents, shown as tabs.</summary>
    public class LayoutDocumentPane : LayoutPositionableGroup<LayoutContent>, ILayoutPanelElement
    {
    }

    /// <summary>Panels put away together at a side.</summary>
    public class LayoutAnchorGroup : LayoutGroup<LayoutAnchorable>
    {
    }

    /// <summary>A side of the docking area, where panels are put away.</summary>
    public class LayoutAnchorSide : LayoutGroup<LayoutAnchorGroup>
    {
        internal LayoutAnchorSide(AnchorSide side)
        {
            Side = side;
        }

        public AnchorSide Side { get; }
    }
}
