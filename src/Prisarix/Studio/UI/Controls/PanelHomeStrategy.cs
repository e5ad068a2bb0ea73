using AvalonDock.Layout;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Studio.UI.Controls
{
    /// <summary>
    /// Keeps every panel where it was last docked, for as long as the application runs.
    /// </summary>
    /// <remarks>
    /// Inserting a panel asks the update strategy where it should go. A panel not headed for a place
    /// in the layout is put back at the side it was last docked at, or given a pane of its own there.
    /// </remarks>
    internal sealed class PanelHomeStrategy : ILayoutUpdateStrategy
    {
        /// <summary>
        /// Records the side a panel is put back at.
        /// </summary>
        /// <param name="contentId">The identifier of the panel</param>
        /// <param name="side">The side</param>
        public void SetHome(string contentId, AnchorSide side)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(contentId, nameof(contentId));

            // A later call for the same panel replaces its side.
            _homes[contentId] = side;
        }

        /// <summary>
        /// Returns the preferred side to add a panel to, even if the panel is not at this side now;
        /// the right side if none was recorded.
        /// </summary>
        /// <param name="contentId">The Identifier of the panel</param>
        /// <returns>The side</returns>
        public AnchorSide HomeOf(string contentId)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(contentId, nameof(contentId));

            // A panel never recorded belongs to the right side.
            return _homes.TryGetValue(contentId, out AnchorSide side) ? side : AnchorSide.Right;
        }

        /// <summary>
        /// Records the side every panel in the layout is docked at.
        /// </summary>
        /// <param name="root">The layout</param>
        public void Remember(LayoutRoot root)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(root, nameof(root));

            foreach (LayoutAnchorable panel in root.Descendents().OfType<LayoutAnchorable>())
            {
                // Floating panels and panels without an identifier keep whatever side was recorded
                // for them before.
                if (panel.ContentId is string id && DockedSide(panel) is AnchorSide side)
                {
                    _homes[id] = side;
                }
            }
        }

        /// <summary>
        /// Puts a panel back in the place it was recorded.
        /// </summary>
        /// <param name="root">The layout</param>
        /// <param name="panel">The panel to move</param>
        /// <remarks>
        /// A panel with no place left for it is given one of its own on the side it was docked on.
        /// </remarks>
        public void PlaceAtHome(LayoutRoot root, LayoutAnchorable panel)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(root, nameof(root));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));

            AnchorSide side = panel.ContentId is string id ? HomeOf(id) : AnchorSide.Right;

            // The first docked pane at the home side is reused; a new one is created only when
            // that side has no pane at all.
            LayoutAnchorablePane pane = root.Descendents().OfType<LayoutAnchorablePane>().FirstOrDefault(candidate => IsDocked(candidate) && candidate.GetSide() == side) ?? AddPane(root, side);

            pane.Children.Add(panel);
        }

        /// <summary>
        /// Puts a panel that is about to be shown back at its home, unless it is headed for a place
        /// in the layout.
        /// </summary>
        /// <param name="layout">The layout</param>
        /// <param name="anchorableToShow">The panel about to be shown</param>
        /// <param name="destinationContainer">The place it was about to be added</param>
        /// <returns><c>true</c> to stop the layout doing anything of its own</returns>
        public bool BeforeInsertAnchorable(LayoutRoot layout, LayoutAnchorable anchorableToShow, ILayoutContainer destinationContainer)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(anchorableToShow, nameof(anchorableToShow));

            // A panel outside a floating window that is headed for a place in this layout goes there.
            if (anchorableToShow.FindParent<LayoutFloatingWindow>() is null)
            {
                // A destination in some other layout, or none at all, also sends the panel home.
                if (ReferenceEquals(destinationContainer is null ? null : destinationContainer.Root, layout))
                {
                    return false;
                }
            }

            // Returning true tells the layout the panel has already been placed.
            PlaceAtHome(layout, anchorableToShow);

            return true;
        }

        /// <summary>
        /// Does nothing once a panel has been inserted.
        /// </summary>
        /// <param name="layout">The layout</param>
        /// <param name="__">The panel</param>
        public void AfterInsertAnchorable(LayoutRoot layout, LayoutAnchorable __) { }

        /// <summary>
        /// Refuses to turn a document into anything else.
        /// </summary>
        /// <param name="layout">The layout</param>
        /// <param name="__">The document</param>
        /// <param name="___">The place the document was added</param>
        /// <returns><c>false</c>, to leave a document alone</returns>
        public bool BeforeInsertDocument(LayoutRoot layout, LayoutDocument __, ILayoutContainer ___) => false;

        /// <summary>
        /// Does nothing once a document has been inserted.
        /// </summary>
        /// <param name="layout">The layout</param>
        /// <param name="__">The document</param>
        public void AfterInsertDocument(LayoutRoot layout, LayoutDocument __) { }

        /// <summary>
        /// True if a pane sits in a split of the layout, rather than in a window of its own.
        /// </summary>
        /// <param name="pane">The pane</param>
        /// <returns>True if docked</returns>
        private static bool IsDocked(LayoutAnchorablePane pane) => pane.FindParent<LayoutFloatingWindow>() is null && pane.Parent is ILayoutOrientableGroup;

        /// <summary>
        /// Returns the side a panel is docked on, whether or not it is currently shown there.
        /// </summary>
        /// <param name="panel">The panel</param>
        /// <returns>The side, or <c>null</c> if the panel is not docked but floating</returns>
        private static AnchorSide? DockedSide(LayoutAnchorable panel) => panel.Parent switch
        {
            LayoutAnchorGroup group when group.Parent is LayoutAnchorSide side => side.Side,
            LayoutAnchorablePane pane when IsDocked(pane) => pane.GetSide(),
            _ => null,
        };

        /// <summary>
        /// Creates a pane beside every other pane at whichever edge the requested side names.
        /// </summary>
        /// <param name="root">The layout</param>
        /// <param name="side">The side the pane is to belong to</param>
        /// <returns>The new pane, which is now part of the layout</returns>
        /// <remarks>
        /// A docked side is only a split somewhere in the layout tree, and a side with nothing left at
        /// it does not exist, so there is nothing to put the panel into instead.
        /// </remarks>
        private static LayoutAnchorablePane AddPane(LayoutRoot root, AnchorSide side)
        {
            bool horizontal = side is AnchorSide.Left or AnchorSide.Right;

            System.Windows.Controls.Orientation wanted = horizontal ? System.Windows.Controls.Orientation.Horizontal : System.Windows.Controls.Orientation.Vertical;

            LayoutPanel panel = root.RootPanel;

            // When the top split runs the other way, it is wrapped in a new split of the wanted
            // direction so the new pane can lie along the whole edge.
            if (panel is null || panel.Orientation != wanted)
            {
                LayoutPanel split = new() { Orientation = wanted };

                if (panel is not null)
                {
                    split.Children.Add(panel);
                }

                root.RootPanel = split;
                panel = split;
            }

            // Only the size across the split direction is set: width for left and right, height
            // for top and bottom.
            LayoutAnchorablePane pane = horizontal
                ? new LayoutAnchorablePane { DockWidth = new(PaneSize) }
                : new LayoutAnchorablePane { DockHeight = new(PaneSize) };

            // Left and top go first in the split, right and bottom last.
            if (side is AnchorSide.Left or AnchorSide.Top)
            {
                panel.Children.Insert(0, pane);
            }
            else
            {
                panel.Children.Add(pane);
            }

            return pane;
        }

        /// <summary>
        /// Remembers the side every panel appears at.
        /// </summary>
        private readonly Dictionary<string, AnchorSide> _homes = [];

        /// <summary>
        /// The size, in pixels, of a side that has to be created from nothing.
        /// </summary>
        private const double PaneSize = 250;
    }
}
