/*
 * Runs a dialog that edits one WoUgoData record: element type, description, catalog path, class
 * flags, stretch flag and a database filter tied to the chosen type. The constructor gets its
 * services and calls LoadTypes to fill the type and catalog lists. Assigning UgoData copies the
 * record into the controls through UpdateData. UpdateDbFilter rebuilds the filter list whenever
 * the type changes, and the property grid edits the filter currently selected in that list. OK
 * writes the controls back into the same record through CommitData, so UgoData must be assigned
 * before OK is pressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Extensions;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Acad.UgoBase;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using static Prisarix.Acad.UgoBase.UgoBaseComponent;

namespace Prisarix.Acad;

public class UgoPropertiesFormWithFilter : EditorUgoForm
{
    #region fields
    private ComboBox _TypeSelector;
    private TextBox _DescTextBox;
    private Label label1;
    private Label label2;
    private Button _OkButton;
    private Button _CancelButton;
    private CheckBox isComplex;
    private GroupBox groupBox1;
    private CheckBox isModifier;
    private ComboBox _CatalogSelector;
    private Label label3;
    private GroupBox groupBox2;
    private GroupBox groupBox3;
    /// <summary>
    /// Shared catalog list from the base component; CommitData adds the chosen catalog path to it.
    /// </summary>
    private readonly UgoCatalogList _Catalog;
    /// <summary>
    /// Record being edited; UpdateData reads it and CommitData writes into it in place.
    /// </summary>
    private WoUgoData _UgoData;
    private readonly IWoUgoManager _woUgoManager;
    private readonly IDbUgoFilterService _dbUgoFilterService;
    private readonly IUgoTypes _ugoTypes;
    private readonly IUgoDataBankComponent _ugoDataBankComponent;
    private readonly IAcadNetFactory _netFactory;
    private Button _createFilterBtn;
    private ComboBox _filterList;
    private PropertyGridControl _propertyGridControl;
    private GroupBox groupBox4;
    private CheckBox _isStretch;
    #endregion fields

    #region constuctor
    // ReSharper disable once VirtualMemberCallInConstructor
    public UgoPropertiesFormWithFilter()
    {
        // Services are resolved before InitializeComponent and LoadTypes, because LoadTypes and
        // the event handlers use them.
        IUgoBaseComponent ugoDataBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
        _dbUgoFilterService = CwPlatform.ResolveNotNull<IDbUgoFilterService>();
        _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
        _ugoDataBankComponent = CwPlatform.ResolveNotNull<IUgoDataBankComponent>();
        _woUgoManager = CwPlatform.ResolveNotNull<IWoUgoManager>();
        _netFactory = CwPlatform.ResolveNotNull<IAcadNetFactory>();
        _Catalog = ugoDataBaseComponent.CatalogList;
        InitializeComponent();
        LoadTypes();
        _propertyGridControl.PropertyGrid.ShowDescription = false;
        // Subscribed only after InitializeComponent has created the grid control.
        _propertyGridControl.PropertyGrid.PropertyValueChanged += _propertyGrid_PropertyValueChanged;
    }
    #endregion constuctor

    #region component designer code

    private void InitializeComponent()
    {
        _TypeSelector = new ComboBox();
        _DescTextBox = new TextBox();
        label1 = new Label();
        label2 = new Label();
        _OkButton = new Button();
        _CancelButton = new Button();
        isComplex = new CheckBox();
        groupBox1 = new GroupBox();
        isModifier = new CheckBox();
        _CatalogSelector = new ComboBox();
        label3 = new Label();
        groupBox2 = new GroupBox();
        _propertyGridControl = new PropertyGridControl();
        _createFilterBtn = new Button();
        _filterList = new ComboBox();
        groupBox3 = new GroupBox();
        groupBox4 = new GroupBox();
        _isStretch = new CheckBox();
        groupBox1.SuspendLayout();
        groupBox2.SuspendLayout();
        groupBox3.SuspendLayout();
        groupBox4.SuspendLayout();
        SuspendLayout();
        // 
        // _TypeSelector
        // 
        _TypeSelector.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _TypeSelector.DropDownStyle = ComboBoxStyle.DropDownList;
        _TypeSelector.Location = new System.Drawing.Point(104, 46);
        _TypeSelector.Name = "_TypeSelector";
        _TypeSelector.Size = new System.Drawing.Size(323, 21);
        _TypeSelector.TabIndex = 0;
        _TypeSelector.SelectedIndexChanged += _TypeSelector_SelectedIndexChanged;
        // 
        // _DescTextBox
        // 
        _DescTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _DescTextBox.Location = new System.Drawing.Point(104, 73);
        _DescTextBox.Name = "_DescTextBox";
        _DescTextBox.Size = new System.Drawing.Size(323, 20);
        _DescTextBox.TabIndex = 1;
        // 
        // label1
        // 
        label1.Location = new System.Drawing.Point(6, 46);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(96, 23);
        label1.TabIndex = 2;
        label1.Text = PlatformLocalizationDictionary.TYPE.Localize();
        // 
        // label2
        // 
        label2.Location = new System.Drawing.Point(6, 73);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(96, 23);
        label2.TabIndex = 3;
        label2.Text = PlatformLocalizationDictionary.MAIN_NAME.Localize();
        // 
        // _OkButton
        // 
        _OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _OkButton.Location = new System.Drawing.Point(285, 412);
        _OkButton.Name = "_OkButton";
        _OkButton.Size = new System.Drawing.Size(75, 23);
        _OkButton.TabIndex = 4;
        _OkButton.Text = PlatformLocalizationDictionary.YES.Localize();
        _OkButton.Click += _OkButton_Click;
        // 
        // _CancelButton
        // 
        _CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _CancelButton.DialogResult = DialogResult.Cancel;
        _CancelButton.Location = new System.Drawing.Point(366, 412);
        _CancelButton.Name = "_CancelButton";
        _CancelButton.Size = new System.Drawing.Size(75, 23);
        _CancelButton.TabIndex = 5;
        _CancelButton.Text = PlatformLocalizationDictionary.NO.Localize();
        // 
        // isComplex
        // 
        isComplex.Location = new System.Drawing.Point(9, 48);
        isComplex.Name = "isComplex";
        isComplex.Size = new System.Drawing.Size(336, 24);
        isComplex.TabIndex = 6;
        isComplex.Text = CadToolwareLocalizationDictionary.УГО_Комплекс_КомплексИзСвязанныхОбъектов_.GetLocalizedString();
        isComplex.Visible = false;
        isComplex.CheckedChanged += isComplex_CheckedChanged;
        // 
        // groupBox1
        // 
        groupBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
        groupBox1.Controls.Add(isModifier);
        groupBox1.Controls.Add(isComplex);
        groupBox1.Location = new System.Drawing.Point(8, 361);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(433, 45);
        groupBox1.TabIndex = 7;
        groupBox1.TabStop = false;
        groupBox1.Text = CadToolwareLocalizationDictionary.КлассУГО.GetLocalizedString();
        // 
        // isModifier
        // 
        isModifier.Location = new System.Drawing.Point(9, 19);
        isModifier.Name = "isModifier";
        isModifier.Size = new System.Drawing.Size(336, 24);
        isModifier.TabIndex = 7;
        isModifier.Text = CadToolwareLocalizationDictionary.УГО_Линии_ВстраиваетсяВЛинию_.GetLocalizedString();
        // 
        // _CatalogSelector
        // 
        _CatalogSelector.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _CatalogSelector.Location = new System.Drawing.Point(104, 19);
        _CatalogSelector.Name = "_CatalogSelector";
        _CatalogSelector.Size = new System.Drawing.Size(323, 21);
        _CatalogSelector.TabIndex = 8;
        // 
        // label3
        // 
        label3.Location = new System.Drawing.Point(6, 19);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(96, 23);
        label3.TabIndex = 9;
        label3.Text = PlatformLocalizationDictionary.CATALOG.Localize();
        // 
        // groupBox2
        // 
        groupBox2.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right) | AnchorStyles.Bottom);
        groupBox2.Controls.Add(_propertyGridControl);
        groupBox2.Controls.Add(_createFilterBtn);
        groupBox2.Controls.Add(_filterList);
        groupBox2.Location = new System.Drawing.Point(8, 118);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new System.Drawing.Size(433, 186);
        groupBox2.TabIndex = 12;
        groupBox2.TabStop = false;
        groupBox2.Text = CadToolwareLocalizationDictionary.ПривязкаКБазеАппаратов.GetLocalizedString();
        // 
        // _propertyGridControl
        // 
        _propertyGridControl.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right) | AnchorStyles.Bottom);
        _propertyGridControl.Location = new System.Drawing.Point(9, 48);
        _propertyGridControl.Name = "_propertyGridControl";
        _propertyGridControl.SelectedObject = null;
        _propertyGridControl.SelectedObjects = new object[0];
        _propertyGridControl.ShowToolStrip = false;
        _propertyGridControl.Size = new System.Drawing.Size(418, 132);
        _propertyGridControl.TabIndex = 2;
        // 
        // _createFilterBtn
        // 
        _createFilterBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        _createFilterBtn.Location = new System.Drawing.Point(398, 19);
        _createFilterBtn.Name = "_createFilterBtn";
        _createFilterBtn.Size = new System.Drawing.Size(29, 23);
        _createFilterBtn.TabIndex = 1;
        _createFilterBtn.Text = "...";
        _createFilterBtn.UseVisualStyleBackColor = true;
        _createFilterBtn.Click += _createFilterBtn_Click;
        // 
        // _filterList
        // 
        _filterList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _filterList.DropDownStyle = ComboBoxStyle.DropDownList;
        _filterList.FormattingEnabled = true;
        _filterList.Location = new System.Drawing.Point(9, 19);
        _filterList.Name = "_filterList";
        _filterList.Size = new System.Drawing.Size(383, 21);
        _filterList.TabIndex = 0;
        _filterList.SelectedIndexChanged += _filterList_SelectedIndexChanged;
        // 
        // groupBox3
        // 
        groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        groupBox3.Controls.Add(_DescTextBox);
        groupBox3.Controls.Add(_TypeSelector);
        groupBox3.Controls.Add(label3);
        groupBox3.Controls.Add(_CatalogSelector);
        groupBox3.Controls.Add(label1);
        groupBox3.Controls.Add(label2);
        groupBox3.Location = new System.Drawing.Point(8, 5);
        groupBox3.Name = "groupBox3";
        groupBox3.Size = new System.Drawing.Size(433, 107);
        groupBox3.TabIndex = 13;
        groupBox3.TabStop = false;
        groupBox3.Text = CadToolwareLocalizationDictionary.ПараметрыУГО.GetLocalizedString();
        // 
        // groupBox4
        // 
        groupBox4.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
        groupBox4.Controls.Add(_isStretch);
        groupBox4.Location = new System.Drawing.Point(8, 310);
        groupBox4.Name = "groupBox4";
        groupBox4.Size = new System.Drawing.Size(433, 45);
        groupBox4.TabIndex = 14;
        groupBox4.TabStop = false;
        groupBox4.Text = CadToolwareLocalizationDictionary.ПодстройкаРазмеров.GetLocalizedString();
        // 
        // _isStretch
        // 
        _isStretch.Location = new System.Drawing.Point(9, 19);
        _isStretch.Name = "_isStretch";
        _isStretch.Size = new System.Drawing.Size(127, 24);
        _isStretch.TabIndex = 7;
        _isStretch.Text = CadToolwareLocalizationDictionary.ПодгонятьРазмер.GetLocalizedString();
        // 
        // UgoPropertiesFormWithFilter
        // 
        AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        ClientSize = new System.Drawing.Size(446, 440);
        Controls.Add(groupBox4);
        Controls.Add(groupBox3);
        Controls.Add(groupBox2);
        Controls.Add(groupBox1);
        Controls.Add(_CancelButton);
        Controls.Add(_OkButton);
        MinimumSize = new System.Drawing.Size(300, 400);
        Name = "UgoPropertiesFormWithFilter";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = CadToolwareLocalizationDictionary.УстановкаСвойствУГО.GetLocalizedString();
        groupBox1.ResumeLayout(false);
        groupBox2.ResumeLayout(false);
        groupBox3.ResumeLayout(false);
        groupBox3.PerformLayout();
        groupBox4.ResumeLayout(false);
        groupBox4.PerformLayout();
        ResumeLayout(false);
    }

    #endregion component designer code

    #region private methods
    /// <summary>
    /// Fills the type selector with the display text of each type the data bank allows in the
    /// editor, then fills the catalog selector.
    /// </summary>
    private void LoadTypes()
    {
        IUgoDataBankComponent db = _ugoDataBankComponent;
        var arr = new ArrayList();
        foreach (Type type in _ugoTypes.GetTypes())
        {
            if (db.IsShowInEditor(type))
            {
                arr.Add(db.GetUgoText(type));
            }
        }
        arr.Sort();

        _TypeSelector.Items.AddRange(arr.ToArray());
        // The "none" entry is inserted after sorting, so it stays at index 0 whatever the sort
        // order.
        _TypeSelector.Items.Insert(0, PlatformLocalizationDictionary.NONE.Localize());
        // Selecting index 0 raises SelectedIndexChanged, which runs UpdateDbFilter. Because the
        // type is "none", it only disables the filter controls and does not read _UgoData, which
        // is still null here.
        _TypeSelector.SelectedIndex = 0;

        _CatalogSelector.Items.AddRange(_Catalog.CatalogList.ToArray());
        // Expects at least one catalog; an empty list makes this assignment throw.
        _CatalogSelector.SelectedIndex = 0;

        _woUgoManager.GetUgoListFromCurFile(out WoUgoData[] ugoList);
        var ugoNameList = new ArrayList();
        foreach (WoUgoData ugoData in ugoList)
        {
            ugoNameList.Add(ugoData.UgoName);
        }
        ugoNameList.Sort();
    }
    #endregion private methods

    #region public members
    /// <summary>
    /// Setting the record immediately refreshes every control from it.
    /// </summary>
    public override WoUgoData UgoData
    {
        get
        {
            return _UgoData;
        }

        set
        {
            _UgoData = value;
            UpdateData();
        }
    }

    private void UpdateData()
    {
        IUgoDataBankComponent db = _ugoDataBankComponent;

        _DescTextBox.Text = _UgoData.UgoElemDesc;
        string typeText = db.GetUgoText(UgoData.UgoElemTypeId);
        // Types are matched by localized display text. If nothing matches, the previous selection
        // is kept.
        foreach (string item in _TypeSelector.Items)
        {
            if (item != typeText)
            {
                continue;
            }

            _TypeSelector.SelectedItem = item;
            break;
        }

        foreach (string item in _CatalogSelector.Items)
        {
            if (item != _UgoData.UgoCatalogPath)
            {
                continue;
            }

            _CatalogSelector.SelectedItem = item;
            break;
        }
        // Changing this checkbox raises isComplex_CheckedChanged even though the box is hidden,
        // which can reset the type to "none" and the catalog to the complex path.
        isComplex.Checked = _UgoData.UgoComplex;
        isModifier.Checked = _UgoData.UgoModifier;
        _isStretch.Checked = _UgoData.IsStretch;
        if (_UgoData.UgoComplex)
        {
            _TypeSelector.Enabled = false;
            _CatalogSelector.Enabled = false;
        }
        else
        {
            _TypeSelector.Enabled = true;
            _CatalogSelector.Enabled = true;
        }

        // Called explicitly because SelectedIndexChanged does not fire when the matched type was
        // already selected.
        UpdateDbFilter();
    }

    /// <summary>
    /// Rebuilds the filter list for the current type. It has a "none" placeholder first, then the
    /// stored filters, and preselects the one whose FilterStr equals the record's DbFilter. Any
    /// exception is logged and the list is left as far as it got.
    /// </summary>
    private void UpdateDbFilter()
    {
        IUgoDataBankComponent db = _ugoDataBankComponent;
        try
        {
            string type = _TypeSelector.Text;
            int typeId;
            if (type.CompareTo(PlatformLocalizationDictionary.NONE.Localize()) == 0)
            {
                typeId = -1;
            }
            else
            {
                typeId = db.GetTypeIdByText(type);
            }

            _filterList.Items.Clear();
            DbUgoFilter selDbFilter = null;

            if (typeId == -1)
            {
                _filterList.Enabled = false;
                _createFilterBtn.Enabled = false;
                _propertyGridControl.Enabled = false;
                _propertyGridControl.SelectObject((IItemObject)null);
            }
            else
            {
                List<DbUgoFilter> lst = _dbUgoFilterService.GetFilters(typeId);
                _filterList.Enabled = true;
                _createFilterBtn.Enabled = true;
                _propertyGridControl.Enabled = true;

                // Placeholder entry with an empty filter string; the other handlers recognise it
                // by its localized "none" name.
                var free = new DbUgoFilter(PlatformLocalizationDictionary.NONE) { TypeId = typeId };
                Type netType = _ugoTypes.GetTypeById(typeId);
                IAcadNet acad = _netFactory.NewNet();
                var dbRefObj = acad.ObjectFactory.CreateObjectInstance(netType) as IRefToDb;
                // If an instance of the type exposes a non-null EmptyDbRef, the placeholder
                // filters on that reference's type; otherwise it filters on the element type
                // itself.
                if (dbRefObj != null && dbRefObj.EmptyDbRef != null)
                {
                    free.FilterType = dbRefObj.EmptyDbRef.GetType();
                }
                else
                {
                    free.FilterType = netType;
                }
                free.FilterStr = string.Empty;
                _filterList.Items.Add(free);
                foreach (DbUgoFilter item in lst)
                {
                    _filterList.Items.Add(item);
                    // If several stored filters share the record's filter string, the last one in
                    // the list is selected.
                    if (item.FilterStr == _UgoData.DbFilter)
                    {
                        selDbFilter = item;
                    }
                }

                if (selDbFilter != null)
                {
                    _filterList.SelectedItem = selDbFilter;
                }
                else
                {
                    _filterList.SelectedItem = free;
                }
            }
        }
        catch (Exception ex)
        {
            ex.Log();
        }
    }

    /// <summary>
    /// Writes the controls into _UgoData. A "none" type becomes id -1, and the scheme name is
    /// always cleared.
    /// </summary>
    private void CommitData()
    {
        IUgoDataBankComponent db = _ugoDataBankComponent;

        string type = _TypeSelector.Text;
        if (type.CompareTo(PlatformLocalizationDictionary.NONE.Localize()) == 0)
        {
            _UgoData.UgoElemTypeId = -1;
        }
        else
        {
            _UgoData.UgoElemTypeId = db.GetTypeIdByText(type);
        }

        _UgoData.UgoSchemeName = string.Empty;
        if (_UgoData.DbFilter == PlatformLocalizationDictionary.NONE.Localize())
        {
            _UgoData.DbFilter = string.Empty;
        }
        else
        {
            var filterObject = _filterList.SelectedItem as DbUgoFilter;
            // Choosing the placeholder stores an empty string, because its FilterStr was set to
            // empty.
            _UgoData.DbFilter = filterObject != null ? filterObject.FilterStr : string.Empty;
        }

        _UgoData.UgoElemDesc = _DescTextBox.Text.Trim();
        _UgoData.UgoComplex = isComplex.Checked;
        _UgoData.UgoModifier = isModifier.Checked;
        _UgoData.UgoCatalogPath = _CatalogSelector.Text;
        // The catalog combo box accepts typed text, so a new path is registered in the catalog
        // list here.
        _Catalog.AddCatalog(_CatalogSelector.Text);
        _UgoData.IsStretch = _isStretch.Checked;
    }
    #endregion public members

    #region event handlers
    /// <summary>
    /// Commits before setting the result, so the caller sees the updated record once the dialog
    /// returns OK.
    /// </summary>
    private void _OkButton_Click(object sender, EventArgs e)
    {
        CommitData();
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Checking the box forces the type to "none" and the catalog to the complex path. Unchecking
    /// re-enables both selectors.
    /// </summary>
    private void isComplex_CheckedChanged(object sender, EventArgs e)
    {
        if (isComplex.Checked)
        {
            _TypeSelector.Enabled = false;
            _TypeSelector.SelectedItem = PlatformLocalizationDictionary.NONE.Localize();
            _CatalogSelector.SelectedItem = _Catalog.ComplexPath;
        }
        else
        {
            _TypeSelector.Enabled = true;
            _CatalogSelector.Enabled = true;
        }
    }

    /// <summary>
    /// Opens the filter editor for the current type and saves it. UpdateData then reloads every
    /// control from _UgoData, which discards unsaved edits to the type, description and catalog.
    /// </summary>
    private void _createFilterBtn_Click(object sender, EventArgs e)
    {
        string type = _TypeSelector.Text;
        IUgoDataBankComponent db = _ugoDataBankComponent;
        if (type.CompareTo(PlatformLocalizationDictionary.NONE.Localize()) == 0)
        {
            return;
        }
        int typeid = db.GetTypeIdByText(type);
        _dbUgoFilterService.EditFilter(typeid);
        _dbUgoFilterService.Save();
        UpdateData();
    }

    private void _TypeSelector_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateDbFilter();
    }

    /// <summary>
    /// The grid is cleared first, so a null selection or the placeholder leaves it empty; only a
    /// stored filter's object is shown.
    /// </summary>
    private void _filterList_SelectedIndexChanged(object sender, EventArgs e)
    {
        _propertyGridControl.SelectObject((IItemObject)null);
        var currentFilter = _filterList.SelectedItem as DbUgoFilter;

        if (currentFilter == null)
        {
            return;
        }
        if (currentFilter.Name == PlatformLocalizationDictionary.NONE.Localize())
        {
            return;
        }

        _propertyGridControl.SelectObject(currentFilter.FilterObject);
    }

    /// <summary>
    /// Copies the edited name and filter text from the grid's DataTypeFilter into the selected
    /// stored filter and saves it. Edits made while the placeholder is selected are ignored.
    /// </summary>
    private void _propertyGrid_PropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
    {
        if (!(_propertyGridControl.SelectedObject is DataTypeFilter dataTypeFilter))
        {
            return;
        }

        var currentDbFilter = _filterList.SelectedItem as DbUgoFilter;

        if (currentDbFilter == null)
        {
            return;
        }
        if (currentDbFilter.Name == PlatformLocalizationDictionary.NONE.Localize())
        {
            return;
        }

        currentDbFilter.Name = dataTypeFilter.Name;
        currentDbFilter.FilterStr = dataTypeFilter.Filter;
        _dbUgoFilterService.Save();
        // The rebuilt list reselects by the record's DbFilter, not by the filter just edited, so
        // the selection can move to another entry or to the placeholder.
        UpdateDbFilter();
    }
    #endregion event handlers
}
