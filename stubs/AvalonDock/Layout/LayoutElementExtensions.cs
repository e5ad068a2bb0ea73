// Stand-in for AvalonDock's layout extension methods: walking the tree and finding an element's side.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace AvalonDock.Layout
{
    /// <summary>Walks a layout tree.</summary>
    public static class LayoutElementExtensions
    {
        /// <summary>Every element under the given one, depth first.</summary>
        public static IEnumerable<ILayoutElement> Descendents(this ILayoutElement element)
        {
            if (!(element is ILayoutContainer container))
            {
                yield break;
            }
            foreach (var child in container.Children.ToList())
            {
                yield return child;
                foreach (var descendent in child.Descendents())
                {
                    yield return descendent;
                }
            }
        }

        /// <summary>The nearest container of the given type above the element, or null.</summary>
        public static T FindParent<T>(this ILayoutElement element)
        {
            var parent = element.Parent;
            while (parent != null)
            {
                if (parent is T found)
                {
                    return found;
                }
                parent = parent.Parent;
            }
            return default;
        }

        /// <summary>
        /// The side of the nearest split that the element lies at: the first part of a
        /// horizontal split is the left, the rest the right; of a vertical one, the top and the
        /// bottom.
        /// </summary>
        public static AnchorSide GetSide(this ILayoutElement element)
        {
            ILayoutElement part = element;
            var parent = element.Parent;
            while (parent != null && !(parent is LayoutPanel))
            {
                part = parent;
                parent = parent.Parent;
            }
            if (parent is LayoutPanel panel && panel.Children.Count > 0)
            {
                bool first = ReferenceEquals(panel.Children[0], part);
                return panel.Orientation == Orientation.Horizontal
                    ? first ? AnchorSide.Left : AnchorSide.Right
                    : first ? AnchorSide.Top : AnchorSide.Bottom;
            }
            return AnchorSide.Right;
        }
    }
}
