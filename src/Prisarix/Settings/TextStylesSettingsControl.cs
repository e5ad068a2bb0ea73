using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.Settings
{
    // UI: Элемент управления стилями текста
    /// <summary>
    /// The text settings page: a table of the text settings (purpose, style, height) and, under it, the
    /// properties of the row chosen, where the style is picked from the database's text styles and the
    /// height typed. The text styles of the current drawing that the database lacks are offered below:
    /// "Add" copies the chosen one into the database, after which it can be picked. The rows are the
    /// caller's wrappers, edited in place.
    /// </summary>
    internal sealed class TextStylesSettingsControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private GroupBox _groupBox;
        private SplitContainer _split;
        private DataGridObjects _dataGridObjects;
        private PropertyGridControl _propertyGridControl;
        private Panel _docStylesPanel;
        private Label _docStylesLabel;
        private ComboBox _docStylesComboBox;
        private Button _addStyleButton;

        private string[] _dbTextStyles = Array.Empty<string>();
        private string[] _curDocTextStyles = Array.Empty<string>();

        public TextStylesSettingsControl()
        {
            InitializeComponent();

            _dataGridObjects.AllowUserToAddRows = false;
            _dataGridObjects.ShowToolStrip = false;
            _dataGridObjects.ShowPopupMenu = false;
            _dataGridObjects.RowHeadersVisible = false;
            _dataGridObjects.ShowPropertyPage = false;
            _dataGridObjects.SelectionChanged += OnSelectionChanged;
            _propertyGridControl.ShowToolStrip = false;
            _propertyGridControl.PropertyValueChanged += OnPropertyValueChanged;
            _addStyleButton.Click += OnAddStyleClick;
            _docStylesComboBox.SelectedIndexChanged += (sender, e) => UpdateAddButton();
            UpdateDocStyles();
        }

        /// <summary>
        /// Where a style of the current drawing is copied into the database; without it no style is offered
        /// for copying.
        /// </summary>
        public ICwCadTextStyleMgr CwCadTextStyleMgr { get; set; }

        /// <summary>
        /// The rows of the table: the wrappers are edited in place, so the caller saves what they hold.
        /// </summary>
        public void SetData(List<TextStyleSettingsRecordWraper> records)
        {
            Guard.ThrowIf.Argument.IsNull(records, nameof(records));
            _dataGridObjects.SetData(typeof(TextStyleSettingsRecordWraper), records);
            _propertyGridControl.SelectObject(records.FirstOrDefault());
        }

        /// <summary>
        /// The text styles of the current drawing; null is taken as none.
        /// </summary>
        public void SetCurDocTextStyles(string[] styles)
        {
            _curDocTextStyles = styles ?? Array.Empty<string>();
            UpdateDocStyles();
        }

        /// <summary>
        /// The text styles of the database, which the style of a row is picked from; null is taken as none.
        /// </summary>
        public void SetDbTextStyles(string[] styles)
        {
            _dbTextStyles = styles ?? Array.Empty<string>();
            UpdateDocStyles();
        }

        /// <summary>
        /// The drawing's styles that the database lacks (compared by name, ignoring case), in the drawing's order.
        /// </summary>
        private void UpdateDocStyles()
        {
            var missing = _curDocTextStyles
                .Where(style => !string.IsNullOrEmpty(style)
                                && !_dbTextStyles.Contains(style, StringComparer.OrdinalIgnoreCase))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray();
            _docStylesComboBox.Items.Clear();
            _docStylesComboBox.Items.AddRange(missing.Cast<object>().ToArray());
            if (missing.Length > 0)
                _docStylesComboBox.SelectedIndex = 0;
            UpdateAddButton();
        }

        private void UpdateAddButton()
        {
            _addStyleButton.Enabled = _docStylesComboBox.SelectedItem != null;
        }

        private void OnAddStyleClick(object sender, EventArgs e)
        {
            var style = _docStylesComboBox.SelectedItem as string;
            if (style == null || CwCadTextStyleMgr == null)
                return;

            // A style the database refuses stays on offer.
            if (CwCadTextStyleMgr.CloneTextStyleToDb(style) != ErrCode.sOK)
                return;

            _dbTextStyles = _dbTextStyles.Concat(new[] { style }).ToArray();
            UpdateDocStyles();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            var selected = _dataGridObjects.SelectedObject;
            if (selected != null)
                _propertyGridControl.SelectObject(selected);
        }

        private void OnPropertyValueChanged(object sender, PropertyGridValueChangedEventArgs e)
        {
            // The table shows the row changed in the property grid at once.
            var selected = _dataGridObjects.SelectedObject;
            if (selected != null)
                _dataGridObjects.UpdateString(selected);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _groupBox = new GroupBox();
            _split = new SplitContainer();
            _dataGridObjects = new DataGridObjects();
            _propertyGridControl = new PropertyGridControl();
            _docStylesPanel = new Panel();
            _docStylesLabel = new Label();
            _docStylesComboBox = new ComboBox();
            _addStyleButton = new Button();
            _groupBox.SuspendLayout();
            _split.Panel1.SuspendLayout();
            _split.Panel2.SuspendLayout();
            _split.SuspendLayout();
            _docStylesPanel.SuspendLayout();
            SuspendLayout();
            //
            // _dataGridObjects
            //
            _dataGridObjects.Dock = DockStyle.Fill;
            _dataGridObjects.Name = "_dataGridObjects";
            //
            // _propertyGridControl
            //
            _propertyGridControl.Dock = DockStyle.Fill;
            _propertyGridControl.Name = "_propertyGridControl";
            //
            // _split
            //
            _split.Dock = DockStyle.Fill;
            _split.Orientation = System.Windows.Forms.Orientation.Horizontal;
            _split.Name = "_split";
            _split.Panel1.Controls.Add(_dataGridObjects);
            _split.Panel2.Controls.Add(_propertyGridControl);
            _split.Size = new System.Drawing.Size(334, 220);
            _split.SplitterDistance = 130;
            //
            // _docStylesLabel
            //
            _docStylesLabel.AutoSize = true;
            _docStylesLabel.Location = new System.Drawing.Point(0, 8);
            _docStylesLabel.Name = "_docStylesLabel";
            _docStylesLabel.Text = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Документ);
            //
            // _docStylesComboBox
            //
            _docStylesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _docStylesComboBox.Location = new System.Drawing.Point(80, 4);
            _docStylesComboBox.Name = "_docStylesComboBox";
            _docStylesComboBox.Size = new System.Drawing.Size(160, 21);
            _docStylesComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            //
            // _addStyleButton
            //
            _addStyleButton.Location = new System.Drawing.Point(248, 3);
            _addStyleButton.Name = "_addStyleButton";
            _addStyleButton.Size = new System.Drawing.Size(84, 23);
            _addStyleButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _addStyleButton.Text = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Add);
            //
            // _docStylesPanel
            //
            _docStylesPanel.Controls.Add(_docStylesLabel);
            _docStylesPanel.Controls.Add(_docStylesComboBox);
            _docStylesPanel.Controls.Add(_addStyleButton);
            _docStylesPanel.Dock = DockStyle.Bottom;
            _docStylesPanel.Name = "_docStylesPanel";
            _docStylesPanel.Size = new System.Drawing.Size(334, 32);
            //
            // _groupBox
            //
            _groupBox.Controls.Add(_split);
            _groupBox.Controls.Add(_docStylesPanel);
            _groupBox.Dock = DockStyle.Fill;
            _groupBox.Name = "_groupBox";
            _groupBox.Size = new System.Drawing.Size(340, 275);
            _groupBox.TabStop = false;
            _groupBox.Text = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.TextStyle);
            //
            // TextStylesSettingsControl
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_groupBox);
            Name = "TextStylesSettingsControl";
            Size = new System.Drawing.Size(340, 275);
            _docStylesPanel.ResumeLayout(false);
            _docStylesPanel.PerformLayout();
            _split.Panel1.ResumeLayout(false);
            _split.Panel2.ResumeLayout(false);
            _split.ResumeLayout(false);
            _groupBox.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
