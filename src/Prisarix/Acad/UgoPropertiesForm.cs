/*
 * Shows a properties dialog for a WoUgoData object. The constructor resolves the platform
 * services, builds the controls and fills three lists: the editor-visible element types (sorted
 * display texts under an "unselected" placeholder), the catalog list, and the symbol names from
 * the current file under a "no binding" entry. Assigning UgoData copies the object's fields into
 * the controls, matching list entries by their text. Pressing OK copies the control values back
 * into the same object and registers the catalog path. Filling and committing depend on the same
 * localized placeholder strings, so the two must compare equal.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.UgoBase;
using Prisarix.Platform.Localization;
using static Prisarix.Acad.UgoBase.UgoBaseComponent;

namespace Prisarix.Acad
{
    /// <summary>
    /// Dialog that edits a WoUgoData in place. Changes are written back only when OK is pressed;
    /// Cancel leaves the object as it was.
    /// </summary>
    public sealed class UgoPropertiesForm : EditorUgoForm
    {
        #region Fields

        /// <summary>
        /// The drop-down-list style limits this selector to its listed entries, which CommitData
        /// maps back to a type id by their text.
        /// </summary>
        private System.Windows.Forms.ComboBox _TypeSelector;
        private System.Windows.Forms.TextBox _DescTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button _OkButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.CheckBox isComplex;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox isModifier;
        /// <summary>
        /// Unlike the type and scheme selectors, this combo keeps the default editable style, so
        /// the user may type a catalog path that is not in the list.
        /// </summary>
        private System.Windows.Forms.ComboBox _CatalogSelector;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox _isStretch;

        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private readonly System.ComponentModel.Container components = null;

        private System.Windows.Forms.ComboBox _schemeUgoList;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Null until UgoData is set; UpdateData and CommitData both dereference it, so data must
        /// be assigned before OK can be pressed.
        /// </summary>
        private WoUgoData _UgoData;
        /// <summary>
        /// Shared catalog list taken from the base component: its entries fill _CatalogSelector,
        /// and CommitData adds the chosen path back to it.
        /// </summary>
        private readonly UgoCatalogList _Catalog;
        private readonly IUgoDataBankComponent _ugoDataBankComponent;
        private readonly IUgoTypes _ugoTypes;
        private readonly IWoUgoManager _woUgoManager;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The services must be resolved before LoadTypes, which fills the lists from them.
        /// </summary>
        public UgoPropertiesForm()
        {
            _ugoDataBankComponent = CwPlatform.ResolveNotNull<IUgoDataBankComponent>();
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
            var ugoBase = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
            _Catalog = ugoBase.CatalogList;
            _woUgoManager = CwPlatform.ResolveNotNull<IWoUgoManager>();

            // The controls must exist before LoadTypes adds items to them.
            InitializeComponent();
            LoadTypes();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Setting this fills the controls from the value, so it must not be null. Set it after
        /// construction so the lists already hold the items to match.
        /// </summary>
        public override WoUgoData UgoData
        {
            get => _UgoData;

            set
            {
                _UgoData = value;
                UpdateData();
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _TypeSelector = new System.Windows.Forms.ComboBox();
            _DescTextBox = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            _OkButton = new System.Windows.Forms.Button();
            _CancelButton = new System.Windows.Forms.Button();
            isComplex = new System.Windows.Forms.CheckBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            isModifier = new System.Windows.Forms.CheckBox();
            _CatalogSelector = new System.Windows.Forms.ComboBox();
            label3 = new System.Windows.Forms.Label();
            _schemeUgoList = new System.Windows.Forms.ComboBox();
            label4 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            groupBox4 = new System.Windows.Forms.GroupBox();
            _isStretch = new System.Windows.Forms.CheckBox();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            SuspendLayout();
            _TypeSelector.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TypeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _TypeSelector.Location = new System.Drawing.Point(104, 46);
            _TypeSelector.Name = "_TypeSelector";
            _TypeSelector.Size = new System.Drawing.Size(425, 21);
            _TypeSelector.TabIndex = 0;
            _DescTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _DescTextBox.Location = new System.Drawing.Point(104, 73);
            _DescTextBox.Name = "_DescTextBox";
            _DescTextBox.Size = new System.Drawing.Size(425, 20);
            _DescTextBox.TabIndex = 1;
            label1.Location = new System.Drawing.Point(6, 46);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(96, 23);
            label1.TabIndex = 2;
            label1.Text = LocalizationManager.Localize(PlatformLocalizationDictionary._CommandLineForRun);
            label2.Location = new System.Drawing.Point(6, 73);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(96, 23);
            label2.TabIndex = 3;
            label2.Text = LocalizationManager.Localize(PlatformLocalizationDictionary._Description);
            _OkButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            _OkButton.Location = new System.Drawing.Point(394, 308);
            _OkButton.Name = "_OkButton";
            _OkButton.Size = new System.Drawing.Size(75, 23);
            _OkButton.TabIndex = 4;
            _OkButton.Text = LocalizationManager.Localize(PlatformLocalizationDictionary._Ok);
            _OkButton.Click += _OkButton_Click;
            _CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _CancelButton.Location = new System.Drawing.Point(475, 308);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new System.Drawing.Size(75, 23);
            _CancelButton.TabIndex = 5;
            _CancelButton.Text = LocalizationManager.Localize(PlatformLocalizationDictionary._Cancel);
            isComplex.Location = new System.Drawing.Point(9, 19);
            isComplex.Name = "isComplex";
            isComplex.Size = new System.Drawing.Size(336, 24);
            isComplex.TabIndex = 6;
            isComplex.Text = CadToolwareLocalizationDictionary.УГО_Комплекс_КомплексИзСвязанныхОбъектов_.GetLocalizedString();
            isComplex.CheckedChanged += isComplex_CheckedChanged;
            groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox1.Controls.Add(isModifier);
            groupBox1.Controls.Add(isComplex);
            groupBox1.Location = new System.Drawing.Point(8, 224);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(542, 75);
            groupBox1.TabIndex = 7;
            groupBox1.TabStop = false;
            groupBox1.Text = CadToolwareLocalizationDictionary.КлассУГО.GetLocalizedString();
            isModifier.Location = new System.Drawing.Point(9, 41);
            isModifier.Name = "isModifier";
            isModifier.Size = new System.Drawing.Size(336, 24);
            isModifier.TabIndex = 7;
            isModifier.Text = CadToolwareLocalizationDictionary.УГО_Линии_ВстраиваетсяВЛинию_.GetLocalizedString();
            _CatalogSelector.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _CatalogSelector.Location = new System.Drawing.Point(104, 19);
            _CatalogSelector.Name = "_CatalogSelector";
            _CatalogSelector.Size = new System.Drawing.Size(425, 21);
            _CatalogSelector.TabIndex = 8;
            label3.Location = new System.Drawing.Point(6, 19);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(96, 23);
            label3.TabIndex = 9;
            label3.Text = LocalizationManager.Localize(PlatformLocalizationDictionary._Catalog);
            _schemeUgoList.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _schemeUgoList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _schemeUgoList.Location = new System.Drawing.Point(104, 19);
            _schemeUgoList.Name = "_schemeUgoList";
            _schemeUgoList.Size = new System.Drawing.Size(425, 21);
            _schemeUgoList.TabIndex = 10;
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(6, 19);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(65, 13);
            label4.TabIndex = 11;
            label4.Text = CadToolwareLocalizationDictionary.УГОСхемы.GetLocalizedString();
            groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox2.Controls.Add(_schemeUgoList);
            groupBox2.Controls.Add(label4);
            groupBox2.Location = new System.Drawing.Point(8, 118);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(542, 50);
            groupBox2.TabIndex = 12;
            groupBox2.TabStop = false;
            groupBox2.Text = CadToolwareLocalizationDictionary.ПривязкаУГОСхемы.GetLocalizedString();
            groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox3.Controls.Add(_DescTextBox);
            groupBox3.Controls.Add(_TypeSelector);
            groupBox3.Controls.Add(label3);
            groupBox3.Controls.Add(_CatalogSelector);
            groupBox3.Controls.Add(label1);
            groupBox3.Controls.Add(label2);
            groupBox3.Location = new System.Drawing.Point(8, 5);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(542, 107);
            groupBox3.TabIndex = 13;
            groupBox3.TabStop = false;
            groupBox3.Text = CadToolwareLocalizationDictionary.ПараметрыУГО.GetLocalizedString();
            groupBox4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox4.Controls.Add(_isStretch);
            groupBox4.Location = new System.Drawing.Point(8, 174);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(542, 45);
            groupBox4.TabIndex = 14;
            groupBox4.TabStop = false;
            groupBox4.Text = CadToolwareLocalizationDictionary.ПодстройкаРазмеров.GetLocalizedString();
            _isStretch.Location = new System.Drawing.Point(9, 19);
            _isStretch.Name = "_isStretch";
            _isStretch.Size = new System.Drawing.Size(127, 24);
            _isStretch.TabIndex = 7;
            _isStretch.Text = CadToolwareLocalizationDictionary.ПодгонятьРазмер.GetLocalizedString();
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(558, 340);
            Controls.Add(groupBox4);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Controls.Add(_CancelButton);
            Controls.Add(_OkButton);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(558, 375);
            Name = "UgoPropertiesForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = CadToolwareLocalizationDictionary.УстановкаСвойствУГО.GetLocalizedString();
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            ResumeLayout(false);
        }

        private void LoadTypes()
        {
            var typesArrayList = new System.Collections.ArrayList();

            // Only types that the data bank marks as shown in the editor are offered, and they are
            // listed by display text rather than by Type.
            foreach (System.Type type in _ugoTypes.GetTypes())
                if (_ugoDataBankComponent.IsShowInEditor(type))
                    typesArrayList.Add(_ugoDataBankComponent.GetUgoText(type));

            // The default comparer sorts the display texts alphabetically using the current
            // culture.
            typesArrayList.Sort();
            _TypeSelector.Items.AddRange(typesArrayList.ToArray());
            // The placeholder is inserted after sorting so that it always stays at index 0.
            _TypeSelector.Items.Insert(0, LocalizationManager.Localize(PlatformLocalizationDictionary._UNSELECTED_));
            _TypeSelector.SelectedIndex = 0;

            // Catalog entries keep the order of the catalog list and are not sorted.
            _CatalogSelector.Items.AddRange(_Catalog.CatalogList.ToArray());
            // Index 0 on an empty combo throws, so the catalog list needs at least one entry.
            _CatalogSelector.SelectedIndex = 0;

            // Names come from the symbols in the current file; the loop below enumerates the out
            // list, so it needs to be non-null.
            _woUgoManager.GetUgoListFromCurFile(out var list);

            var tempList = new System.Collections.ArrayList();
            foreach (var ugoCipher in list)
                tempList.Add(ugoCipher.UgoName);

            tempList.Sort();
            _schemeUgoList.Items.AddRange(tempList.ToArray());
            // Index 0 means "no binding". CommitData recognises it by this same localized text.
            _schemeUgoList.Items.Insert(0, CadToolwareLocalizationDictionary.НетПривязкиКСхеме.GetLocalizedString());
            _schemeUgoList.SelectedIndex = 0;
        }

        private void UpdateData()
        {
            var db = _ugoDataBankComponent;

            // A TextBox shows null as empty, so a missing description does not fail here.
            _DescTextBox.Text = _UgoData.UgoElemDesc;

            // The type id is turned into the same display text that LoadTypes listed, so the match
            // below works only when both calls return equal strings.
            var texts = db.GetUgoText(UgoData.UgoElemTypeId);

            // The type is matched by its display text. If nothing matches, the earlier selection
            // stays.
            foreach (string item in _TypeSelector.Items)
                if (item == texts)
                {
                    _TypeSelector.SelectedItem = item;
                    break;
                }

            foreach (string item in _CatalogSelector.Items)
                if (item == _UgoData.UgoCatalogPath)
                {
                    _CatalogSelector.SelectedItem = item;
                    break;
                }

            // For an object saved without a binding (an empty scheme name), the selector keeps its
            // current entry, which right after LoadTypes is the no-binding one.
            foreach (string item in _schemeUgoList.Items)
                if (item == _UgoData.UgoSchemeName)
                {
                    _schemeUgoList.SelectedItem = item;
                    break;
                }

            // Setting Checked raises isComplex_CheckedChanged when the value changes, so for a
            // complex object the handler replaces the type and catalog selections made above with
            // the placeholder and ComplexPath.
            isComplex.Checked = _UgoData.UgoComplex;
            isModifier.Checked = _UgoData.UgoModifier;
            _isStretch.Checked = _UgoData.IsStretch;

            // The selectors are enabled or disabled here explicitly because the handler does not
            // run when Checked keeps its value, for example when a second object with the same
            // complex flag is assigned.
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
        }

        private void CommitData()
        {
            var db = _ugoDataBankComponent;

            // In drop-down-list style this Text is the selected entry's text, either a type
            // display text or the placeholder.
            var text = _TypeSelector.Text;

            // The placeholder is compared as text, so it must equal what LoadTypes inserted. It is
            // stored as type id -1.
            if (text.CompareTo(LocalizationManager.Localize(PlatformLocalizationDictionary._UNSELECTED_)) == 0)
                _UgoData.UgoElemTypeId = -1;
            else
                _UgoData.UgoElemTypeId = db.GetTypeIdByText(text);

            text = _schemeUgoList.Text;

            // The "no binding" entry is stored as an empty scheme name.
            if (text.CompareTo(CadToolwareLocalizationDictionary.НетПривязкиКСхеме.GetLocalizedString()) == 0)
                _UgoData.UgoSchemeName = string.Empty;
            else
                _UgoData.UgoSchemeName = text;

            // Only the description is trimmed; the catalog path and the scheme name are stored
            // exactly as shown.
            _UgoData.UgoElemDesc = _DescTextBox.Text.Trim();
            _UgoData.UgoComplex = isComplex.Checked;
            _UgoData.UgoModifier = isModifier.Checked;

            // The catalog box is editable, so this may be text the user typed rather than a listed
            // entry.
            _UgoData.UgoCatalogPath = _CatalogSelector.Text;

            _UgoData.IsStretch = _isStretch.Checked;

            // Registers the catalog so that a newly typed one is added to the list.
            _Catalog.AddCatalog(_CatalogSelector.Text);
        }

        #endregion Methods

        /// <summary>
        /// OK has DialogResult.OK, so the form closes after this handler has committed the data.
        /// </summary>
        private void _OkButton_Click(object sender, System.EventArgs e)
        {
            CommitData();
        }

        private void isComplex_CheckedChanged(object sender, System.EventArgs e)
        {
            // A complex has no element type; it is cleared to the placeholder and its catalog is
            // moved to ComplexPath.
            if (isComplex.Checked)
            {
                _TypeSelector.Enabled = false;
                _TypeSelector.SelectedItem = LocalizationManager.Localize(PlatformLocalizationDictionary._UNSELECTED_);
                _CatalogSelector.SelectedItem = _Catalog.ComplexPath;
            }
            else
            {
                // Unchecking re-enables both selectors but leaves their selections, so the type
                // stays at the placeholder until the user picks one.
                _TypeSelector.Enabled = true;
                _CatalogSelector.Enabled = true;
            }
        }
    }
}
