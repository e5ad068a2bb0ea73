/*
 * Edits a set of extra equipment as a list of entries, one per database object with its count.
 * SetExtraEquip copies the dictionary into entry objects; the list shows them and the property
 * grid edits the selected one. Remove drops the selected entry. GetExtraEquip builds a new
 * dictionary from the entries as they stand. The list is refilled after each edit or removal so
 * its texts stay current.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Prisarix.Data
{
    /// <summary>
    /// Правка дополнительного оборудования спецификации: список записей (объект базы и количество)
    /// слева и свойства выбранной записи справа; количество правится в свойствах, лишние записи
    /// удаляются кнопкой. <see cref="GetExtraEquip"/> отдаёт список, каким он стал.
    /// </summary>
    internal sealed class SpecExtraEquipmentEditorForm : Form
    {
        private readonly ListBox _list;
        private readonly System.Windows.Forms.PropertyGrid _propertyGrid;
        private readonly List<SpecExtraEquipObjectItem> _items = new List<SpecExtraEquipObjectItem>();

        public SpecExtraEquipmentEditorForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            Size = new Size(720, 480);

            // Entries are shown by their Text property.
            _list = new ListBox { Dock = DockStyle.Left, Width = 300, IntegralHeight = false, DisplayMember = "Text" };
            // The grid edits the selected entry directly. _propertyGrid is assigned below, but it
            // is only read when the selection changes.
            _list.SelectedIndexChanged += (_, _) => _propertyGrid.SelectedObject = _list.SelectedItem;
            _propertyGrid = new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            // After an edit the list is refilled, so the changed entry's text is drawn again.
            _propertyGrid.PropertyValueChanged += (_, _) => RefreshTexts();

            var remove = new Button { Text = "Remove", Width = 90 };
            remove.Click += (_, _) => RemoveSelected();
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Height = 40,
                Padding = new Padding(6)
            };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(remove);

            Controls.Add(_propertyGrid);
            // Controls later in the collection are docked first: the buttons take the bottom, the
            // list the left, the splitter sits beside it, and the grid fills what remains.
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(_list);
            Controls.Add(buttons);
            // Enter closes with OK. Closing the window any other way gives Cancel, and the caller
            // decides whether to read the result.
            AcceptButton = ok;
        }

        /// <summary>
        /// Источник данных, из которого взяты объекты списка.
        /// </summary>
        public IDataSource DataSource { get; private set; }

        /// <summary>
        /// Показывает записи: по одной на объект базы с его количеством.
        /// </summary>
        public void SetExtraEquip(Dictionary<IDataObject, int> extraEquip, IDataSource dataSource)
        {
            DataSource = dataSource;
            _items.Clear();
            if (extraEquip != null)
            {
                // Null keys are skipped, and each entry takes its count from the dictionary.
                foreach (var pair in extraEquip.Where(p => p.Key != null))
                {
                    _items.Add(new SpecExtraEquipObjectItem(pair.Key) { Count = pair.Value });
                }
            }

            RefreshTexts();
        }

        /// <summary>
        /// Записи, какими они стали: объект базы и его количество.
        /// </summary>
        public Dictionary<IDataObject, int> GetExtraEquip()
        {
            // Keys are distinct because every entry came from one key of the dictionary passed in;
            // removed entries are left out.
            return _items.ToDictionary(item => item.DataObject, item => item.Count);
        }

        private void RemoveSelected()
        {
            if (_list.SelectedItem is SpecExtraEquipObjectItem item)
            {
                // Only the local list changes until GetExtraEquip is called.
                _items.Remove(item);
                RefreshTexts();
            }
        }

        private void RefreshTexts()
        {
            var selected = _list.SelectedItem;
            // BeginUpdate and EndUpdate keep the list from redrawing for each added item.
            _list.BeginUpdate();
            // Clearing drops the selection, so it is restored below when that entry still exists;
            // after a removal nothing is selected.
            _list.Items.Clear();
            foreach (var item in _items)
            {
                _list.Items.Add(item);
            }

            if (selected != null && _items.Contains(selected))
            {
                _list.SelectedItem = selected;
            }

            _list.EndUpdate();
        }
    }
}
