/*
 * Wraps a WPF object grid in a WinForms user control and fills it with a list of system layers.
 * The grid is configured once, right after the designer builds it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Acad;
using Prisarix.Studio.WPF.DataGridObjects;

namespace Prisarix.Settings
{
    // UI: Элемент управления слоями
    internal partial class LayersSettingsControl : UserControl
    {
        public LayersSettingsControl()
        {
            InitializeComponent();

            // Selection is per cell, with no add-row, popup menu or row headers. Row and column
            // virtualization are off, so every cell is realized up front.
            _dataGridObjects.SelectionMode               = System.Windows.Controls.DataGridSelectionUnit.Cell;
            _dataGridObjects.AllowUserToAddRows          = false;
            _dataGridObjects.ShowPopupMenu               = false;
            _dataGridObjects.RowHeadersVisible           = false;
            _dataGridObjects.EnableColumnVirtualization  = false;
            _dataGridObjects.EnableRowVirtualization     = false;
        }

        public void SetData(List<AcadSystemLayer> list)
        {
            // The grid receives the element type together with the list.
            _dataGridObjects.SetData(typeof(AcadSystemLayer), list);
        }
    }
}
