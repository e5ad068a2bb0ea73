/*
 * Drives a dialog that shows luminaire calculation results for a room. The left property grid
 * edits the room data, and the right grid lists result records for the rectangle picked in the
 * first combo box. SetData must be called before the form is used: it stores the room and
 * calculator, fills the rectangle list, restores the saved mode choices and runs a calculation.
 * The combo and grid handlers keep the current mode, rectangle and record in fields. Placement
 * hides the form, asks the calculator to place luminaires and on success saves the modes and
 * returns OK; Close returns Cancel and Back returns Abort.
 */
using LumRoomData = Prisarix.ObjectLib.ESN.LumRoomData;
namespace Prisarix.Electrica.Calc.LightCalc;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.ObjectLib.ESN;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Localization;

/// <summary>
/// Объект формы "Расчет освещенности методом Ки".
/// </summary>
internal sealed class ElLightCalcResultForm : Form
{
    #region Поля.

    /// <summary>
    /// These four fields hold positions returned by Items.Add. LoadRoomParams and the combo
    /// handlers use them to map between combo positions and the calculation-type and count-type
    /// enum values in both directions.
    /// </summary>
    private readonly int _calcTypeByLuxIndex;
    private readonly int _calcTypeByLightingCountIndex;
    private readonly int _recommendedLightCountIndex;
    private readonly int _necessaryLightCountIndex;
    
    /// <summary>
    /// Объект, содержащий данные помещения.
    /// </summary>
    private ElLumRoomData _roomData;

    /// <summary>
    /// Выбранный прямоугольник.
    /// </summary>
    private Int32 _selectedRect = -1;

    /// <summary>
    /// Выбранная запись.
    /// </summary>
    private Int32 _selectedRecord = -1;

    /// <summary>
    /// Текущий используемый метод расчета.
    /// </summary>
    private LumRoomData.CalculationType _currentCalcType;

    /// <summary>
    /// Текущий тип поиска светильников.
    /// </summary>
    private LumRoomData.LightingCountType _currentLightingCount;

    /// <summary>
    /// Ссылка на менеджер расчета освещенности.
    /// </summary>
    private ILightCalcMgr _lightCalculator;
    /// <summary>
    /// Holds the result records for the selected rectangle. The same list is bound to the grid, so
    /// a selected row's record can be found in it and turned into the index the calculator expects.
    /// </summary>
    private List<ElLightCalcResultRecord> _calcResultRecord;

    #endregion

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="ElLightCalcResultForm"/>.
    /// </summary>
    public ElLightCalcResultForm()
    {
        InitializeComponent();

        // The grid calls this delegate with a row object; ShowProperty opens an error dialog for
        // result records that carry errors.
        _dataGridObjects.ShowProperty = ShowProperty;
        _dataGridObjects.SortMode = DataGridViewColumnSortMode.Automatic;

        // Расчет по требуемой освещённости
        _calcTypeByLuxIndex = _comboBoxCalcType.Items.Add(
           ElectricaCalcLocalizationDictionary.РасчетПоТребуемойОсвещенности.GetLocalizedString());
        // Расчет но количеству светильников
        _calcTypeByLightingCountIndex = _comboBoxCalcType.Items.Add(
            ElectricaCalcLocalizationDictionary.РасчетПоКоличествуСветильников.GetLocalizedString());
        // Handlers are already wired by InitializeComponent, so this assignment may run
        // _comboBoxCalcType_SelectedIndexChanged before SetData, while _roomData is still null.
        // That is why the handler checks for null.
        _comboBoxCalcType.SelectedIndex = _calcTypeByLuxIndex;

        // Установить рекомендованное количество
        _recommendedLightCountIndex = _comboBoxLightCount.Items.Add(
            ElectricaCalcLocalizationDictionary.УстановитьРекомендуемоеКоличествоСветильников.GetLocalizedString());
        // Установит не обходимое количество
        _necessaryLightCountIndex = _comboBoxLightCount.Items.Add(
            ElectricaCalcLocalizationDictionary.УстановитьНеобходимоеКоличествоСветильников.GetLocalizedString());
        _comboBoxLightCount.SelectedIndex = _recommendedLightCountIndex;

        UpdateButtonSize();
    }

