/*
 * Edits a list of DbUgoFilter objects in a two-pane window: a list box on the left and a property
 * grid on the right. The grid shows a DataTypeFilter built from the selected filter's type, name
 * and filter string. Edits made in the grid go back into the DbUgoFilter as its FilterStr, either
 * on each grid change or when the selection moves. Filters must be assigned after construction to
 * fill the list. Add, remove and move operations change that same caller-supplied list in place.
 * DataFieldFilterItemProperty adapts one DataFieldFilter into a grid row whose value reads and
 * writes the filter's Value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Data.Localization;
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;

namespace Prisarix.Data
{
    public class DataFieldFilterEditorForm : Form
    {
        /// <summary>
        /// Same list instance the caller passed through Filters, so every add, remove and reorder
        /// below is visible to the caller without copying back.
        /// </summary>
        private List<DbUgoFilter> _filters;
        public DataFieldFilterEditorForm()
        {
            this.InitializeComponent();
            _addFilterButton.Image = ImageCache.GetImage(Images.Add3);
            _removeFilterButton.Image = ImageCache.GetImage(Images.Remove);
            _addFilterPropButton.Image = ImageCache.GetImage(Images.Add3);
            _removeFilterPropButton.Image = ImageCache.GetImage(Images.Remove);
            _upFilterButton.Image = ImageCache.GetImage(Images.ArrowUp);
            _downFilterButton.Image = ImageCache.GetImage(Images.ArrowDown);
            // Grid edits must reach the selected DbUgoFilter immediately, not only when the list
            // selection changes.
            _propertyGridControl.PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
        }

        /// <summary>
        /// The DbUgoFilter whose contents are shown in the grid. It pairs with
        /// _selectedDataTypeFilter, and both are replaced together on selection.
        /// </summary>
        private DbUgoFilter _curDbFilter;

        /// <summary>
        /// Copies the grid's current filter string into the selected filter. If the first item
        /// property is a FilterNameItemProperty, its value also becomes the filter's Name, so the
        /// list entry text can change.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
        {
            if (_curDbFilter != null && _selectedDataTypeFilter != null)
            {
                _curDbFilter.FilterStr = _selectedDataTypeFilter.Filter;
                if (_selectedDataTypeFilter.ItemType.ItemPropertes.Count > 0 && _selectedDataTypeFilter.ItemType.ItemPropertes[0] is FilterNameItemProperty)
                {
                    _curDbFilter.Name = ((FilterNameItemProperty)_selectedDataTypeFilter.ItemType.ItemPropertes[0]).GetValue(null).ToString();
                }
            }
            RefreshListBox();
        }

        /// <summary>
        /// ListBox does not re-read an item's text when the object changes, so the selected item is
        /// removed and reinserted at the same index. For example, index 2 goes out and back in at
        /// 2. Setting SelectedItem afterwards runs _listBox_SelectedIndexChanged, which rebuilds
        /// the grid object from the updated FilterStr.
        /// </summary>
        private void RefreshListBox()
        {
            var s = _listBox.SelectedItem;
            var i = _listBox.SelectedIndex;
            _listBox.Items.RemoveAt(i);
            _listBox.Items.Insert(i, s);
            _listBox.SelectedItem = s;
        }

        /// <summary>
        /// Assigned as FilterType to every filter created by the add button.
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// The setter appends each filter to the list box without clearing existing items, so
        /// assigning twice lists filters twice.
        /// </summary>
        public List<DbUgoFilter> Filters
        {
            get { return _filters; }
            set
            {
                _filters = value;
                OnSetFilters();
            }
        }

        private void OnSetFilters()
        {
            foreach (var f in _filters)
            {
                _listBox.Items.Add(f);
            }
        }

        /// <summary>
        /// The editable object currently bound to the grid. It is rebuilt from _curDbFilter on each
        /// selection and is null when nothing is selected.
        /// </summary>
        private DataTypeFilter _selectedDataTypeFilter;

        /// <summary>
        /// Binds pf to the grid and rebuilds the add-property dropdown with one text-only item per
        /// entry of pf.Properties, each tagged with its DataFieldFilter. With null, the grid is
        /// cleared and the dropdown stays empty.
        /// </summary>
        private void SetPropertyFilter(DataTypeFilter pf)
        {
            _addFilterPropButton.DropDownItems.Clear();
            _propertyGridControl.SelectObject(pf);
            _selectedDataTypeFilter = pf;
            if (pf == null)
            {
                return;
            }

            foreach (var filterProp in pf.Properties)
            {
                var i = _addFilterPropButton.DropDownItems.Add(filterProp.Text);
                i.DisplayStyle = ToolStripItemDisplayStyle.Text;
                i.Tag = filterProp;
                // foreach gives each iteration its own i, so each handler reads the Tag of the
                // item that was clicked.
                i.Click += (a, b) =>
                {
                    var fp = i.Tag as DataFieldFilter;
                    if (fp == null)
                    {
                        return;
                    }
                    var t = fp.GetPropertyType();
                    // Gives a starting value before adding. An enum gets the first value returned
                    // by GetEnumValues, bool gets false, and any other primitive gets a boxed int
                    // 0. Non-primitive types keep whatever Value they already hold.
                    if (t.IsEnum)
                    {
                        fp.Value = t.GetEnumValues().GetValue(0);
                    }
                    else if (t.IsValueType && t.IsPrimitive)
                    {
                        if (t == typeof(bool))
                        {
                            fp.Value = false;
                        }
                        else
                        {
                            fp.Value = 0;
                        }
                    }
                    // The field is read at click time. Because the dropdown is rebuilt in every
                    // SetPropertyFilter call, it still refers to the filter the dropdown was built
                    // for.
                    _selectedDataTypeFilter.AddFilter(fp);
                    _propertyGridControl.RefreshPropertyGrid();
                    RefreshListBox();
                };
            }
        }

        /// <summary>
        /// The new filter gets a localized default name and is appended to both lists at the end,
        /// so their orders stay aligned. It is not selected.
        /// </summary>
        private void _addFilterButton_Click(object sender, EventArgs e)
        {
            var df = new DbUgoFilter(LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.НовыйФильтр));
            df.FilterType = Type;
            _filters.Add(df);
            _listBox.Items.Add(df);
        }

        private void _removeFilterButton_Click(object sender, EventArgs e)
        {
            var df = _listBox.SelectedItem as DbUgoFilter;
            if (df == null)
            {
                return;
            }
            // Clears the grid and dropdown before the filter disappears, so no grid edit targets a
            // removed filter.
            SetPropertyFilter(null);
            _listBox.Items.Remove(df);
            _filters.Remove(df);
        }

        /// <summary>
        /// Removes the DataFieldFilter behind the selected grid row. Rows not backed by
        /// DataFieldFilterItemProperty, such as a name row, are ignored.
        /// </summary>
        private void _removeFilterPropButton_Click(object sender, EventArgs e)
        {
            var pd = _propertyGridControl.PropertyGrid.SelectedPropertyDescriptor as CustomPropertyDescriptor;
            var bf = pd?.ItemProperty as DataFieldFilterItemProperty;
            if (bf == null)
            {
                return;
            }
            _selectedDataTypeFilter.RemoveFilter(bf.FilterProp);
            _propertyGridControl.RefreshPropertyGrid();
            RefreshListBox();
        }

        private void _listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves the outgoing selection's edits first. This must run before _curDbFilter is
            // reassigned, or the string would be written into the newly selected filter.
            if (_curDbFilter != null && _selectedDataTypeFilter != null)
            {
                _curDbFilter.FilterStr = _selectedDataTypeFilter.Filter;
            }
            _curDbFilter = _listBox.SelectedItem as DbUgoFilter;
            if (_curDbFilter == null)
            {
                SetPropertyFilter(null);
                return;
            }
            // A fresh DataTypeFilter is built on every selection, so a filter's state between
            // selections lives only in its Type, Name and FilterStr.
            SetPropertyFilter(new DataTypeFilter(_curDbFilter.FilterType, _curDbFilter.Name, _curDbFilter.FilterStr));
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _addFilterPropButton_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens the same dropdown as its arrow.
            _addFilterPropButton.ShowDropDown();
        }

        /// <summary>
        /// Swaps the selected filter with the one above it in both lists, relying on their orders
        /// matching. For example, index 2 moves to 1, while index 0 returns unchanged.
        /// </summary>
        private void _upFilterButton_Click(object sender, EventArgs e)
        {
            var df = _listBox.SelectedItem as DbUgoFilter;
            if (df == null)
            {
                return;
            }
            var i = _listBox.SelectedIndex;
            if (i - 1 < 0)
            {
                return;
            }
            _filters.Remove(df);
            _filters.Insert(i - 1, df);
            _listBox.Items.RemoveAt(i);
            _listBox.Items.Insert(i - 1, df);
            _listBox.SelectedItem = df;
        }

        /// <summary>
        /// Mirror of the up move. With 3 items and i = 2, 3 &gt; 2 returns, so the last item stays
        /// put.
        /// </summary>
        private void _downFilterButton_Click(object sender, EventArgs e)
        {
            var df = _listBox.SelectedItem as DbUgoFilter;
            if (df == null)
            {
                return;
            }
            var i = _listBox.SelectedIndex;
            if (i + 1 > _listBox.Items.Count - 1)
            {
                return;
            }
            _filters.Remove(df);
            _filters.Insert(i + 1, df);
            _listBox.Items.RemoveAt(i);
            _listBox.Items.Insert(i + 1, df);
            _listBox.SelectedItem = df;
        }

        private IContainer components;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private PropertyGridControl _propertyGridControl;
        private ToolStrip toolStrip1;
        private ToolStripButton _addFilterButton;
        private ToolStripButton _removeFilterButton;
        private ToolStrip toolStrip2;
        private ToolStripSplitButton _addFilterPropButton;
        private ToolStripButton _removeFilterPropButton;
        private ListBox _listBox;
        private Button _closeButton;
        private ToolStripButton _upFilterButton;
        private ToolStripButton _downFilterButton;
        private ToolStripSeparator toolStripSeparator1;
        private SaveFormPosition _saveFormPosition;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out two equal 50% columns with a fixed 40-pixel bottom row for the close button.
        /// Captions come from the localization dictionaries. The constructor later replaces the
        /// resource images with ImageCache images.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(DataFieldFilterEditorForm));
            this.groupBox1 = new GroupBox();
            this._listBox = new ListBox();
            this.toolStrip1 = new ToolStrip();
            this._addFilterButton = new ToolStripButton();
            this._removeFilterButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this._upFilterButton = new ToolStripButton();
            this._downFilterButton = new ToolStripButton();
            this.groupBox2 = new GroupBox();
            this._propertyGridControl = new PropertyGridControl();
            this.toolStrip2 = new ToolStrip();
            this._addFilterPropButton = new ToolStripSplitButton();
            this._removeFilterPropButton = new ToolStripButton();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._closeButton = new Button();
            this._saveFormPosition = new SaveFormPosition(this.components);
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._listBox);
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(310, 400);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.Фильтры);
            // 
            // _listBox
            // 
            this._listBox.Dock = DockStyle.Fill;
            this._listBox.FormattingEnabled = true;
            this._listBox.Location = new Point(3, 41);
            this._listBox.Name = "_listBox";
            this._listBox.Size = new Size(304, 355);
            this._listBox.TabIndex = 2;
            this._listBox.SelectedIndexChanged += new EventHandler(this._listBox_SelectedIndexChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this._addFilterButton,
                this._removeFilterButton,
                this.toolStripSeparator1,
                this._upFilterButton,
                this._downFilterButton});
            this.toolStrip1.Location = new Point(3, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(304, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _addFilterButton
            // 
            this._addFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._addFilterButton.Image = (Image)resources.GetObject("_addFilterButton.Image");
            this._addFilterButton.Name = "_addFilterButton";
            this._addFilterButton.Size = new Size(23, 22);
            this._addFilterButton.Text = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.Новый);
            this._addFilterButton.Click += new EventHandler(this._addFilterButton_Click);
            // 
            // _removeFilterButton
            // 
            this._removeFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._removeFilterButton.Image = (Image)resources.GetObject("_removeFilterButton.Image");
            this._removeFilterButton.Name = "_removeFilterButton";
            this._removeFilterButton.Size = new Size(23, 22);
            this._removeFilterButton.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Удалить);
            this._removeFilterButton.Click += new EventHandler(this._removeFilterButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // _upFilterButton
            // 
            this._upFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._upFilterButton.Image = (Image)resources.GetObject("_upFilterButton.Image");
            this._upFilterButton.Name = "_upFilterButton";
            this._upFilterButton.Size = new Size(23, 22);
            this._upFilterButton.Text = LocalizationManagerExtension.GetLocalizedString<KitLocalizationDictionary>(KitLocalizationDictionary.Вверх);
            this._upFilterButton.Click += new EventHandler(this._upFilterButton_Click);
            // 
            // _downFilterButton
            // 
            this._downFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._downFilterButton.Image = (Image)resources.GetObject("_downFilterButton.Image");
            this._downFilterButton.Name = "_downFilterButton";
            this._downFilterButton.Size = new Size(23, 22);
            this._downFilterButton.Text = LocalizationManagerExtension.GetLocalizedString<KitLocalizationDictionary>(KitLocalizationDictionary.Вниз);
            this._downFilterButton.Click += new EventHandler(this._downFilterButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._propertyGridControl);
            this.groupBox2.Controls.Add(this.toolStrip2);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(319, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(310, 400);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.Фильтр);
            // 
            // _propertyGridControl
            // 
            this._propertyGridControl.Dock = DockStyle.Fill;
            this._propertyGridControl.HelpVisible = true;
            this._propertyGridControl.IsReadOnly = false;
            this._propertyGridControl.Location = new Point(3, 41);
            this._propertyGridControl.Name = "_propertyGridControl";
            this._propertyGridControl.SelectedObject = null;
            this._propertyGridControl.SelectedObjects = new object[0];
            this._propertyGridControl.ShowToolStrip = false;
            this._propertyGridControl.Size = new Size(304, 356);
            this._propertyGridControl.TabIndex = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
                this._addFilterPropButton,
                this._removeFilterPropButton});
            this.toolStrip2.Location = new Point(3, 16);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new Size(304, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // _addFilterPropButton
            // 
            this._addFilterPropButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._addFilterPropButton.Image = (Image)resources.GetObject("_addFilterPropButton.Image");
            this._addFilterPropButton.Name = "_addFilterPropButton";
            this._addFilterPropButton.Size = new Size(32, 22);
            this._addFilterPropButton.Text = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.Добавить___);
            this._addFilterPropButton.ButtonClick += new EventHandler(this._addFilterPropButton_ButtonClick);
            // 
            // _removeFilterPropButton
            // 
            this._removeFilterPropButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._removeFilterPropButton.Image = (Image)resources.GetObject("_removeFilterPropButton.Image");
            this._removeFilterPropButton.Name = "_removeFilterPropButton";
            this._removeFilterPropButton.Size = new Size(23, 22);
            this._removeFilterPropButton.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Удалить);
            this._removeFilterPropButton.Click += new EventHandler(this._removeFilterPropButton_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._closeButton, 1, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new Size(632, 446);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._closeButton.Location = new Point(542, 418);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new Size(87, 25);
            this._closeButton.TabIndex = 2;
            this._closeButton.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Закрыть);
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new EventHandler(this._closeButton_Click);
            // 
            // _saveFormPosition
            // 
            this._saveFormPosition.OwnerForm = this;
            // 
            // DataFieldFilterEditorForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(632, 446);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new Size(640, 480);
            this.Name = "DataFieldFilterEditorForm";
            this.Text = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.Фильтр);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Exposes one DataFieldFilter as a grid row. Text and Name are copied once at construction.
    /// Values pass through FilterProp, while most flags and attribute queries return fixed answers
    /// and ignore assignments.
    /// </summary>
    class DataFieldFilterItemProperty : Studio.Tree.ItemComposite, IItemProperty
    {
        private readonly Kit.Reflection.EventSet _eventSet = new Kit.Reflection.EventSet();

        public DataFieldFilterItemProperty(DataFieldFilter filterProp)
        {
            FilterProp = filterProp;
            Text = FilterProp.Text;
            Name = FilterProp.Name;
        }

        public DataFieldFilter FilterProp { get; }

        public bool ExportToExcel => true;

        public IPropertyImageProvider PropertyImageProvider => null;

        public bool HasResetMenuItem { get; set; }

        public Type AdvancedMenuAttribute { get; set; }

        /// <summary>
        /// Null whenever Parent is not an IItemType.
        /// </summary>
        public IItemType ItemType => Parent as IItemType;

        public int PropertyOrder { get; set; }

        public string PropertyName => Name;

        public object CreateInstance()
        {
            return null;
        }

        public object Editor => FilterProp.GetEditor();

        public Type GetPropertyType()
        {
            return FilterProp.GetPropertyType();
        }

        public object GetPropertyValue(object obj)
        {
            return null;
        }
        
        /// <summary>
        /// The owner is ignored, so every owner sees the single Value stored on FilterProp.
        /// </summary>
        public object GetValue(IItemObject owner)
        {
            return FilterProp.Value;
        }

        /// <summary>
        /// Stores the value first, then raises change through _eventSet with this item as sender,
        /// so handlers read the new value.
        /// </summary>
        public void SetValue(IItemObject owner, object value)
        {
            FilterProp.Value = value;
            OnValueChanged(owner);
        }

        public void AddValueChangedHandler(object owner, EventHandler eventHandler)
        {
            _eventSet.RegisterEventHandler(owner, eventHandler);
        }

        public void RemoveValueChangedHandler(object owner, EventHandler eventHandler)
        {
            _eventSet.DeregisterEventHandler(owner, eventHandler);
        }

        private void OnValueChanged(object owner)
        {
            _eventSet.RaiseEvent(owner, this, EventArgs.Empty);
        }

        public Type PropertyType => FilterProp.GetPropertyType();

        public void SetPropertyValue(object obj, object value)
        {

        }

        /// <summary>
        /// The converter comes from FilterProp each time it is read, and assignments are discarded.
        /// </summary>
        public TypeConverter TypeConverter
        {
            get { return FilterProp.GetConverter(); }
            set { }
        }

        public TAttr[] GetCustomAttributes<TAttr>(bool inherit) where TAttr : Attribute
        {
            return new TAttr[] { };
        }

        public object[] GetCustomAttributes(bool inherit)
        {
            return new object[] { };
        }

        public T GetCustomAttribute<T>(bool inherit) where T : Attribute
        {
            return null;
        }

        public bool IsReadOnly
        {
            get { return false; }
            set { }
        }

        public bool Visible
        {
            get { return true; }
            set { }
        }

        public bool DynamicPropertyText { get { return false; } set { } }

        public bool DynamicDescription { get { return false; } set { } }

        public bool DynamicPropertyCategory { get { return false; } set { } }

        public string DynamicCategoryProp { get { return string.Empty; } set { } }

        public bool DynamicReadOnly { get; set; }

        public string DynamicReadOnlyProp { get; set; }

        public bool IsEditableInGroup { get { return true; } set { } }

        public Type EditorType { get; set; }

        /// <summary>
        /// Every row reports the same localized category, so all filter rows group together in the
        /// grid.
        /// </summary>
        public override string Category
        {
            get { return LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.Фильтр); }
            set { }
        }
    }
}
