// Stand-in for AvalonDock's LayoutElement and LayoutGroup: a tree node, and a node that keeps its children.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace AvalonDock.Layout
{
    /// <summary>An element of a layout; it knows its container.</summary>
    public abstract class LayoutElement : ILayoutElement
    {
        public ILayoutContainer Parent { get; private set; }

        /// <summary>The root above the element: the nearest ancestor that is one.</summary>
        public ILayoutRoot Root
        {
            get
            {
                ILayoutElement element = this;
                while (element != null)
                {
                    if (element is ILayoutRoot root)
                    {
                        return root;
                    }
                    element = element.Parent;
                }
                return null;
            }
        }

        internal void SetParent(ILayoutContainer parent)
        {
            Parent = parent;
        }

        /// <summary>Tells the root that the layout under it changed.</summary>
        internal void RaiseUpdated()
        {
            (Root as LayoutRoot)?.FireUpdated();
        }

        /// <summary>
        /// Takes an element into this container: it leaves the container it was in first.
        /// </summary>
        internal void Adopt(ILayoutElement element)
        {
            if (element is LayoutElement child)
            {
                if (child.Parent != null && !ReferenceEquals(child.Parent, this))
                {
                    child.Parent.RemoveChild(child);
                }
                child.SetParent((ILayoutContainer)this);
            }
        }

        /// <summary>Lets go of an element that left this container.</summary>
        internal void Release(ILayoutElement element)
        {
            if (element is LayoutElement child && ReferenceEquals(child.Parent, this))
            {
                child.SetParent(null);
            }
        }
    }

    /// <summary>A container whose children are a collection of one kind.</summary>
    public abstract class LayoutGroup<T> : LayoutElement, ILayoutContainer
        where T : class, ILayoutElement
    {
        protected LayoutGroup()
        {
            Children.CollectionChanged += OnChildrenChanged;
        }

        private HashSet<T> _known = new HashSet<T>();

        public ObservableCollection<T> Children { get; } = new ObservableCollection<T>();

        IEnumerable<ILayoutElement> ILayoutContainer.Children => Children.Cast<ILayoutElement>();

        public int ChildrenCount => Children.Count;

        public void RemoveChild(ILayoutElement element)
        {
            if (element is T child)
            {
                Children.Remove(child);
            }
        }

        private void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Compared with the children as they were, so that a reset lets go of every old child.
            var now = new HashSet<T>(Children);
            foreach (var element in _known.Where(element => !now.Contains(element)))
            {
                Release(element);
            }
            foreach (var element in Children.Where(element => !_known.Contains(element)))
            {
                Adopt(element);
            }
            _known = now;
            OnChildrenChanged();
            RaiseUpdated();
        }

        /// <summary>Called after the children changed.</summary>
        protected virtual void OnChildrenChanged()
        {
        }
    }
}
