/*
 * Adds add, copy, erase, move up and move down buttons to a ListControl. Each button acts on the
 * bound Items collection, and the control's CollectionChanged handling updates the rows, after
 * which the handlers reselect a row by its ListView index. Construct the editor, set Creator and
 * Copier, then call Initialize once to place the buttons. The handlers treat the selected row
 * index as a collection index, so they rely on rows matching the collection order one to one, with
 * no Filter and no sorting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
    public sealed class ListEditor : ListControlExtension
    {
        #region Создатель произвольных элементов

        /// <summary>
        /// Only the first creator is used by the add button.
        /// </summary>
        public List<ItemCreator> Creator { get; } = new List<ItemCreator>();

        #endregion

        #region Кнопки управления элементами

        /// <summary>
        /// Not readonly, because Initialize can replace the add button with a drop-down variant.
        /// </summary>
        private ToolStripItem _addButton;
        private ItemCopier _copier;

        private readonly ToolStripItem _eraseButton;
        private readonly ToolStripItem _upButton;
        private readonly ToolStripItem _downButton;
        private readonly ToolStripItem _copyButton;

        #endregion

        public ListEditor(ListControl listControl) : base(listControl)
        {
            _addButton = new ToolStripButton();
            _copyButton = new ToolStripButton();
            _eraseButton = new ToolStripButton();
            _upButton = new ToolStripButton();
            _downButton = new ToolStripButton();
        }

        public void Initialize(bool dropDownAdd)
        {
            var toolStrip = AddToolStrip();
            toolStrip.Name = "listEditor";

            // The drop-down replacement keeps any Enabled state already set on the plain button,
            // for example by BanCollectionChange.
            if (dropDownAdd)
                _addButton = new ToolStripDropDownButton
                {
                    Enabled = _addButton.Enabled,
                    ShowDropDownArrow = true
                };

            CreateButton.Add(_addButton);
            _addButton.Click += AddButtonClick;

            CreateButton.Copy(_copyButton);
            _copyButton.Click += CopyButtonClick;

            CreateButton.Erase(_eraseButton);
            _eraseButton.Click += EraseButtonClick;

            CreateButton.Up(_upButton);
            _upButton.Click += UpButtonClick;

            CreateButton.Down(_downButton);
            _downButton.Click += DownButtonClick;

            toolStrip.Items.AddRange(new ToolStripItem[]
                                         {
                                             _addButton,
                                             _copyButton,
                                             _eraseButton,
                                             _upButton,
                                             _downButton
                                         });
        }

        /// <summary>
        /// A copier enables the copy button and null disables it. Setting it after
        /// BanCollectionChange turns the copy button back on.
        /// </summary>
        public ItemCopier Copier
        {
            get => _copier;
            set
            {
                _copier = value;
                _copyButton.Enabled = _copier != null;
            }
        }

        #region Обработчики событий

        private void AddButtonClick(object sender, EventArgs e)
        {
            if (Creator.Count <= 0)
                return;
            var item = Creator[0].Invoke();
            if (item == null) return;
            _listControl.Items.Add(item);
            // The new row is assumed to be the last one, appended while the collection's Add event
            // was being handled.
            SelectItem(_listControl.ListView.Items.Count - 1);
        }

        private void CopyButtonClick(object sender, EventArgs e)
        {
            if (_copier == null)
                return;

            if (_listControl.ListView.SelectedIndices.Count <= 0)
                return;

            var selectedItem = _listControl.SelectedItem;
            var item = _copier(selectedItem);
            if (item == null) return;
            _listControl.Items.Add(item);
        }

        private void EraseButtonClick(object sender, EventArgs e)
        {
            if (_listControl.ListView.SelectedIndices.Count <= 0)
                return;

            // Example: with 3 rows, erasing index 2 leaves 2 rows, so index equals the count and
            // the selection moves back to index 1.
            int index = _listControl.ListView.SelectedIndices[0];
            _listControl.Items.Remove(_listControl.Items[index]);

            int items = _listControl.ListView.Items.Count;
            if (items == 0) return;
            if (index == items)
                index--;

            SelectItem(index);
        }

        private void UpButtonClick(object sender, EventArgs e)
        {
            if (_listControl.ListView.SelectedIndices.Count <= 0)
                return;

            int index = _listControl.ListView.SelectedIndices[0];

            if (index == 0) return;

            // The arguments are evaluated left to right, so from index 2 this swaps 2 and 1, and
            // index is then 1 for the reselect.
            _listControl.SwapItems(index, --index);
            SelectItem(index);
        }

        private void DownButtonClick(object sender, EventArgs e)
        {
            if (_listControl.ListView.SelectedIndices.Count <= 0)
                return;

            int index = _listControl.ListView.SelectedIndices[0];

            if (index == _listControl.ListView.Items.Count - 1) return;

            // The pre-increment makes this swap index with index + 1 and leaves index on the moved
            // item's new row.
            _listControl.SwapItems(index, ++index);

            SelectItem(index);
        }

        private void SelectItem(int index)
        {
            _listControl.ListView.Items[index].Selected = true;
            _listControl.ListView.EnsureVisible(index);
        }

        #endregion

        /// <summary>
        /// Disables all five buttons without removing their click handlers.
        /// </summary>
        public void BanCollectionChange()
        {
            _addButton.Enabled = false;
            _eraseButton.Enabled = false;
            _upButton.Enabled = false;
            _downButton.Enabled = false;
            _copyButton.Enabled = false;
        }
    }
}
