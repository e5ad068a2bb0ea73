/*
 * Hosts an editor for a document pattern. SetPattern places the pattern as the single root of a
 * tree. Selecting a node shows it in the property grid beside the tree and rebuilds the small tool
 * strip above the tree from the node's own menu items, with up and down buttons for reordering.
 * The main tool strip saves the pattern to a file chosen in a save dialog or runs its check. These
 * actions work on the _pattern field, which stays null until SetPattern is called, so save and
 * check do nothing before then.
 */
using Prisarix.Kit.Doc_Core;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms;

#pragma warning disable MA0048

/// <summary>
/// Форма позволяет редактровать шаблон для документов.
/// </summary>
public class PatternEditorForm : Form
{
    /// <summary>
    /// The reorder buttons are built in the constructor rather than in InitializeComponent. They
    /// sit on no strip until AddUpDownButtons inserts them, and the same two instances are reused
    /// for every selection.
    /// </summary>
    private readonly ToolStripButton _downButton = new();
    private readonly ToolStripButton _upButton = new();

    /// <summary>
    /// Конструктор.
    /// </summary>
    public PatternEditorForm()
    {
        Icon = Platform.UI.Properties.PlatformResources.AppIcon;
        // InitializeComponent must run first, since it creates the _saveButton and _treeControl
        // used below.
        InitializeComponent();

        // No pattern is set yet, so the save button starts disabled.
        EnableSaveButton();
        _upButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _upButton.Image = Properties.Resources.Up;
        _upButton.Name = "_upButton";
        _upButton.Size = new System.Drawing.Size(23, 22);
        _upButton.Click += UpButton_Click;
        _downButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _downButton.Image = Properties.Resources.Down;
        _downButton.Name = "_downButton";
        _downButton.Size = new System.Drawing.Size(23, 22);
        _downButton.Click += DownButtonClick;
    }
#pragma warning restore MA0048

    private void DownButtonClick(object sender, EventArgs e)
    {
        _treeControl.MoveDownSelectedItem();
    }

    private void UpButton_Click(object sender, EventArgs e)
    {
        _treeControl.MoveUpSelectedItem();
    }

    /// <summary>
    /// Схема документа для которой создается шаблон.
    /// </summary>
    public DocSchema? Schema { get; set; }

    /// <summary>
    /// Устанавливает шаблон.
    /// </summary>
    /// <param name="pattern">Устанавливаемый шаблон.</param>
    public void SetPattern(IPattern pattern)
    {
        // The pattern is stored before EnableSaveButton so the button reflects it. Clearing the
        // tree first replaces any earlier pattern rather than adding a second root. The pattern's
        // expand filter is assigned before ExpandAll so it governs that expansion.
        _pattern = pattern;
        _treeControl.ClearTree();
        _treeControl.AddRoot(_pattern);
        _treeControl.ExpandFilter = pattern.DefaultExpandFilter;
        _treeControl.ExpandAll();
        EnableSaveButton();
    }

    #region Event Handler

    /// <summary>
    /// Обрабатвает нажатие на кнопку закрытия формы.
    /// </summary>
    /// <param name="sender">Отправитель события.</param>
    /// <param name="e">Аргументы события.</param>
    private void CloseButton_Click(object sender, EventArgs e)
    {
        Close();
    }


