// Stand-in for AvalonDock's floating windows in the layout: a window's worth of panes.
using System.Collections.Generic;

namespace AvalonDock.Layout
{
    /// <summary>The layout of a window apart from the main one.</summary>
    public abstract class LayoutFloatingWindow : LayoutElement, ILayoutContainer
    {
        public abstract IEnumerable<ILayoutElement> Children { get; }

        public abstract int ChildrenCount { get; }

        public abstract void RemoveChild(ILayoutElement element);
    }

    /// <summary>A floating window of panels.</summary>
    public class LayoutAnchorableFloatingWindow : LayoutFloatingWindow
    {
        private LayoutAnchorablePaneGroup _rootPanel;

        /// <summary>The panes of the window.</summary>
        public LayoutAnchorablePaneGroup RootPanel
        {
            get => _rootPanel;
            // This stub's setter only re-parents the panel and tells the root that the layout
            // changed; AvalonDock's also raises property-change notifications for RootPanel, which
            // nothing here sends.
            set
            {
                if (ReferenceEquals(_rootPanel, value))
                {
                    return;
                }
                if (_rootPanel != null)
                {
                    Release(_rootPanel);
                }
                _rootPanel = value;
                if (value != null)
                {
                    Adopt(value);
                }
                RaiseUpdated();
            }
        }

        public override IEnumerable<ILayoutElement> Children
        {
            get
            {
                if (_rootPanel != null)
                {
                    yield return _rootPanel;
                }
            }
        }

        public override int ChildrenCount => _rootPanel == null ? 0 : 1;

        public override void RemoveChild(ILayoutElement element)
        {
            if (ReferenceEquals(element, _rootPanel))
            {
                RootPanel = null;
            }
        }
    }
}