    /// <summary>
    /// Writes the dialog's mode choices back into the room data. It is called only after a
    /// successful placement, so choices made in the dialog are otherwise not kept.
    /// </summary>
    private void SaveRoomParams()
    {
        _roomData.LumRoomData.CalculationType = _currentCalcType;
        _roomData.LumRoomData.LightingCountType = _currentLightingCount;
    }

    /// <summary>
    /// Any calculation type other than WithNecessaryLux selects the by-count entry, and any count
    /// type other than Recommended selects the necessary entry. Changing SelectedIndex raises the
    /// handlers that update _currentCalcType and _currentLightingCount.
    /// </summary>
    private void LoadRoomParams()
    {
        _comboBoxCalcType.SelectedIndex = (_roomData.LumRoomData.CalculationType
                                           == LumRoomData.CalculationType.WithNecessaryLux)
                                              ? _calcTypeByLuxIndex
                                              : _calcTypeByLightingCountIndex;

        _comboBoxLightCount.SelectedIndex = (_roomData.LumRoomData.LightingCountType
                                             == LumRoomData.LightingCountType.Recommended)
                                                ? _recommendedLightCountIndex
                                                : _necessaryLightCountIndex;
    }

    /// <summary>
    /// The room and calculator must be stored first, because selecting index 0 below raises
    /// _comboBox_SelectedIndexChanged, which asks _lightCalculator for records. Setting
    /// _lightingCount.Text raises its TextChanged handler, which parses the text and writes it back
    /// to _roomData.
    /// </summary>
    internal void SetData(ElLumRoomData roomData, ILightCalcMgr lightCalculator)
    {
        _roomData = roomData;
        _lightCalculator = lightCalculator;

        List<string> rectList = _lightCalculator.GetRectList();
        _comboBox.Items.AddRange(rectList.ToArray());

        // If the calculator returns no rectangles, _selectedRect stays -1. UpdateData then still
        // runs Calculate but leaves the grid unfilled.
        if (_comboBox.Items.Count != 0)
        {
            _comboBox.SelectedIndex = 0;
        }

        _lightingCount.Text = _roomData.LightingCount.ToString();
        LoadRoomParams();
        UpdateData();

        _propertyGridControl.SelectObject(roomData);
    }

    /// <summary>
    /// Refreshes room parameters, then recalculates with the current mode for the selected
    /// rectangle. For a valid rectangle, it reloads that rectangle's records and rebinds them to
    /// the grid.
    /// </summary>
    private void UpdateData()
    {
        _roomData.RefreshParameters();

        _lightCalculator.Calculate(_currentCalcType, _selectedRect);

        if (_selectedRect < 0)
        {
            return;
        }

        _calcResultRecord = _lightCalculator.GetResultRecords(_selectedRect);
        _dataGridObjects.SetData(typeof(ElLightCalcResultRecord), _calcResultRecord);
    }