    /// <summary>
    /// Обрабатвает нажатие на кнопку сохранения шаблона.
    /// </summary>
    /// <param name="sender">Отправитель события.</param>
    /// <param name="e">Аргументы события.</param>
    private void SaveButton_Click(object sender, EventArgs e)
    {
        // Nothing is saved before SetPattern has supplied a pattern.
        if (_pattern == null)
        {
            return;
        }

        var dialog = new SaveFileDialog();
        // The dialog is shown over the owner taken from the platform's dialog stack. Any result
        // other than OK leaves the pattern unsaved.
        if (dialog.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) == DialogResult.OK)
        {
            var fileName = dialog.FileName;
            _pattern.SaveAs(fileName);
        }
    }


    /// <summary>
    /// Обработчик события измнения выбранного элемента шаблона.
    /// </summary>
    /// <param name="sender">Отправитель события.</param>
    /// <param name="e">Аргументы события.</param>
    private void TreeControl_SelectedItemChanged(object sender, EventArgs e)
    {
        _propertyGridControl.SelectObject((object)_treeControl.SelectedItem);
        // Clearing first drops buttons left over from the previous selection. The up and down
        // buttons then go in ahead of the item's own commands.
        _toolStrip.Items.Clear();
        AddUpDownButtons();
        var item = _treeControl.SelectedItem;
        if (item != null)
        {
            // The node's context menu items are converted into tool strip items bound to this
            // tree, so the strip offers the same commands as the node's menu. The strip is set
            // visible only when at least one converted item exists.
            var toolStripItems = new System.Collections.Generic.List<ToolStripItem>(
                ContextMenuConverter.Convert(item.GetMenuItems(false).ToArray(), true, _treeControl));
            if (toolStripItems.Count != 0)
            {
                _toolStrip.Items.AddRange(toolStripItems.ToArray());
                _toolStrip.Visible = true;
            }
        }
    }

    /// <summary>
    /// Adds the reorder buttons only when a node is selected and it is not the pattern itself, a
    /// document item or a structure item. For example, selecting the DocPattern root shows no up or
    /// down button.
    /// </summary>
    private void AddUpDownButtons()
    {
        if (_treeControl.SelectedItem == null)
        {
            return;
        }

        if (_treeControl.SelectedItem is DocPattern)
        {
            return;
        }

        if (_treeControl.SelectedItem is PatternDocumentItem)
        {
            return;
        }

        if (_treeControl.SelectedItem is PatternStructureItem)
        {
            return;
        }

        _toolStrip.Items.AddRange(new ToolStripItem[] { _upButton, _downButton });
    }

    /// <summary>
    /// Активирует или дезактивирует кнопку сохранения шаблона в соответсивии с состоянием шаблона.
    /// </summary>
    private void EnableSaveButton()
    {
        _saveButton.Enabled = _pattern != null;
    }

    /// <summary>
    /// Обрабатывает событие нажатия кнопки проверки корректности шаблона.
    /// </summary>
    /// <param name="sender">Отправитель события.</param>
    /// <param name="e">Аргументы события.</param>
    private void CheckButton_Click(object sender, EventArgs e)
    {
        // Does nothing when no pattern has been set.
        _pattern?.Check();
    }

    #endregion

    #region Dispose

    /// <summary>
    /// Необходимая переменная конструктора.
    /// </summary>
    private IContainer? components;

    /// <summary>
    /// ToolStrip для панели инструментов.
    /// </summary>
    private ToolStrip _mainToolStrip;

    /// <summary>
    /// Кнопка сохранения шаблона пользователя.
    /// </summary>
    private ToolStripButton _saveButton;

    /// <summary>
    /// Панель размещения элементов формы.
    /// </summary>
    private TableLayoutPanel tableLayoutPanel1;

    /// <summary>
    /// Кнопка закрытия формы.
    /// </summary>
    private Button _closeButton;

    /// <summary>
    /// Делит форму на две части.
    /// </summary>
    private SplitContainer splitContainer1;

    /// <summary>
    /// Дерево для редактирования шаблона.
    /// </summary>
    private TreeControl _treeControl;

    /// <summary>
    /// Управляющий элемент обозревателя свойств.
    /// </summary>
    private PropertyGridControl _propertyGridControl;


    /// <summary>
    /// Шаблон документа который можно редактировать.
    /// </summary>
    private IPattern? _pattern;

    /// <summary>
    /// Панель инструментов для элемента шаблона.
    /// </summary>
    private ToolStrip _toolStrip;


    /// <summary>
    /// Кнопка проверки корректности созданного шаблона.
    /// </summary>
    private ToolStripButton _checkButton;

    /// <summary>
    /// Освобождает все используемые ресурсы.
    /// </summary>
    /// <param name="disposing">истинно если управляемый ресурс должен быть удален; иначе ложно.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Обязательный метод для поддержки конструктора - не изменяйте
    /// содержимое данного метода при помощи редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        var resources = new ComponentResourceManager(typeof(PatternEditorForm));
        _mainToolStrip = new ToolStrip();
        _saveButton = new ToolStripButton();
        _checkButton = new ToolStripButton();
        tableLayoutPanel1 = new TableLayoutPanel();
        _closeButton = new Button();
        splitContainer1 = new SplitContainer();
        _treeControl = new TreeControl();
        _propertyGridControl = new PropertyGridControl();
        _toolStrip = new ToolStrip();
        _mainToolStrip.SuspendLayout();
        tableLayoutPanel1.SuspendLayout();
        splitContainer1.Panel1.SuspendLayout();
        splitContainer1.Panel2.SuspendLayout();
        splitContainer1.SuspendLayout();
        SuspendLayout();
        // 
        // _mainToolStrip
        // 
        _mainToolStrip.GripStyle = ToolStripGripStyle.Hidden;
        _mainToolStrip.Items.AddRange(new ToolStripItem[] { _saveButton, _checkButton });
        _mainToolStrip.Location = new System.Drawing.Point(0, 0);
        _mainToolStrip.Name = "_mainToolStrip";
        _mainToolStrip.Size = new System.Drawing.Size(669, 25);
        _mainToolStrip.TabIndex = 0;
        _mainToolStrip.Text = "toolStrip1";
        // 
        // _saveButton
        // 
        _saveButton.Image = (System.Drawing.Image)resources.GetObject("_saveButton.Image");
        _saveButton.Name = "_saveButton";
        _saveButton.Size = new System.Drawing.Size(115, 22);
        _saveButton.Text = StudioKitLocalizationDictionary.СохранитьКак___.GetLocalizedString();
        _saveButton.Click += SaveButton_Click;
        // 
        // _checkButton
        // 
        _checkButton.Image = Properties.Resources.Update;
        _checkButton.Name = "_checkButton";
        _checkButton.Size = new System.Drawing.Size(134, 22);
        _checkButton.Text = StudioKitLocalizationDictionary.ВыполнитьПроверку.GetLocalizedString();
        _checkButton.Click += CheckButton_Click;
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(_closeButton, 0, 1);
        tableLayoutPanel1.Controls.Add(splitContainer1, 0, 0);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new System.Drawing.Point(0, 25);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 2;
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tableLayoutPanel1.Size = new System.Drawing.Size(669, 403);
        tableLayoutPanel1.TabIndex = 1;
        // 
        // _closeButton
        // 
        _closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _closeButton.Location = new System.Drawing.Point(591, 376);
        _closeButton.Name = "_closeButton";
        _closeButton.Size = new System.Drawing.Size(75, 24);
        _closeButton.TabIndex = 0;
        _closeButton.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.ВыйтиИзПрограммы);
        _closeButton.UseVisualStyleBackColor = true;
        _closeButton.Click += CloseButton_Click;
        // 
        // splitContainer1
        // 
        splitContainer1.Dock = DockStyle.Fill;
        splitContainer1.Location = new System.Drawing.Point(3, 3);
        splitContainer1.Name = "splitContainer1";
        // 
        // splitContainer1.Panel1
        // 
        splitContainer1.Panel1.Controls.Add(_treeControl);
        splitContainer1.Panel1.Controls.Add(_toolStrip);
        // 
        // splitContainer1.Panel2
        // 
        splitContainer1.Panel2.Controls.Add(_propertyGridControl);
        splitContainer1.Size = new System.Drawing.Size(663, 367);
        splitContainer1.SplitterDistance = 295;
        splitContainer1.TabIndex = 1;
        // 
        // _treeControl
        // 
        _treeControl.Dock = DockStyle.Fill;
        _treeControl.EditTextOnF2 = false;
        _treeControl.ExpandFilter = null;
        _treeControl.PropertyGrid = _propertyGridControl;
        _treeControl.ItemSorter = null;
        _treeControl.Location = new System.Drawing.Point(0, 25);
        _treeControl.Name = "_treeControl";
        _treeControl.SelectedItem = null;
        _treeControl.SelectionMode = SelectionModeEnum.One;
        _treeControl.ShowColapseChildrenButton = true;
        _treeControl.ShowImages = true;
        _treeControl.ShowNodeToolTips = true;
        _treeControl.Size = new System.Drawing.Size(295, 342);
        _treeControl.Sorting = WPF.TreeControl.SortOrder.None;
        _treeControl.TabIndex = 0;
        _treeControl.VisibilityFilter = null;
        _treeControl.SelectedItemChanged += TreeControl_SelectedItemChanged;
        // 
        // _propertyGridControl
        // 
        _propertyGridControl.Dock = DockStyle.Fill;
        _propertyGridControl.HelpVisible = true;
        _propertyGridControl.IsReadOnly = false;
        _propertyGridControl.Location = new System.Drawing.Point(0, 0);
        _propertyGridControl.Name = "_propertyGridControl";
        _propertyGridControl.SelectedObject = null;
        _propertyGridControl.SelectedObjects = [];
        _propertyGridControl.ShowToolStrip = true;
        _propertyGridControl.Size = new System.Drawing.Size(364, 367);
        _propertyGridControl.TabIndex = 0;
        // 
        // _toolStrip
        // 
        _toolStrip.Location = new System.Drawing.Point(0, 0);
        _toolStrip.Name = "_toolStrip";
        _toolStrip.Size = new System.Drawing.Size(295, 25);
        _toolStrip.TabIndex = 1;
        _toolStrip.Text = "toolStrip1";
        // 
        // PatternEditorForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(669, 428);
        Controls.Add(tableLayoutPanel1);
        Controls.Add(_mainToolStrip);
        Name = "PatternEditorForm";
        Text = StudioKitLocalizationDictionary.НастройкаШаблоновДляДокументов.GetLocalizedString();
        _mainToolStrip.ResumeLayout(false);
        _mainToolStrip.PerformLayout();
        tableLayoutPanel1.ResumeLayout(false);
        splitContainer1.Panel1.ResumeLayout(false);
        splitContainer1.Panel1.PerformLayout();
        splitContainer1.Panel2.ResumeLayout(false);
        splitContainer1.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
