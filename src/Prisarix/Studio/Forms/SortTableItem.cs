using System;
using System.Collections.Generic;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// A node of a sort table, kept in a file: the user puts the children in the order the tree
    /// is to show them, and marks which elements start expanded. Any change of the table's
    /// structure marks the whole table as changed.
    /// </summary>
    [ItemSerializable(Name = "SortTableItem")]
    public class SortTableItem : ItemComposite, ISortTableItem
    {
        private bool _hasChanges;
        private bool _expand;

        public SortTableItem()
        {
            Children.CollectionChanged += (sender, e) => MarkChanged();
        }

        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.Platform.Images.Sort };

        /// <summary>
        /// Whether the tree element of this node starts expanded.
        /// </summary>
        [ItemPropertySerializable]
        public bool Expand
        {
            get => _expand;
            set
            {
                if (_expand == value)
                {
                    return;
                }

                _expand = value;
                MarkChanged();
            }
        }

        /// <summary>
        /// Whether the node keeps its own expand state, which the user sets with its check box.
        /// </summary>
        [ItemPropertySerializable]
        public bool OwnExpandFlag { get; set; }

        /// <summary>
        /// The expand state is the check box of the node when the node keeps its own state.
        /// </summary>
        public override bool IsCheckable => OwnExpandFlag;

        public override bool? IsChecked
        {
            get => Expand;
            set
            {
                Expand = value == true;
                base.IsChecked = value;
            }
        }

        /// <summary>
        /// Whether the table changed since it was last saved; set on the root of the table.
        /// </summary>
        public bool HasChanges
        {
            get => _hasChanges;
            set
            {
                if (_hasChanges == value)
                {
                    return;
                }

                _hasChanges = value;
                HasChangesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when <see cref="HasChanges"/> changes.
        /// </summary>
        public event EventHandler HasChangesChanged;

        /// <summary>
        /// Takes the text, the expand state and the sorting of <paramref name="item"/>. Derived
        /// nodes decide the expand state their own way.
        /// </summary>
        public virtual void Build(IItem item)
        {
            Text = item.Text;
            Name = item.Name;
            if (item is IItemComposite composite)
            {
                IsSorted = composite.IsSorted;
            }
        }

        /// <summary>
        /// Makes a sort table of <typeparamref name="TSort"/> nodes that follows the tree of
        /// <paramref name="item"/>: one node for the item and one for each of its children, in
        /// their order, at every level.
        /// </summary>
        public static ISortTableItem BuildExpandStateItem<TSort>(IItem item) where TSort : SortTableItem, new()
        {
            if (item == null)
            {
                return null;
            }

            var node = new TSort();
            node.Build(item);
            if (item is IItemComposite composite)
            {
                foreach (var child in composite.Children)
                {
                    var childNode = BuildExpandStateItem<TSort>(child);
                    if (childNode != null)
                    {
                        node.Children.Add(childNode);
                    }
                }
            }

            node.HasChanges = false;
            return node;
        }

        public ISortTableItem GetChild(string text)
        {
            foreach (var child in Children)
            {
                if (child is ISortTableItem sortTableItem && child.Text == text)
                {
                    return sortTableItem;
                }
            }

            return null;
        }

        public int IndexOf(string text)
        {
            var index = 0;
            foreach (var child in Children)
            {
                if (child is ISortTableItem)
                {
                    if (child.Text == text)
                    {
                        return index;
                    }

                    index++;
                }
            }

            return -1;
        }

        protected override IItem CreateItem()
        {
            return new SortTableItem();
        }

        /// <summary>
        /// Marks the root of the table as changed.
        /// </summary>
        private void MarkChanged()
        {
            SortTableItem root = this;
            while (root.Parent is SortTableItem parent)
            {
                root = parent;
            }

            root.HasChanges = true;
        }
    }
}
