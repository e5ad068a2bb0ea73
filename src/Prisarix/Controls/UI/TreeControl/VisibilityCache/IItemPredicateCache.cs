/*
 * Caches one boolean per ItemViewModel: GetOrAddValue returns the stored value or computes it with
 * valueProvider. Both arguments must be non-null.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Studio.WPF.TreeControl.ViewModel;

namespace Prisarix.Controls.UI.TreeControl.VisibilityCache
{
    public interface IItemPredicateCache
    {
        bool GetOrAddValue([NotNull] ItemViewModel key, [NotNull] Func<ItemViewModel, bool> valueProvider);
    }
}
