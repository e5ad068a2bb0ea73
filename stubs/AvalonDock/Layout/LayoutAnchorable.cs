// Stand-in for AvalonDock's LayoutAnchorable: a panel that can be hidden, shown and docked back.
using System.Linq;

namespace AvalonDock.Layout
{
    /// <summary>
    /// A panel. Hiding keeps it in the root's hidden list with the container it left; showing or
    /// docking puts it back, asking the manager's update strategy first.
    /// </summary>
    public class LayoutAnchorable : LayoutContent
    {
        private ILayoutContainer _previousContainer;
        private int _previousIndex;

        /// <summary>True while in the root's hidden list.</summary>
        public bool IsHidden => Parent is LayoutRoot;

        /// <summary>True while in the layout and not hidden.</summary>
        public bool IsVisible => Parent != null && !IsHidden;

        /// <summary>True while put away at a side.</summary>
        public bool IsAutoHidden => Parent is LayoutAnchorGroup;

        public double AutoHideWidth { get; set; }

        public double AutoHideHeight { get; set; }

        /// <summary>Moves the panel to the root's hidden list, remembering where it was.</summary>
        public void Hide()
        {
            if (IsHidden || !(Root is LayoutRoot root))
            {
                return;
            }
            IsActive = false;
            _previousContainer = Parent;
            _previousIndex = Parent.Children.ToList().IndexOf(this);
            Parent.RemoveChild(this);
            root.Hidden.Add(this);
        }

        /// <summary>Puts a hidden panel back where it was.</summary>
        public void Show()
        {
            if (!IsHidden)
            {
                return;
            }
            var root = (LayoutRoot)Parent;
            root.Hidden.Remove(this);
            Insert(root, _previousContainer, _previousIndex);
        }

        /// <summary>Takes the panel out of a floating window or a side and docks it.</summary>
        public void Dock()
        {
            if (!(Root is LayoutRoot root) || IsHidden || Parent is LayoutAnchorablePane pane && pane.FindParent<LayoutFloatingWindow>() == null)
            {
                return;
            }
            var window = this.FindParent<LayoutFloatingWindow>();
            Parent.RemoveChild(this);
            if (window != null && !window.Descendents().OfType<LayoutContent>().Any())
            {
                root.FloatingWindows.Remove(window);
            }
            Insert(root, null, 0);
        }

        private void Insert(LayoutRoot root, ILayoutContainer destination, int index)
        {
            var strategy = root.Manager?.LayoutUpdateStrategy;
            bool placed = strategy != null && strategy.BeforeInsertAnchorable(root, this, destination);
            if (!placed)
            {
                if (destination is LayoutGroup<LayoutAnchorable> group && ReferenceEquals(group.Root, root))
                {
                    group.Children.Insert(System.Math.Min(System.Math.Max(index, 0), group.Children.Count), this);
                }
                else
                {
                    root.RootPanel ??= new LayoutPanel();
                    root.RootPanel.Children.Add(new LayoutAnchorablePane(this));
                }
            }
            strategy?.AfterInsertAnchorable(root, this);
        }
    }
}