    private void _closeBtn_Click(Object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void _calculateBtn_Click(Object sender, EventArgs e)
    {
        UpdateData();
    }

    private void _comboBox_SelectedIndexChanged(Object sender, EventArgs e)
    {
        var comboBox = (ComboBox) sender;

        _selectedRect = comboBox.SelectedIndex;

        // These rules apply only in by-count mode. With three rectangles, index 0 disables
        // Recalculate and index 2 enables it. With a single entry, index 0 leaves the button
        // unchanged. In lux mode the button is not touched here.
        if (_selectedRect > 0 && _currentCalcType == LumRoomData.CalculationType.WithLightingCount)
        {
            _calculateBtn.Enabled = true;
        }
        else if (_selectedRect == 0 && _currentCalcType == LumRoomData.CalculationType.WithLightingCount
                 && comboBox.Items.Count > 1)
        {
            _calculateBtn.Enabled = false;
        }

        // The grid gets the same list that is kept in _calcResultRecord.
        _calcResultRecord = _lightCalculator.GetResultRecords(_selectedRect);
        _dataGridObjects.SetData(typeof(ElLightCalcResultRecord), _calcResultRecord);
    }

    private void _dataGridObjects_SelectionChanged(Object sender, EventArgs e)
    {
        _installLight.Enabled = _dataGridObjects.DataGridView.SelectedRows.Count != 0;

        if (_dataGridObjects.DataGridView.SelectedRows.Count != 0)
        {
            // A row index in a sortable grid is the display position, so the bound record is looked
            // up in the result list to get the index passed to the calculator when placing.
            var record = _dataGridObjects.DataGridView.SelectedRows[0].DataBoundItem as ElLightCalcResultRecord;
            Int32 recordIndex = (record != null && _calcResultRecord != null) ? _calcResultRecord.IndexOf(record) : -1;
            // Falls back to the display position if the bound record is not in the list.
            _selectedRecord = recordIndex >= 0 ? recordIndex : _dataGridObjects.DataGridView.SelectedRows[0].Index;
        }

        // Focus moves to the placement button, which is also the form's AcceptButton.
        _installLight.Select();
    }

    private void _installLight_Click(Object sender, EventArgs e)
    {
        // Placement needs a chosen rectangle, a chosen row and the calculator's consent; otherwise
        // the click does nothing and the form stays visible.
        if (_selectedRect == -1)
        {
            return;
        }

        if (_selectedRecord == -1)
        {
            return;
        }

        if (!_lightCalculator.IsEnableLightingInstall(_selectedRect, _selectedRecord))
        {
            return;
        }

        // The dialog is hidden so the luminaires can be seen while they are placed in the drawing;
        // it is shown again afterwards unless the placement succeeded.
        Hide(); // скроем диалог, для того, чтобы визуально видеть установку светильников

        // On success, the mode choices are saved and OK is returned. On failure, the form is shown
        // again so the user can choose another record.
        if (_lightCalculator.InstallLight(_selectedRect, _selectedRecord, _currentLightingCount))
        {
            Close();
            SaveRoomParams();
            DialogResult = DialogResult.OK;
            return;
        }

        Show();
    }

    private void _backBtn_Click(Object sender, EventArgs e)
    {
        DialogResult = DialogResult.Abort;
        Close();
    }

    private void ShowProperty(Object obj)
    {
        // Rows that are not result records, or that have an empty error list, open nothing.
        var record = obj as ElLightCalcResultRecord;

        if (record == null)
            return;

        if (record.ErrorList.Count == 0)
            return;

        // для того чтобы отображать диалоги так же, как остальные диалоги платформы
        using (var form = new ElLightErrorForm())
        {
            form.SetData(record.ErrorList);
            form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
        }
    }

    private void _comboBoxCalcType_SelectedIndexChanged(Object sender, EventArgs e)
    {
        // By-count mode enables the count text box and shows the count property in the room grid;
        // lux mode hides that property.
        Boolean calcByLightingCount = _comboBoxCalcType.SelectedIndex == _calcTypeByLightingCountIndex;
        _lightingCount.Enabled = calcByLightingCount;

        if (calcByLightingCount)
        {
            _currentCalcType = LumRoomData.CalculationType.WithLightingCount;

            ComboBox listObjects = _comboBox;
            // In by-count mode with the first of several rectangles selected, Recalculate is
            // disabled and the method returns early. The property grid update and refresh are
            // skipped in that case.
            if (listObjects != null && listObjects.SelectedIndex == 0)
            {
                ComboBox.ObjectCollection items = listObjects.Items;
                if (items != null && items.Count > 1)
                {
                    _calculateBtn.Enabled = false;
                    return;
                }
            }

            _calculateBtn.Enabled = true;

            // This is null when the handler is raised from the constructor, before SetData.
            if (_roomData == null)
            {
                return;
            }

            _roomData.ShowLightCountPrp = true;
            _propertyGridControl.SelectObject(_roomData);
        }
        else
        {
            _currentCalcType = LumRoomData.CalculationType.WithNecessaryLux;

            _calculateBtn.Enabled = true;

            if (_roomData == null)
            {
                return;
            }

            _roomData.ShowLightCountPrp = false;
            _propertyGridControl.SelectObject(_roomData);
        }
        // Reached only when _roomData is set and no early return was taken.
        _propertyGridControl.RefreshPropertyGrid();
    }

    private void _lightingCount_TextChanged(object sender, EventArgs e)
    {
        Int32 tmpValue;

        // Non-numeric, non-empty text such as "12a" is replaced with the stored count, and that
        // change raises this handler again with a valid number. Empty text is left as is until
        // focus leaves.
        if (!Int32.TryParse(_lightingCount.Text, out tmpValue))
        {
            if (!String.IsNullOrEmpty(_lightingCount.Text))
            {
                _lightingCount.Text = _roomData.LightingCount.ToString();
            }
            return;
        }

        _roomData.LightingCount = tmpValue;
        _propertyGridControl.RefreshPropertyGrid();
    }

    private void LightingCountOnLostFocus(Object sender, EventArgs eventArgs)
    {
        if (String.IsNullOrEmpty(_lightingCount.Text))
        {
            // Writing "0" raises TextChanged, which parses it and sets the room's count to 0.
            _lightingCount.Text = "0";
        }
    }

    private void _comboBoxLightCount_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Any index other than the recommended one maps to Necessary.
        if (_comboBoxLightCount.SelectedIndex == _recommendedLightCountIndex)
        {
            _currentLightingCount = LumRoomData.LightingCountType.Recommended;
        }
        else
        {
            _currentLightingCount = LumRoomData.LightingCountType.Necessary;
        }
    }

