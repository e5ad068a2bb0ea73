/*
 * Shows a wizard form with a tree of case nodes on the left and a grid of case rows on the right.
 * Selecting a tree node rebuilds the grid from the rows that IElCaseTypeSetterService returns for
 * that node. Double-clicking a row lets the user pick a DbElDbCase record, and that record's DbId
 * is written to every case in the row. The row menu writes 0 instead. Each case is saved, and the
 * grid is then refreshed. The caller fills the tree with SetRoot, and after the form closes it
 * reads IsInstallCases to learn whether the install button or the close button was used.
 */
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Electrica.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using BuiltIn = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.Electrica
{
    internal class ElCaseInstallerForm : Form
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ElCaseInstallerForm()
        {
            // Both services are resolved before the controls are built. RefreshGrid and
            // RowDoubleClick depend on them.
            _elCaseTypeSetterService = CwPlatform.ResolveNotNull<IElCaseTypeSetterService>();
            _databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
            InitializeComponent();
            // The grid passes the chosen row object to this callback, so RowDoubleClick receives
            // it as an untyped object.
            _dataGridObjects.ShowProperty = RowDoubleClick;
            _dataGridObjects.RowMenuControl = CreateRowMenuControl();
            // With _closeBtn as CancelButton, pressing Esc runs the close handler, which leaves
            // IsInstallCases false.
            CancelButton = _closeBtn;
        }

        /// <summary>
        /// Создает контекстное меню строки списка коробок
        /// </summary>
        /// <returns></returns>
        private ContextMenuStrip CreateRowMenuControl()
        {
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            contextMenuStrip.Items.Add(BuiltIn.Правка.GetLocalizedString(), null, (sender, args) =>
            {
                // Only the single SelectedObject is used. If it is null or not an ElCaseRow, the
                // menu item does nothing.
                ElCaseRow obj = _dataGridObjects.SelectedObject as ElCaseRow;
                if (obj != null)
                {
                    // Writes 0 as DbId to every case in the row and saves each one.
                    SetDbId(obj, 0);
                }
            });
            return contextMenuStrip;
        }
        
        /// <summary>
        /// Задает корневой элемент дерева
        /// </summary>
        /// <param name="rootNode"></param>
        internal void SetRoot(ElCaseNode rootNode)
        {
            // The grid is filled from the selected node through the SelectedItemChanged handler,
            // not here.
            _treeControl.AddRoot(rootNode);
            _treeControl.ExpandRoot();
            _treeControl.SelectedItem = rootNode;
        }
        
        /// <summary>
        /// Кнопка закрытия формы
        /// </summary>
        private void _closeBtn_Click(object sender, EventArgs e)
        {
            // False tells the caller that the form closed without a request to install.
            this.IsInstallCases = false;
            Close();
        }

        /// <summary>
        /// Признак того, что коробки нужно установить
        /// </summary>
        public bool IsInstallCases { get; set; }

        /// <summary>
        /// Кнопка установки значений для коробок
        /// </summary>
        private void _installBoxBtn_Click(object sender, EventArgs e)
        {
            // True is the only signal the caller gets that the cases should be installed.
            this.IsInstallCases = true;
            Close();
        }

        /// <summary>
        /// Выбор элемента в списке
        /// </summary>
        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        /// <summary>
        /// Обновляет список коробок
        /// </summary>
        private void RefreshGrid()
        {
            // With no selection, or a selected item that is not an ElCaseNode, the grid gets an
            // empty list so that old rows do not stay on screen.
            ElCaseNode selectedNode = _treeControl.SelectedItem as ElCaseNode;
            if (selectedNode == null)
            {
                _dataGridObjects.SetData(typeof(ElCaseRow), new List<ElCaseRow>());
                return;
            }

            List<ElCaseRow> elCaseRows = _elCaseTypeSetterService.GetRowsFromNode(selectedNode);
            _dataGridObjects.SetData(typeof(ElCaseRow), elCaseRows);
        }

        /// <summary>
        /// Двойной клик
        /// </summary>
        private void RowDoubleClick(object obj)
        {
            ElCaseRow selectedRow = obj as ElCaseRow;
            if (selectedRow == null)
                return;
            // If no DbElDbCase comes back, the method returns and nothing is changed or saved.
            var dbElCase = _databaseProxyComponent.SelectDbObject(typeof(DbElDbCase), -1) as DbElDbCase;
            if (dbElCase == null)
                return;
            SetDbId(selectedRow, dbElCase.DbId);
        }

        /// <summary>
        /// Задает Id
        /// </summary>
        private void SetDbId(ElCaseRow row, int dbId)
        {
            // Every case grouped in the row gets the same id and is saved one by one. The grid is
            // then rebuilt, because the rows are derived from the cases. An empty CaseList saves
            // nothing but still refreshes the grid.
            foreach (ElDbCase elDbCase in row.CaseList)
            {
                elDbCase.DbId = dbId;
                elDbCase.SaveMe();
            }
            RefreshGrid();
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализация компонентов
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._installBoxBtn = new System.Windows.Forms.Button();
            this._treeControl = new Prisarix.Studio.Forms.TreeControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._dataGridObjects = new Prisarix.Studio.Forms.DataGridObjects();
            this._closeBtn = new System.Windows.Forms.Button();
            this.saveFormPosition = new Prisarix.Studio.Forms.SaveFormPosition(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(4, 2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(736, 339);
            this.splitContainer1.SplitterDistance = 245;
            this.splitContainer1.TabIndex = 0;
            // 
            // saveFormPosition
            // 
            this.saveFormPosition.OwnerForm = this;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._installBoxBtn);
            this.groupBox1.Controls.Add(this._treeControl);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(245, 339);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = ElectricaCoreLocalizationDictionary.ВыборНабораКоробок.GetLocalizedString();
            // 
            // _installBoxBtn
            // 
            this._installBoxBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._installBoxBtn.Location = new System.Drawing.Point(3, 310);
            this._installBoxBtn.Name = "_installBoxBtn";
            this._installBoxBtn.Size = new System.Drawing.Size(239, 23);
            this._installBoxBtn.TabIndex = 2;
            this._installBoxBtn.Text = ElectricaCoreLocalizationDictionary.УстановитьКоробки.GetLocalizedString();
            this._installBoxBtn.UseVisualStyleBackColor = true;
            this._installBoxBtn.Click += new System.EventHandler(this._installBoxBtn_Click);
            // 
            // _treeControl
            // 
            this._treeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._treeControl.ExpandFilter = null;
            this._treeControl.ItemSorter = null;
            this._treeControl.Location = new System.Drawing.Point(3, 16);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectedItem = null;
            this._treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.OneObjectOnly;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(239, 288);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.TabIndex = 0;
            this._treeControl.VisibilityFilter = null;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._dataGridObjects);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(487, 339);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = ElectricaCoreLocalizationDictionary.СписокКоробок.GetLocalizedString();
            // 
            // _dataGridObjects
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridObjects.DefaultCellStyle = dataGridViewCellStyle1;
            this._dataGridObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this._dataGridObjects.HasPropertiesBtn = false;
            this._dataGridObjects.Location = new System.Drawing.Point(3, 16);
            this._dataGridObjects.MultiSelect = true;
            this._dataGridObjects.Name = "_dataGridObjects";
            this._dataGridObjects.RowHeadersVisible = false;
            this._dataGridObjects.RowHeadersWidth = 41;
            this._dataGridObjects.SelectedObject = null;
            this._dataGridObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            this._dataGridObjects.ShowHeaders = true;
            this._dataGridObjects.ShowPopupMenu = false;
            this._dataGridObjects.ShowPropertyPage = true;
            this._dataGridObjects.ShowToolStrip = false;
            this._dataGridObjects.Size = new System.Drawing.Size(481, 320);
            this._dataGridObjects.TabIndex = 0;
            this._dataGridObjects.ColumnSizeType = DataGridObjects.ColumnSizeTypeEnum.AllCells;
            this._dataGridObjects.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridObjects.ColumnHeadersVisible = true;
            this._dataGridObjects.AllowUserToAddRows = false;
            this._dataGridObjects.AllowUserToResizeColumns = true;
            this._dataGridObjects.AllowUserToResizeRows = false;
            // 
            // _closeBtn
            // 
            this._closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeBtn.Location = new System.Drawing.Point(665, 347);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(75, 23);
            this._closeBtn.TabIndex = 1;
            this._closeBtn.Text = LocalizationManager.Localize(BuiltIn.Закрыть);
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
            // 
            // ElCaseInstallerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 378);
            this.Controls.Add(this._closeBtn);
            this.Controls.Add(this.splitContainer1);
            this.MinimumSize = new System.Drawing.Size(750, 412);
            this.Name = "ElCaseInstallerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = ElectricaCoreLocalizationDictionary.МастерУстановкиКоробок.GetLocalizedString();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// These two fields are set once in the constructor and used by every grid refresh and row
        /// edit.
        /// </summary>
        private readonly IElCaseTypeSetterService _elCaseTypeSetterService;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private IContainer components;
        private SplitContainer splitContainer1;
        private Button _closeBtn;
        private Button _installBoxBtn;
        private GroupBox groupBox1;
        private Studio.Forms.TreeControl _treeControl;
        private GroupBox groupBox2;
        private DataGridObjects _dataGridObjects;
        private Studio.Forms.SaveFormPosition saveFormPosition;
    }
}
