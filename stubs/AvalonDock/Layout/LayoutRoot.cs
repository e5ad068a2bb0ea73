// Stand-in for AvalonDock's LayoutRoot: the whole layout, its main split, its sides, floating windows and hidden panels.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace AvalonDock.Layout
{
    /// <summary>
    /// The root of a docking layout. It raises <see cref="Updated"/> whenever anything under it is
    /// added, removed or moved.
    /// </summary>
    public class LayoutRoot : LayoutElement, ILayoutContainer, ILayoutRoot
    {
        private LayoutPanel _rootPanel;
        private LayoutContent _activeContent;

        public LayoutRoot()
        {
            LeftSide = Side(AnchorSide.Left);
            TopSide = Side(AnchorSide.Top);
            RightSide = Side(AnchorSide.Right);
            BottomSide = Side(AnchorSide.Bottom);
            FloatingWindows.CollectionChanged += (_, e) => Track(e);
            Hidden.CollectionChanged += (_, e) => Track(e);
            RootPanel = new LayoutPanel();
        }

        /// <summary>Raised after the layout under the root changed.</summary>
        public event EventHandler Updated;

        /// <summary>The manager showing the layout, or null.</summary>
        public DockingManager Manager { get; internal set; }

        /// <summary>The main split.</summary>
        public LayoutPanel RootPanel
        {
            get => _rootPanel;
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
                // This stub stores null as given and leaves the root with no main split, whereas
                // AvalonDock puts a new LayoutPanel holding an empty LayoutDocumentPane in its
                // place.
                _rootPanel = value;
                if (value != null)
                {
                    Adopt(value);
                }
                RaiseUpdated();
            }
        }

        public LayoutAnchorSide LeftSide { get; }

        public LayoutAnchorSide TopSide { get; }

        public LayoutAnchorSide RightSide { get; }

        public LayoutAnchorSide BottomSide { get; }

        public ObservableCollection<LayoutFloatingWindow> FloatingWindows { get; } = new ObservableCollection<LayoutFloatingWindow>();

        /// <summary>The panels hidden from view, kept to be shown again.</summary>
        public ObservableCollection<LayoutAnchorable> Hidden { get; } = new ObservableCollection<LayoutAnchorable>();

        /// <summary>The content last made active, or null.</summary>
        public LayoutContent ActiveContent
        {
            get => _activeContent;
            set
            {
                if (ReferenceEquals(_activeContent, value))
                {
                    return;
                }
                var previous = _activeContent;
                _activeContent = value;
                if (previous != null)
                {
                    previous.IsActive = false;
                }
                if (value != null)
                {
                    value.IsActive = true;
                }
                Manager?.OnActiveContentChanged(value);
            }
        }

        public IEnumerable<ILayoutElement> Children
        {
            get
            {
                if (_rootPanel != null)
                {
                    yield return _rootPanel;
                }
                yield return TopSide;
                yield return RightSide;
                yield return LeftSide;
                yield return BottomSide;
                foreach (var window in FloatingWindows)
                {
                    yield return window;
                }
                foreach (var hidden in Hidden)
                {
                    yield return hidden;
                }
            }
        }

        public int ChildrenCount => Children.Count();

        public void RemoveChild(ILayoutElement element)
        {
            if (ReferenceEquals(element, _rootPanel))
            {
                RootPanel = null;
            }
            else if (element is LayoutFloatingWindow window)
            {
                FloatingWindows.Remove(window);
            }
            else if (element is LayoutAnchorable anchorable)
            {
                Hidden.Remove(anchorable);
            }
        }

        internal void FireUpdated()
        {
            Updated?.Invoke(this, EventArgs.Empty);
        }

        private LayoutAnchorSide Side(AnchorSide side)
        {
            var anchorSide = new LayoutAnchorSide(side);
            anchorSide.SetParent(this);
            return anchorSide;
        }

        private void Track(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ILayoutElement element in e.OldItems)
                {
                    Release(element);
                }
            }
            if (e.NewItems != null)
            {
                foreach (ILayoutElement element in e.NewItems)
                {
                    Adopt(element);
                }
            }
            RaiseUpdated();
        }
    }
}
