using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Prisarix.Utils
{
    /// <summary>
    /// Reads of the WPF element tree.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Every element of type <typeparamref name="T"/> below <paramref name="element"/> in the visual tree (the
        /// element itself not included), depth first; empty for a null element.
        /// </summary>
        public static IEnumerable<T> FindChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null)
            {
                yield break;
            }

            var count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T found)
                {
                    yield return found;
                }

                foreach (var descendant in child.FindChildrenOfType<T>())
                {
                    yield return descendant;
                }
            }
        }
    }
}
