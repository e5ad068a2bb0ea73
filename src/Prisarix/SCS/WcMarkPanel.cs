/*
 * Lets the user edit the masks of markable items. SetManager fills the grid with the service's
 * items, sorted by Text. Selecting a row lists that item's fields in the tree and loads its mask
 * into the text box. Double-clicking a field inserts its localized name in angle brackets at the
 * caret. Each text change is written back to the selected grid item, and its row is refreshed. The
 * grid, tree and text box share state only through the grid's selected object.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Prisarix.CAE.Localization;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Model.Markable;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.SCS
{
    public sealed class WcMarkPanel : UserControl
    {
        #region === WcMarkPanel() ===============================================
        public WcMarkPanel()
        {
            // This must run before the subscription below, because it creates _treeControl.
            InitializeComponent();
            // Double-clicking a parameter in the tree inserts it into the mask being edited.
            _treeControl.DblClick += treeControl1_TreeView_MouseDoubleClick;
        }
        #endregion
        #region === SetManager( ... ) ===========================================
        public void SetManager(ICaeMarkableService caeMarkableService)
        {
            Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));

            _manager = caeMarkableService;
            // The grid is sorted by Text but holds the service's own items, so mask edits here
            // change them directly.
            var markList = _manager.MarkList.OrderBy(markInfo => markInfo.Text).ToList();

            // The grid gets a new sorted list, so later additions or removals in MarkList do not
            // appear until SetManager runs again.
            _dataGridObjects.SetData(typeof (MarkableInfo), markList);
        }
        #endregion
        #region === _dataGridObjects_SelectionChanged ===========================
        private void _dataGridObjects_SelectionChanged(object sender, EventArgs e)
        {
            // With no selected item the tree stays empty, but the text box keeps the previous
            // mask.
            _treeControl.ClearTree();

            // A null selection, or one that is not a MarkableInfo, stops here.
            if (!(_dataGridObjects.SelectedObject is MarkableInfo markableInfo))
                return;

            // Each field becomes its own root; the tree was cleared above, so roots from the
            // previous item do not pile up.
            foreach (var fieldInfo in markableInfo.Fields)
                _treeControl.AddRoot(fieldInfo);

            // Setting Text raises TextChanged, which writes the same mask back to this item.
            _textBox.Text = markableInfo.Mask;
        }
        #endregion
        #region === treeControl1_TreeView_MouseDoubleClick ======================
        private void treeControl1_TreeView_MouseDoubleClick(object sender, EventArgs eventArgs)
        {
            // A double-click on anything but a field entry, or with nothing selected in the tree,
            // changes nothing.
            if (!(_treeControl.SelectedItem is MarkableInfo.MarkFieldInfo markAttr))
                return;

            // Inserts "<name>" at the caret and puts the caret after the closing bracket: text
            // "AB", caret 1, name "Len" gives "A<Len>B" with caret 1 + 3 + 2 = 6.
            if (_textBox.SelectionStart >= 0)
            {
                var text = _textBox.Text;
                var textBeforeCaret = text.Substring(0, _textBox.SelectionStart);
                // With the caret at the end this part is empty: "AB" with caret 2 becomes
                // "AB<Len>" with caret 7.
                var textAfterCaret = text.Substring(_textBox.SelectionStart, text.Length - _textBox.SelectionStart);
                // The inserted name is the localized text, so the mask stores the placeholder in
                // the current display language.
                _textBox.Text = textBeforeCaret + "<" + Prisarix.Platform.Localization.LocalizationManager.Localize(markAttr.MarkAttr.Text) + ">" + textAfterCaret;
                // The 2 accounts for the two angle brackets.
                var newStart = textBeforeCaret.Length + Prisarix.Platform.Localization.LocalizationManager.Localize(markAttr.MarkAttr.Text).Length + 2;
                // Replacing Text moves the caret, so it is set again here.
                _textBox.SelectionStart = newStart;
            }
            else
                _textBox.Text += "<" + Prisarix.Platform.Localization.LocalizationManager.Localize(markAttr.MarkAttr.Text) + ">";

            // With no grid selection, the inserted placeholder stays only in the text box.
            if (!(_dataGridObjects.SelectedObject is MarkableInfo markableInfo))
                return;

            // The Text change above has already written the mask through TextChanged; this repeats
            // it for the selected item.
            markableInfo.Mask = _textBox.Text;
            _dataGridObjects.UpdateRowRepresentation(markableInfo);
        }
        #endregion
        #region === _textBox_TextChanged ========================================
        /// <summary>
        /// Every edit is written to the selected item at once and its row is refreshed; with
        /// nothing selected the text is kept only in the box.
        /// </summary>
        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            if (!(_dataGridObjects.SelectedObject is MarkableInfo selectedInfo))
                return;

            selectedInfo.Mask = _textBox.Text;
            _dataGridObjects.UpdateRowRepresentation(selectedInfo);
        }
        #endregion
        #region === Dispose( ... ) ==============================================
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit Dispose; base.Dispose then
            // handles the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region === InitializeComponent() =======================================
        /// <summary>
        /// Puts the grid in the left panel of the split container and the tree in the right. The
        /// mask box is docked to the bottom, and the SelectionChanged and TextChanged handlers are
        /// wired up.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            _dataGridObjects = new Prisarix.Studio.Forms.DataGridObjects();
            splitContainer3 = new System.Windows.Forms.SplitContainer();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            _treeControl = new Prisarix.Studio.Forms.TreeControl();
            groupBox2 = new System.Windows.Forms.GroupBox();
            _textBox = new System.Windows.Forms.TextBox();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // _dataGridObjects
            // 
            _dataGridObjects.AllowUserToAddRows = false;
            _dataGridObjects.AllowUserToResizeColumns = false;
            _dataGridObjects.AllowUserToResizeRows = false;
            _dataGridObjects.BackgroundColor = System.Drawing.SystemColors.Window;
            _dataGridObjects.ColumnHeadersVisible = true;
            _dataGridObjects.ColumnSizeType = Prisarix.Studio.Forms.DataGridObjects.ColumnSizeTypeEnum.None;
            _dataGridObjects.ConfigPath = null;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            _dataGridObjects.DefaultCellStyle = dataGridViewCellStyle1;
            _dataGridObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            _dataGridObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
            _dataGridObjects.HasPropertiesBtn = false;
            _dataGridObjects.Location = new System.Drawing.Point(3, 16);
            _dataGridObjects.MultiSelect = false;
            _dataGridObjects.Name = "_dataGridObjects";
            _dataGridObjects.RowHeadersVisible = false;
            _dataGridObjects.RowHeadersWidth = 41;
            _dataGridObjects.SelectedObject = null;
            _dataGridObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            _dataGridObjects.ShowHeaders = true;
            _dataGridObjects.ShowPopupMenu = false;
            _dataGridObjects.ShowPropertyPage = false;
            _dataGridObjects.ShowToolStrip = false;
            _dataGridObjects.Size = new System.Drawing.Size(322, 275);
            _dataGridObjects.TabIndex = 0;
            _dataGridObjects.SelectionChanged += new System.EventHandler(_dataGridObjects_SelectionChanged);
            // 
            // splitContainer3
            // 
            splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer3.Location = new System.Drawing.Point(0, 0);
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Panel1.Controls.Add(groupBox1);
            splitContainer3.Panel2.Controls.Add(groupBox3);
            splitContainer3.Size = new System.Drawing.Size(511, 294);
            splitContainer3.SplitterDistance = 328;
            splitContainer3.TabIndex = 1;
            splitContainer3.TabStop = false;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(_dataGridObjects);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(328, 294);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = CaeProjectLocalizationDictionary.Маски.GetLocalizedString();
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(_treeControl);
            groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox3.Location = new System.Drawing.Point(0, 0);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(179, 294);
            groupBox3.TabIndex = 5;
            groupBox3.TabStop = false;
            groupBox3.Text = CaeProjectLocalizationDictionary.СписокПараметров.GetLocalizedString();
            // 
            // _treeControl
            // 
            _treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _treeControl.ExpandFilter = null;
            _treeControl.VisibilityFilter = null;
            _treeControl.ItemSorter = null;
            _treeControl.Location = new System.Drawing.Point(3, 16);
            _treeControl.Name = "_treeControl";
            _treeControl.PropertyGrid = null;
            _treeControl.SelectedItem = null;
            _treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            _treeControl.ShowImages = true;
            _treeControl.ShowNodeToolTips = true;
            _treeControl.Size = new System.Drawing.Size(173, 275);
            _treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            _treeControl.TabIndex = 0;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(_textBox);
            groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            groupBox2.Location = new System.Drawing.Point(0, 294);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(511, 38);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            groupBox2.Text = CaeProjectLocalizationDictionary.РедактированиеМаски.GetLocalizedString();
            // 
            // _textBox
            // 
            _textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            _textBox.Location = new System.Drawing.Point(3, 16);
            _textBox.Name = "_textBox";
            _textBox.Size = new System.Drawing.Size(505, 20);
            _textBox.TabIndex = 0;
            _textBox.TextChanged += new System.EventHandler(_textBox_TextChanged);
            // 
            // WcMarkPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainer3);
            Controls.Add(groupBox2);
            Name = "WcMarkPanel";
            Size = new System.Drawing.Size(511, 332);
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            splitContainer3.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
        #region === Fields  =====================================================
        /// <summary>
        /// Set by SetManager; the grid's items are taken from its MarkList.
        /// </summary>
        private ICaeMarkableService _manager; 
        private System.ComponentModel.IContainer components;
        private Prisarix.Studio.Forms.DataGridObjects _dataGridObjects;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox _textBox;
        private Prisarix.Studio.Forms.TreeControl _treeControl;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox groupBox3;
        #endregion
    }
}
