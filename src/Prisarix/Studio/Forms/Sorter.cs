/*
 * Holds a sort table of type TSort and reconciles it with a freshly built one. Load reads a table
 * from a path, UpdateSortTable builds a new table through CreateNewSortTable and merges it into
 * the current one, and Save writes the table and clears HasChanges. Listeners to SortTableChanged
 * are only notified when RiseSortTableChanged is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
	public class Sorter<TSort> where TSort : SortTableItem, new()
    {
        public event EventHandler? SortTableChanged;
        /// <summary>
        /// The delegate is copied to a local first, so a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        public void RiseSortTableChanged()
        {
            var handler = SortTableChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private TSort? _sortTable;

        public TSort? SortTable
        {
            get => _sortTable;
		    private set
            {
                if (_sortTable == value) 
                    return;
                _sortTable = value;
                SortTable!.HasChanges = true;
            }
        }

        /// <summary>
        /// Reads the sort table saved by <see cref="Save"/>; the current table is dropped. With no
        /// readable table at the path the sorter has none until <see cref="UpdateSortTable"/>
        /// builds a fresh one.
        /// </summary>
        public virtual void Load(string path)
        {
            // The field is assigned rather than the property, so loading does not set HasChanges.
            _sortTable = ItemSerializer.Serializer.Load(path) as TSort;
        }

        public virtual void Save(string path)
        {
            ItemSerializer.Serializer.Save(path, SortTable);
            SortTable!.HasChanges = false;
        }

        public virtual void UpdateSortTable()
        {
            var newSortTable = CreateNewSortTable();
            // The two-argument merge returns the current table instance itself, so the setter sees
            // the same reference and a merge alone does not set HasChanges.
            if (SortTable == null)
                SortTable = newSortTable;
            else if (newSortTable != null)
                SortTable = MergeSortTables(newSortTable, SortTable);
        }

        public virtual TSort MergeSortTables(TSort newSortTable)
        {
            if (SortTable == null)
            {
                SortTable = newSortTable;
                return SortTable;
            }

            return MergeSortTables(newSortTable, SortTable);
        }

        /// <summary>
        /// Works recursively by Text on TSort children only. A loaded child with a same-Text new
        /// child is merged into and keeps its place, a loaded child with no match is removed, and
        /// new children with unseen Text are appended. Example: loaded [B, A, X] and new [A, B, C]
        /// give [B, A, C]. With duplicate Text, the first match wins.
        /// </summary>
        protected virtual TSort MergeSortTables(TSort newSortTable, TSort loadedSortTable)
        {
            var itemsToRemove = new List<TSort>();

            foreach (TSort customItem in loadedSortTable.Children.OfType<TSort>())
            {
                TSort? newNode = null;
                foreach (TSort item in newSortTable.Children.OfType<TSort>())
                {
                    if (item.Text == customItem.Text)
                    {
                        newNode = item;
                        break;
                    }
                }

                if (newNode != null)
                    MergeSortTables(newNode, customItem);
                else
                    itemsToRemove.Add(customItem);
            }

            // Removal waits until the loop ends so Children is not modified while it is being
            // enumerated.
            foreach (var item in itemsToRemove)
            {
                loadedSortTable.Children.Remove(item);
            }

            var itemsToAdd = new List<TSort>();

            foreach (TSort item in newSortTable.Children.OfType<TSort>())
            {
                bool hasInList = false;
                foreach (TSort customItem in loadedSortTable.Children.OfType<TSort>())
                {
                    if (item.Text == customItem.Text)
                    {
                        hasInList = true;
                        break;
                    }
                }

                if (!hasInList)
                    itemsToAdd.Add(item);
            }

            foreach (var item in itemsToAdd)
            {
                loadedSortTable.Children.Add(item);
            }

            return loadedSortTable;
        }

        /// <summary>
        /// The default builds an empty TSort; a derived sorter overrides this to supply the current
        /// entries.
        /// </summary>
        protected virtual TSort CreateNewSortTable()
        {
            return new TSort();
        }
    }
}
