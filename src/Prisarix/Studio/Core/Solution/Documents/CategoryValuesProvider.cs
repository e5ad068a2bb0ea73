/*
 * Supplies the category choices for an item: the distinct, non-blank categories of the visible
 * documents among its siblings, sorted.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Core.Solution.Documents
{
    internal sealed class CategoryValuesProvider : ValueListConverterNonExclusive<IItem, string>
    {
        protected override List<string> GetValues(IItem item)
        {
            List<string> values = new List<string>();
            // A null item or an item without a parent yields an empty list.
            if (item is null)
            {
                return values;
            }
            if (item.Parent is null)
            {
                return values;
            }
            foreach (IItem docItem in item.Parent.Children)
            {
                if (!(docItem is IDocument))
                {
                    continue;
                }
                if (!docItem.IsVisible)
                {
                    continue;
                }
                // Duplicates are skipped, so each category appears once however many documents
                // share it.
                if (values.Contains(((ICategoryProvider)docItem).Category))
                {
                    continue;
                }
                if (string.IsNullOrWhiteSpace(((ICategoryProvider)docItem).Category))
                {
                    continue;
                }
                values.Add(((ICategoryProvider)docItem).Category);
            }
            // Sorted, so the order does not depend on the order of the siblings.
            CollectionUtills.InsertionSort(values);
            return values;
        }
    }
}
