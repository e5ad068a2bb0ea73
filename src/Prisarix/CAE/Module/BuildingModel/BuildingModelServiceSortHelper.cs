/*
 * Reorders a tree in place, one level at a time. Each node's children are sorted first by a fixed
 * type rank and then by their text using StringNumberComparer. The walk then continues into any
 * children that are area hierarchy nodes. An explicit stack replaces recursion, so a deep tree
 * does not grow the call stack, and a child whose type has no rank stops the sort with an
 * exception.
 */
using Prisarix.Studio.Tree;
using System;
using Prisarix.Platform;
using System.Linq;
using Prisarix.Studio;
using System.Collections.Generic;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel
{
    internal sealed class BuildingModelServiceSortHelper
    {
        public static void SortBuildingModel(IItemComposite node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            var stackToExpand = new Stack<IItemComposite>();
            stackToExpand.Push(node);

            while (stackToExpand.Count > 0)
            {
                var item = stackToExpand.Pop();
                // The sorted list is materialized with ToList before Clear, because the query
                // reads the same Children collection that is about to be emptied.
                var sortedChildren = item.Children
                    .OrderBy(GetTypeRank)
                    .ThenBy(child => child.Text, new StringNumberComparer())
                    .ToList();
                item.Children.BeginUpdate();
                item.Children.Clear();
                item.Children.AddRange(sortedChildren);
                item.Children.EndUpdate();
                // Only AreaHierarchyNodeViewModel children are pushed, and each is cast to
                // IItemComposite; the cast throws if such a child does not implement it.
                foreach (var child in item.Children)
                {
                    if (child is AreaHierarchyNodeViewModel)
                    {
                        stackToExpand.Push((IItemComposite)child);
                    }
                }
            }
        }

        /// <summary>
        /// The rank fixes the order among types: contours, then territories, zones, models with
        /// defined floors, buildings, floor wrappers, and last models flagged
        /// NotDefinedFloorsBuilding. Arms are tested top to bottom, so an item matching several
        /// patterns takes the earliest rank. A null item matches no type pattern and reaches the
        /// throwing arm.
        /// </summary>
        private static int GetTypeRank(IItem item)
        {
            return item switch
            {
                AreaHierarchyContourViewModel => 0,
                AreaHierarchyTerritoryViewModel => 1,
                AreaHierarchyZoneViewModel => 2,
                BuildingModel { NotDefinedFloorsBuilding: false } => 3,
                AreaHierarchyBuildingViewModel => 4,
                BuildingModelFloorWrapper => 5,
                BuildingModel { NotDefinedFloorsBuilding: true } => 6,
                _ => throw new InvalidOperationException($"Cannot sort unknown type {item?.GetType().Name}")
            };
        }
    }
}
