using System;
using System.Collections.Generic;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// A tree of items, as the menu commands, property pages and editors see it whether the tree is
    /// the WPF control or its Windows Forms wrapper.
    /// </summary>
    public interface ITreeControl
    {
        /// <summary>
        /// The first selected item, or null; assigning selects the item.
        /// </summary>
        IItem SelectedItem { get; set; }

        /// <summary>
        /// All selected items.
        /// </summary>
        IItem[] SelectedItemList { get; }

        /// <summary>
        /// The root items of the tree.
        /// </summary>
        List<IItem> RootList { get; }

        /// <summary>
        /// Adds a root item.
        /// </summary>
        void AddRoot(IItem item);

        /// <summary>
        /// The property grid that shows the selected item, or null.
        /// </summary>
        IPropertyGridControl PropertyGrid { get; set; }

        /// <summary>
        /// Occurs when the selection changes.
        /// </summary>
        event EventHandler SelectedItemChanged;

        /// <summary>
        /// Items that the tree shows; null shows all.
        /// </summary>
        Predicate<IItem> Filter { get; set; }

        /// <summary>
        /// Items that are visible; null shows all.
        /// </summary>
        Predicate<IItem> VisibilityFilter { get; set; }

        /// <summary>
        /// Items whose children may be expanded; null allows all.
        /// </summary>
        Predicate<IItem> ExpandFilter { get; set; }

        /// <summary>
        /// Forbids editing in the tree.
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Stops redrawing until <see cref="EndUpdate"/>.
        /// </summary>
        void BeginUpdate();

        /// <summary>
        /// Redraws after <see cref="BeginUpdate"/>.
        /// </summary>
        void EndUpdate();

        /// <summary>
        /// Moves the selected item one place up among its siblings.
        /// </summary>
        void MoveUpSelectedItem();

        /// <summary>
        /// Moves the selected item one place down among its siblings.
        /// </summary>
        void MoveDownSelectedItem();

        /// <summary>
        /// Показываются ли (приглушённо) элементы, не прошедшие фильтр.
        /// </summary>
        bool ShowFiltredItems { get; set; }

        /// <summary>
        /// Непрозрачность элементов, не прошедших фильтр.
        /// </summary>
        double FiltredItemsOpacity { get; set; }
    }
}
