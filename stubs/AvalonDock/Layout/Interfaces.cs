// Stand-in for AvalonDock's layout interfaces: elements, containers, the root, and the update strategy.
using System.Collections.Generic;
using System.Windows.Controls;

namespace AvalonDock.Layout
{
    /// <summary>An element of a docking layout.</summary>
    public interface ILayoutElement
    {
        /// <summary>The container the element is in, or null.</summary>
        ILayoutContainer Parent { get; }

        /// <summary>The root of the layout the element is in, or null.</summary>
        ILayoutRoot Root { get; }
    }

    /// <summary>An element that holds other elements.</summary>
    public interface ILayoutContainer : ILayoutElement
    {
        IEnumerable<ILayoutElement> Children { get; }

        int ChildrenCount { get; }

        void RemoveChild(ILayoutElement element);
    }

    /// <summary>The root of a docking layout.</summary>
    public interface ILayoutRoot
    {
        DockingManager Manager { get; }

        LayoutPanel RootPanel { get; }
    }

    /// <summary>An element that can sit in a split panel.</summary>
    public interface ILayoutPanelElement : ILayoutElement
    {
    }

    /// <summary>A container whose children lie side by side or one above another.</summary>
    public interface ILayoutOrientableGroup : ILayoutContainer
    {
        Orientation Orientation { get; set; }
    }

    /// <summary>Decides where panels and documents go when they are shown or added.</summary>
    public interface ILayoutUpdateStrategy
    {
        /// <summary>Returns true if it placed the panel itself.</summary>
        bool BeforeInsertAnchorable(LayoutRoot layout, LayoutAnchorable anchorableToShow, ILayoutContainer destinationContainer);

        void AfterInsertAnchorable(LayoutRoot layout, LayoutAnchorable anchorableShown);

        /// <summary>Returns true if it placed the document itself.</summary>
        bool BeforeInsertDocument(LayoutRoot layout, LayoutDocument anchorableToShow, ILayoutContainer destinationContainer);

        void AfterInsertDocument(LayoutRoot layout, LayoutDocument anchorableShown);
    }

    /// <summary>A side of the docking area.</summary>
    public enum AnchorSide
    {
        Left,
        Top,
        Right,
        Bottom,
    }
}