    private void ElLightCalcResultForm_Resize(Object sender, EventArgs e)
    {
        UpdateButtonSize();
    }

    private void ElLightCalcResultForm_Load(Object sender, EventArgs e)
    {
        UpdateButtonSize();
    }

    /// <summary>
    /// Splits Panel2's width among the three combo boxes and lays them out left to right, followed
    /// by the text box. Free space is the panel width minus the text box width minus five 10-pixel
    /// gaps, shared 20/40/30 percent. For a panel of 800 and a box of 40, free space is 710, giving
    /// widths 142, 284 and 213. Runs from the constructor, Load and Resize.
    /// </summary>
    private void UpdateButtonSize()
    {
        Int32 rightSpace = splitContainer1.Panel2.Width;
        Int32 elementWidth = _lightingCount.Width;
        Int32 space = 10;

        Int32 freeSpace = rightSpace - elementWidth - space * 5;

        _comboBox.Width = (Int32) (0.2 * freeSpace);
        _comboBoxLightCount.Width = (Int32) (0.4 * freeSpace);
        _comboBoxCalcType.Width = (Int32) (0.3 * freeSpace);

        // Each control is placed one gap to the right of the previous one, starting from
        // _comboBox's X and sharing its Y.
        _comboBoxLightCount.Location = new System.Drawing.Point(
           _comboBox.Location.X + _comboBox.Width + space,
           _comboBox.Location.Y);
        _comboBoxCalcType.Location = new System.Drawing.Point(
            _comboBoxLightCount.Location.X + _comboBoxLightCount.Width + space,
            _comboBoxLightCount.Location.Y);
        _lightingCount.Location = new System.Drawing.Point(
            _comboBoxCalcType.Location.X + _comboBoxCalcType.Width + space,
            _comboBoxCalcType.Location.Y);
    }
    protected override void Dispose(Boolean disposing)
    {
        // Releases designer-created components, such as saveFormPosition, which is created with
        // the components container.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Код, автоматически созданный конструктором форм Windows

    /// <summary>
    /// Инициализация компонентов формы.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Графические формы.")]
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        _dataGridObjects = new Prisarix.Studio.Forms.DataGridObjects();
        _comboBox = new System.Windows.Forms.ComboBox();
        _propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
        _calculateBtn = new System.Windows.Forms.Button();
        _closeBtn = new System.Windows.Forms.Button();
        this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        this._lightingCount = new System.Windows.Forms.TextBox();
        this._comboBoxCalcType = new System.Windows.Forms.ComboBox();
        this._comboBoxLightCount = new System.Windows.Forms.ComboBox();
        this._installLight = new System.Windows.Forms.Button();
        this.saveFormPosition = new Prisarix.Studio.Forms.SaveFormPosition(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.SuspendLayout();
        // 
        // _dataGridObjects
        // 
        this._dataGridObjects.AllowUserToAddRows = false;
        this._dataGridObjects.AllowUserToResizeColumns = false;
        this._dataGridObjects.AllowUserToResizeRows = false;
        this._dataGridObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this._dataGridObjects.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
        this._dataGridObjects.ColumnHeadersVisible = true;
        this._dataGridObjects.ColumnSizeType = Prisarix.Studio.Forms.DataGridObjects.ColumnSizeTypeEnum.AutoSize;
        this._dataGridObjects.ConfigPath = null;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this._dataGridObjects.DefaultCellStyle = dataGridViewCellStyle1;
        this._dataGridObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
        this._dataGridObjects.HasPropertiesBtn = false;
        this._dataGridObjects.Location = new System.Drawing.Point(3, 35);
        this._dataGridObjects.MultiSelect = false;
        this._dataGridObjects.Name = "_dataGridObjects";
        this._dataGridObjects.RowHeadersVisible = false;
        this._dataGridObjects.RowHeadersWidth = 41;
        this._dataGridObjects.SelectedObject = null;
        this._dataGridObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this._dataGridObjects.ShowHeaders = true;
        this._dataGridObjects.ShowPopupMenu = false;
        this._dataGridObjects.ShowPropertyPage = true;
        this._dataGridObjects.ShowToolStrip = false;
        this._dataGridObjects.Size = new System.Drawing.Size(799, 569);
        this._dataGridObjects.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
        this._dataGridObjects.TabIndex = 1;
        // 
        // _dataGridObjects.ToolStrip
        // 
        this._dataGridObjects.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this._dataGridObjects.ToolStrip.Location = new System.Drawing.Point(0, 0);
        this._dataGridObjects.ToolStrip.Name = "_toolStrip";
        this._dataGridObjects.ToolStrip.Size = new System.Drawing.Size(200, 25);
        this._dataGridObjects.ToolStrip.TabIndex = 0;
        this._dataGridObjects.ToolStrip.Text = "toolStrip1";
        this._dataGridObjects.ToolStrip.Visible = false;
        this._dataGridObjects.SelectionChanged += new System.EventHandler(this._dataGridObjects_SelectionChanged);
        // 
        // _comboBox
        // 
        this._comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._comboBox.FormattingEnabled = true;
        this._comboBox.Location = new System.Drawing.Point(3, 8);
        this._comboBox.Name = "_comboBox";
        this._comboBox.Size = new System.Drawing.Size(200, 21);
        this._comboBox.TabIndex = 0;
        this._comboBox.SelectedIndexChanged += new System.EventHandler(this._comboBox_SelectedIndexChanged);
        // 
        // _propertyGridControl
        // 
        this._propertyGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this._propertyGridControl.HelpVisible = true;
        this._propertyGridControl.IsReadOnly = false;
        this._propertyGridControl.Location = new System.Drawing.Point(3, 3);
        this._propertyGridControl.Name = "_propertyGridControl";
        this._propertyGridControl.SelectedObject = null;
        this._propertyGridControl.SelectedObjects = new object[0];
        this._propertyGridControl.ShowToolStrip = false;
        this._propertyGridControl.Size = new System.Drawing.Size(494, 601);
        this._propertyGridControl.TabIndex = 0;
        // 
        // _calculateBtn
        // 
        this._calculateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this._calculateBtn.Location = new System.Drawing.Point(1067, 615);
        this._calculateBtn.Name = "_calculateBtn";
        this._calculateBtn.Size = new System.Drawing.Size(80, 23);
        this._calculateBtn.TabIndex = 3;
        this._calculateBtn.Text = ElectricaCalcLocalizationDictionary.Пересчитать.GetLocalizedString();
        this._calculateBtn.UseVisualStyleBackColor = true;
        this._calculateBtn.Click += new System.EventHandler(this._calculateBtn_Click);
        // 
        // _closeBtn
        // 
        this._closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this._closeBtn.Location = new System.Drawing.Point(1234, 615);
        this._closeBtn.Name = "_closeBtn";
        this._closeBtn.Size = new System.Drawing.Size(75, 23);
        this._closeBtn.TabIndex = 2;
        this._closeBtn.Text = PlatformLocalizationDictionary.СОЗДАННЫЙ_В_КОНСТРУКТОРЕ.Localize();
        this._closeBtn.UseVisualStyleBackColor = true;
        this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
        // 
        // splitContainer1
        // 
        this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.splitContainer1.Location = new System.Drawing.Point(3, 2);
        this.splitContainer1.Name = "splitContainer1";
        // 
        // splitContainer1.Panel1
        // 
        this.splitContainer1.Panel1.Controls.Add(this._propertyGridControl);
        this.splitContainer1.Panel1MinSize = 200;
        // 
        // splitContainer1.Panel2
        // 
        this.splitContainer1.Panel2.Controls.Add(this._lightingCount);
        this.splitContainer1.Panel2.Controls.Add(this._comboBoxCalcType);
        this.splitContainer1.Panel2.Controls.Add(this._comboBoxLightCount);
        this.splitContainer1.Panel2.Controls.Add(this._dataGridObjects);
        this.splitContainer1.Panel2.Controls.Add(this._comboBox);
        this.splitContainer1.Panel2MinSize = 800;
        this.splitContainer1.Size = new System.Drawing.Size(1306, 607);
        this.splitContainer1.SplitterDistance = 500;
        this.splitContainer1.TabIndex = 3;
        this.splitContainer1.TabStop = false;
        // 
        // _lightingCount
        // 
        this._lightingCount.Location = new System.Drawing.Point(746, 8);
        this._lightingCount.Name = "_lightingCount";
        this._lightingCount.Size = new System.Drawing.Size(40, 20);
        this._lightingCount.TabIndex = 4;
        this._lightingCount.TextChanged += new System.EventHandler(this._lightingCount_TextChanged);
        this._lightingCount.LostFocus += new System.EventHandler(this.LightingCountOnLostFocus);
        // 
        // _comboBoxCalcType
        // 
        this._comboBoxCalcType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._comboBoxCalcType.FormattingEnabled = true;
        this._comboBoxCalcType.Location = new System.Drawing.Point(520, 8);
        this._comboBoxCalcType.Name = "_comboBoxCalcType";
        this._comboBoxCalcType.Size = new System.Drawing.Size(220, 21);
        this._comboBoxCalcType.TabIndex = 3;
        this._comboBoxCalcType.SelectedIndexChanged += new System.EventHandler(this._comboBoxCalcType_SelectedIndexChanged);
        // 
        // _comboBoxLightCount
        // 
        this._comboBoxLightCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._comboBoxLightCount.FormattingEnabled = true;
        this._comboBoxLightCount.Location = new System.Drawing.Point(209, 8);
        this._comboBoxLightCount.Name = "_comboBoxLightCount";
        this._comboBoxLightCount.Size = new System.Drawing.Size(305, 21);
        this._comboBoxLightCount.TabIndex = 2;
        this._comboBoxLightCount.SelectedIndexChanged += new System.EventHandler(this._comboBoxLightCount_SelectedIndexChanged);
        // 
        // _installLight
        // 
        this._installLight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this._installLight.Enabled = false;
        this._installLight.Location = new System.Drawing.Point(1153, 615);
        this._installLight.Name = "_installLight";
        this._installLight.Size = new System.Drawing.Size(75, 23);
        this._installLight.TabIndex = 1;
        this._installLight.Text = ElectricaCalcLocalizationDictionary.Поместить.GetLocalizedString();
        this._installLight.UseVisualStyleBackColor = true;
        this._installLight.Click += new System.EventHandler(this._installLight_Click);
        // 
        // saveFormPosition
        // 
        this.saveFormPosition.OwnerForm = this;
        // 
        // ElLightCalcResultForm
        // 
        this.AcceptButton = this._installLight;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1312, 645);
        this.Controls.Add(this._installLight);
        this.Controls.Add(this._calculateBtn);
        this.Controls.Add(this.splitContainer1);
        this.Controls.Add(this._closeBtn);
        this.MinimumSize = new System.Drawing.Size(1000, 500);
        this.Name = "ElLightCalcResultForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = ElectricaCalcLocalizationDictionary.РасчётОсвещённостиМетодомКи.GetLocalizedString();
        this.Resize += new System.EventHandler(this.ElLightCalcResultForm_Resize);
        this.Load += new System.EventHandler(this.ElLightCalcResultForm_Load);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        this.splitContainer1.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
        this.splitContainer1.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion
    /// <summary>
    /// These controls are created and wired in InitializeComponent; the constructor and handlers
    /// assume they exist once it has run.
    /// </summary>
    private DataGridObjects _dataGridObjects;
    private ComboBox _comboBox;
    private IContainer components;
    private PropertyGridControl _propertyGridControl;
    private Button _calculateBtn;
    private Button _closeBtn;
    private SplitContainer splitContainer1;
    private Button _installLight;
    /// <summary>
    /// Bound to this form through OwnerForm in InitializeComponent.
    /// </summary>
    private SaveFormPosition saveFormPosition;
    private TextBox _lightingCount;
    private ComboBox _comboBoxCalcType;
    private ComboBox _comboBoxLightCount;
}
