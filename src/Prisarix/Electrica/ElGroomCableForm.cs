/*
 * Lets the user lay the cables of the current trace segment into the canal volumes of that
 * segment, and shows whether every cable has been placed. SetData loads a segment in a fixed
 * order. It builds the structure tree (StructItem), then the cable tree with one item per cable
 * instance, then the picture, and then grooms. Each edit writes the structure back to the trace
 * through SaveVolumes, which regrooms and recolours the cable root. These edits are property grid
 * changes, adding or deleting a volume, a reset and moving cables. The toolbar buttons only close
 * the form and leave the chosen action in FormResult for the caller to carry out.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.Module.Grooming1;
using Prisarix.Electrica.Properties;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.Utils;
using ItemCompositeSingleImage = Prisarix.Studio.Tree.ItemCompositeSingleImage;
using ToolStripItemDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle;
using SortOrder = Prisarix.Studio.WPF.TreeControl.SortOrder;
using TreeControl = Prisarix.Studio.Forms.TreeControl;

namespace Prisarix.Electrica;

/// <summary>
///     Диалог раскладки кабелей в трассе.
/// </summary>
internal sealed class ElGroomCableForm : Form
{
    /// <summary>
    /// Flat list of every cable item in the cable tree, filled only by UpdateCableTree. DoGrooming
    /// reads it to decide the root's colour and to refresh each item.
    /// </summary>
    private readonly List<CbTreeCableItem> _cbTreeCableItems = new();
    private readonly IMessageBox _messageBox;
    private readonly IWireTraceVolumesService _wireTraceVolumesService;
    private readonly IAcadNet _net;
    /// <summary>
    /// Set by SetData, not by the constructor, so every method that reads the current trace needs
    /// SetData to have run first.
    /// </summary>
    private IWireTraceSegmentUtils _wireTraceSegmentUtils;
    /// <summary>
    /// Category node that holds all cable items, rebuilt on each load and left null when there is
    /// no current trace.
    /// </summary>
    private ItemCompositeSingleImage _root;

    /// <summary>
    ///     Только для AutoTestWindowHasMinSize
    /// </summary>
    [Obsolete("Только для AutoTestWindowHasMinSize", true)]
    public ElGroomCableForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// All three services are required and a null one throws. The constructor loads no data;
    /// SetData does that.
    /// </summary>
    public ElGroomCableForm(IMessageBox messageBox, IWireTraceVolumesService wireTraceVolumesService, IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(wireTraceVolumesService);
        Guard.ThrowIf.Argument.IsNull(messageBox);

        InitializeComponent();
        _messageBox = messageBox;
        _wireTraceVolumesService = wireTraceVolumesService;
        _net = net;
        // Set after InitializeComponent, which sets Single. This lets several cables be moved into
        // a volume at once.
        _cableTree.SelectionMode = SelectionModeEnum.Multiple;
        // Every value edited in the grid goes through the save and regroom path below.
        _propertyGridControl.PropertyGrid.PropertyValueChanged += OnPropertyGridPropertyValueChanged;
        // Esc goes through the close handler, which also sets FormResult to EXIT.
        CancelButton = _closeBtn;
    }

    /// <summary>
    /// Keeps only cable items from the selection, including those under a selected category.
    /// </summary>
    private IEnumerable<CbTreeCableItem> SelectedCableItems => _cableTree.SelectedItemsThroughCategories.OfType<CbTreeCableItem>();

    private void _cableTree_SelectedItemChanged(object sender, EventArgs e)
    {
        var items = _cableTree.SelectedItemsThroughCategories;
        EnableCableAttachment(items, _structTree.SelectedItem as GroomingVolumeItem);
        // The grid shows every selected item, categories included, not only the cable items.
        _propertyGridControl.SelectObjects(items.ToArray());
    }

    private void EnableCableAttachment(IEnumerable<IItem> cables, IItem volumeItem)
    {
        // All is also true for an empty selection. With a volume selected and no cables selected,
        // the button stays enabled and the click moves nothing. Any selected non-cable item, such
        // as a category, disables it.
        _addFromGroupBtn.Enabled = cables.All(c => c is CbTreeCableItem) && volumeItem != null;
    }

    internal void SetData(IWireTraceSegmentUtils wireTraceSegmentUtils)
    {
        // Throws when null, so the form never holds an empty segment helper.
        Guard.ThrowIf.Argument.IsNull(wireTraceSegmentUtils);
        _wireTraceSegmentUtils = wireTraceSegmentUtils;
        // EXIT is the default, so closing the form any other way reports a plain exit to the
        // caller.
        FormResult = FormResultEnum.EXIT;
        // The buttons that copy the layout to or from neighbouring segments work only when there
        // is a current trace.
        if (!_wireTraceSegmentUtils.IsCurrentTrace)
        {
            _setPropertiesOutsideBtn.Enabled = false;
            _setPropertiesInsideBtn.Enabled = false;
        }
        else
        {
            _setPropertiesOutsideBtn.Enabled = true;
            _setPropertiesInsideBtn.Enabled = true;
        }

        // State from an earlier segment is dropped first. If there is no current trace, these stay
        // null and DoGrooming then returns early.
        _root = null;
        GroomingCableGroups = null;
        StructItem = null;
        // UpdateCableTree only appends to this list, so it is cleared here. Otherwise items from
        // an earlier segment would stay and count in the attached check in DoGrooming.
        _cbTreeCableItems.Clear();
        UpdateStructTree();
        UpdateCableTree();
        UpdatePicture();
        // The order matters. The structure tree is built first because each cable item is given
        // StructItem. DoGrooming runs last, once both trees and the cable item list exist.
        DoGrooming();
    }

    #region Структура трассы

    private void UpdateStructTree()
    {
        _structTree.BeginUpdate();
        try
        {
            StructItem = null;
            _structTree.ClearTree();
            _propertyGridControl.SelectObject(null);
            // Without a current trace the tree stays empty and StructItem stays null.
            if (!_wireTraceSegmentUtils.IsCurrentTrace)
                return;
            // The grooming state is reset before the trace is groomed again, so the new StructItem
            // is not built on the previous result.
            WireGroomer.ResetGrooming();
            StructItem = _wireTraceSegmentUtils.GetCurrentTrace(_net).DoGrooming();
            _structTree.AddRoot(StructItem);
            _structTree.ExpandAll();
            // The root starts selected, so the structure view opens on the whole trace.
            _structTree.SelectedItem = StructItem;
        }
        finally
        {
            _structTree.EndUpdate();
        }
    }

    #endregion

    #region Кабели в трассе

    private List<GroomingCableGroup> GroomingCableGroups { get; set; }

    private void UpdateCableTree()
    {
        _cableTree.BeginUpdate();
        try
        {
            _cableTree.ClearTree();
            if (!_wireTraceSegmentUtils.IsCurrentTrace)
                return;
            // IsCategorized marks this node as a category. Selecting it selects its cables through
            // SelectedItemsThroughCategories.
            _root = new ItemCompositeSingleImage { Text = ElectricaCoreLocalizationDictionary.КабелиТрассы.GetLocalizedString(), IsCategorized = true };

            // The groups are kept so DoGrooming can place the same cables again after each change.
            GroomingCableGroups = _wireTraceSegmentUtils.GetCurrentTrace(_net).GetGroomingCableGroups();
            foreach (var groomingCableGroup in GroomingCableGroups)
            {
                // Looked up once per group by name and given to every cable item of that group.
                var pueGroup = GroomingGroups.GetPueCableGroup(groomingCableGroup.GroupName);
                foreach (var scsSegmentCable in groomingCableGroup.Cables)
                    for (var i = 0; i < scsSegmentCable.CableCount; i++)
                    {
                        // Each unit of CableCount gets its own item with its index. For example, a
                        // cable with CableCount 3 yields items 0, 1 and 2. Every item gets
                        // StructItem and the trace's attachment table, so the structure tree must
                        // already be built.
                        var cablesTreeItem = new CbTreeCableItem(scsSegmentCable, i, StructItem, _wireTraceSegmentUtils.GetCurrentTrace(_net).CableVolumeAttachment)
                                                 { PueGroup = pueGroup };
                        _cbTreeCableItems.Add(cablesTreeItem);
                        // Each item goes both into the tree and into the flat list used by
                        // DoGrooming.
                        _root.Children.Add(cablesTreeItem);
                    }
            }

            _cableTree.AddRoot(_root);
            _cableTree.ExpandAll();
        }
        finally
        {
            _cableTree.EndUpdate();
        }
    }

    #endregion

    private void UpdatePicture()
    {
        // No current trace clears the picture instead of keeping the previous segment's image.
        if (!_wireTraceSegmentUtils.IsCurrentTrace)
        {
            _pictureSplitContainer.SetImage(null);
            return;
        }

        var trace = _wireTraceSegmentUtils.GetCurrentTrace(_net);

        // Vertical structure segments show their canal's level bitmap. Other traces show their
        // property grid image if they provide one, or no image.
        IImageSource img;
        if (trace is ScsVerticalStructSegment structSegment)
            img = structSegment.SelfOrParentCanal?.Db?.GetBitmapOnLevel();
        else
            img = (trace as IPropertyGridImageProvider)?.PropertyGridImage;
        // A null image source clears the picture.
        _pictureSplitContainer.SetImage(img?.ToImageSource());
    }

    private void _closeBtn_Click(object sender, EventArgs e)
    {
        // Set again here even though SetData already set EXIT, so the close button always reports
        // EXIT.
        FormResult = FormResultEnum.EXIT;
        Close();
    }

    #region Конструкция трассы

    private void _structTree_SelectedItemChanged(object sender, EventArgs e)
    {
        // Both buttons are turned off first and turned on again only by the new item's type, so no
        // state carries over from the previous selection.
        _addVolumeBtn.Enabled = false;
        _deleteVolumeBtn.Enabled = false;
        var item = _structTree.SelectedItem;
        _propertyGridControl.SelectObject(item);
        if (item == null)
            return;
        // Multivolume canal spaces never get the add button. Volumes can be added only to other
        // space types.
        if (item is GroomingSpaceItem space && space.SpaceType != GroomingSpaceTypeEnum.CANAL_MULTIVOLUME)
            _addVolumeBtn.Enabled = true;
        if (item is GroomingVolumeItem)
            _deleteVolumeBtn.Enabled = true;
        // A volume may have been selected or unselected, so the move button is checked again
        // against the current cable selection.
        EnableCableAttachment(_cableTree.SelectedItemsThroughCategories, _structTree.SelectedItem as GroomingVolumeItem);
    }

    private void OnPropertyGridPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
    {
        // With no current trace there is no structure to save, so grid edits are ignored.
        if (StructItem == null)
            return;
        // A structural change needs the tree rebuilt from the trace. SaveVolumes already calls
        // DoGrooming, so the return skips a second grooming.
        if (StructItem.IsStructChanged)
        {
            UpdateStructTree();
            UpdatePicture();
            SaveVolumes();
            return;
        }

        // A volume edit is written back to the trace through the volume service.
        if (_propertyGridControl.Selection is GroomingVolumeItem)
            SaveVolumes();
        // Space properties are saved by StructItem itself, not through the volume service.
        if (_propertyGridControl.Selection is GroomingSpaceItem)
            StructItem.SaveSpacesProperties();
        DoGrooming();
    }

    /// <summary>
    ///     Конструктивное обеспечение трассы
    /// </summary>
    private GroomingItem StructItem { get; set; }

    private void _addVolumeBtn_Click(object sender, EventArgs e)
    {
        var item = _structTree.SelectedItem;
        if (item is GroomingSpaceItem space)
        {
            // The new volume exists only in StructItem until SaveVolumes writes it to the trace
            // and regrooms.
            space.AddNewVolume();
            SaveVolumes();
        }
    }

    private void _deleteVolumeBtn_Click(object sender, EventArgs e)
    {
        // A volume with no parent is left alone, because there is no collection to remove it from.
        if (_structTree.SelectedItem is not GroomingVolumeItem volume || volume.Parent == null)
            return;
        // Removing the volume from its parent's children is enough. SaveVolumes rebuilds the
        // trace's volumes from StructItem, so the volume drops out of the trace too.
        volume.Parent.Children.Remove(volume);
        SaveVolumes();
    }

    private void _resetBtn_Click(object sender, EventArgs e)
    {
        // Asks first. Any answer but Yes leaves the layout unchanged.
        var message = ElectricaCoreLocalizationDictionary.ВсяИнформацияПоРаскладкеКабелейБудетСброшена_ПродолжитьОперацию_.GetLocalizedString();
        if (_messageBox.Show(message, ElectricaCoreLocalizationDictionary.СбросРаскладки.GetLocalizedString(), MessageBoxButton.YesNo, MessageBoxImage.Question) !=
            Prisarix.Platform.PlatformIfaces.DialogResult.Yes)
            return;
        var segment = _wireTraceSegmentUtils.GetCurrentTrace(_net);
        // Both the volumes and the cable attachments are cleared, so after regrooming every cable
        // shows as unattached.
        segment?.CanalVolumes.Clear();
        segment?.CableVolumeAttachment.Clear();
        // The tree is rebuilt from the cleared trace before saving, so SaveVolumes writes the
        // empty structure back.
        UpdateStructTree();
        SaveVolumes();
        // The reset rebuilds the structure tree and changes its selection, so the move button's
        // state is worked out again.
        EnableCableAttachment(_cableTree.SelectedItemsThroughCategories, _structTree.SelectedItem as GroomingVolumeItem);
    }

    #endregion

    #region Раскладка и привязка кабелей в конструкцию

    private void _addFromGroupBtn_Click(object sender, EventArgs e)
    {
        var item = _structTree.SelectedItem;
        if (item is GroomingVolumeItem volumeItem)
        {
            // Only cable items are taken from the selection, including those reached through
            // categories. They are all added to the one selected volume before a single save.
            SelectedCableItems.ForEach(gr => AddCable(volumeItem, gr));
            SaveVolumes();
        }
    }

    /// <summary>
    /// A cable tree item can be passed here because it is a grooming cable item. The volume takes
    /// it directly.
    /// </summary>
    private void AddCable(GroomingVolumeItem volumeItem, GroomingCableItem cableItem)
    {
        volumeItem.AddCableItem(cableItem);
    }

    #endregion

    #region Работа с данными

    /// <summary>
    ///     Переформируем конструкцию трассы по участкам и сохраняем в трассу
    /// </summary>
    private void SaveVolumes()
    {
        var scsWireTraceSegment = _wireTraceSegmentUtils.GetCurrentTrace(_net);
        // Throws when there is no current trace.
        Guard.ThrowIf.Argument.IsNull(scsWireTraceSegment);
        // The trace's volumes are cleared before the service adds them again from StructItem.
        // Without this, every save would duplicate the volumes.
        scsWireTraceSegment.CanalVolumes.Clear();
        // The service adds the volumes again from the current StructItem, so StructItem is the
        // source of truth for the trace's volumes.
        _wireTraceVolumesService.AddCanalVolumesTraceSegment(StructItem, scsWireTraceSegment);
        DoGrooming();
    }

    #endregion

    private void DoGrooming()
    {
        // The expand state is saved before the rebuild and restored after EndUpdate. This way the
        // user's expanded nodes survive each regrooming.
        _structTree.SaveCurrentExpandState();
        _structTree.BeginUpdate();
        try
        {
            // Returns before touching _root. The finally block still ends the update and restores
            // the expand state.
            if (StructItem == null)
                return;
            var currentTrace = _wireTraceSegmentUtils.GetCurrentTrace(_net);
            // Cables are placed into StructItem using the trace's current cable-to-volume
            // attachments. After this, each cable item can report whether it is attached.
            StructItem.AddCablesAndFinalize(GroomingCableGroups, currentTrace.CableVolumeAttachment, currentTrace);
            // All is true on an empty list, so a segment with no cables shows the root as green
            // with the open image. _root is only touched after the StructItem null check.
            // UpdateStructTree leaves StructItem null exactly when there is no current trace,
            // which is also when _root is never built.
            var cablesIsAttached = _cbTreeCableItems.All(g => g.IsAttached);
            // Green means every cable item is attached and dark red means at least one is not.
            _root.TextColor = cablesIsAttached ? CwColors.Green : CwColors.DarkRed;
            _root.Image = cablesIsAttached ? Images.Открыто : Images.Закрыто;
            // Each item redraws its own state once the new attachments are known.
            _cbTreeCableItems.ForEach(g => g.RefreshItemState());
        }
        finally
        {
            _structTree.EndUpdate();
            _structTree.LoadLastExpandState();
        }
    }

    private void _nextSegmentBtn_Click(object sender, EventArgs e)
    {
        // Closes with NEXT. What follows is left to the code that reads FormResult.
        FormResult = FormResultEnum.NEXT;
        Close();
    }

    #region Установка свойств в соседних сегментах

    private void _setPropertiesInsideBtn_Click(object sender, EventArgs e)
    {
        // The inside button reports SET_PROPERTIES_FROM and the outside button reports
        // SET_PROPERTIES_TO. The copying itself is left to the caller.
        FormResult = FormResultEnum.SET_PROPERTIES_FROM;
        Close();
    }

    private void _setPropertiesOutsideBtn_Click(object sender, EventArgs e)
    {
        FormResult = FormResultEnum.SET_PROPERTIES_TO;
        Close();
    }

    #endregion

    /// <summary>
    /// Results this form reports to its caller. The form itself never sets DIALOG_RESULT_CANCEL.
    /// </summary>
    internal enum FormResultEnum
    {
        EXIT,
        NEXT,
        SET_PROPERTIES_FROM,

        SET_PROPERTIES_TO,

        // Members the callers name beyond the ones above.
        DIALOG_RESULT_CANCEL
    }

    /// <summary>
    /// Read by the caller after the form closes. SetData sets it to EXIT before anything else can
    /// change it.
    /// </summary>
    internal FormResultEnum FormResult { get; private set; }

    #region Windows Form Designer generated code

    /// <summary>
    /// Owns the components created with it, such as saveFormPosition, and is disposed with the
    /// form.
    /// </summary>
    private IContainer components;
    private SplitContainer splitContainer1;
    private SplitContainer splitContainer2;
    private GroupBox _groupBox1;
    private GroupBox groupBox1;
    private GroupBox groupBox2;
    private Button _closeBtn;
    private TreeControl _cableTree;
    private TreeControl _structTree;
    private PropertyGridControl _propertyGridControl;
    private PictureSplitContainer _pictureSplitContainer;
    private ToolStrip _structToolStrip;
    private ToolStripButton _addVolumeBtn;
    private ToolStripButton _deleteVolumeBtn;
    private ToolStripButton _resetBtn;
    private ToolStripButton _addFromGroupBtn;
    private ToolStrip _cableTolStrip;
    private ToolStripButton _nextSegmentBtn;
    private ToolStripButton _setPropertiesOutsideBtn;
    private ToolStripButton _setPropertiesInsideBtn;
    /// <summary>
    /// Created with components and given this form as OwnerForm.
    /// </summary>
    private SaveFormPosition saveFormPosition;

    /// <summary>
    /// Disposes the owned components only on an explicit dispose, then lets the base form dispose
    /// its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. The cable tree and the structure tree sit side by side on the left, and
    /// the property grid with its picture panel is on the right. It also attaches every event
    /// handler used above. Visible texts come from the localization dictionaries.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(ElGroomCableForm));
        splitContainer1 = new System.Windows.Forms.SplitContainer();
        splitContainer2 = new System.Windows.Forms.SplitContainer();
        _groupBox1 = new System.Windows.Forms.GroupBox();
        _cableTree = new Prisarix.Studio.Forms.TreeControl();
        _cableTolStrip = new System.Windows.Forms.ToolStrip();
        _nextSegmentBtn = new System.Windows.Forms.ToolStripButton();
        _setPropertiesInsideBtn = new System.Windows.Forms.ToolStripButton();
        _setPropertiesOutsideBtn = new System.Windows.Forms.ToolStripButton();
        groupBox1 = new System.Windows.Forms.GroupBox();
        _structTree = new Prisarix.Studio.Forms.TreeControl();
        _structToolStrip = new System.Windows.Forms.ToolStrip();
        _addFromGroupBtn = new System.Windows.Forms.ToolStripButton();
        _addVolumeBtn = new System.Windows.Forms.ToolStripButton();
        _deleteVolumeBtn = new System.Windows.Forms.ToolStripButton();
        _resetBtn = new System.Windows.Forms.ToolStripButton();
        groupBox2 = new System.Windows.Forms.GroupBox();
        _pictureSplitContainer = new Prisarix.Studio.Forms.PictureSplitContainer();
        _propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
        _closeBtn = new System.Windows.Forms.Button();
        saveFormPosition = new Prisarix.Studio.Forms.SaveFormPosition(components);
        ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
        splitContainer1.Panel1.SuspendLayout();
        splitContainer1.Panel2.SuspendLayout();
        splitContainer1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)splitContainer2).BeginInit();
        splitContainer2.Panel1.SuspendLayout();
        splitContainer2.Panel2.SuspendLayout();
        splitContainer2.SuspendLayout();
        _groupBox1.SuspendLayout();
        _cableTolStrip.SuspendLayout();
        groupBox1.SuspendLayout();
        _structToolStrip.SuspendLayout();
        groupBox2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)_pictureSplitContainer).BeginInit();
        _pictureSplitContainer.Panel1.SuspendLayout();
        _pictureSplitContainer.SuspendLayout();
        SuspendLayout();
        // 
        // splitContainer1
        // 
        splitContainer1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                                 | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        splitContainer1.Location = new System.Drawing.Point(3, 3);
        splitContainer1.Name = "splitContainer1";
        splitContainer1.Panel1.Controls.Add(splitContainer2);
        splitContainer1.Panel2.Controls.Add(groupBox2);
        splitContainer1.Size = new System.Drawing.Size(835, 497);
        splitContainer1.SplitterDistance = 499;
        splitContainer1.TabIndex = 0;
        // 
        // splitContainer2
        // 
        splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
        splitContainer2.Location = new System.Drawing.Point(0, 0);
        splitContainer2.Name = "splitContainer2";
        splitContainer2.Panel1.Controls.Add(_groupBox1);
        splitContainer2.Panel2.Controls.Add(groupBox1);
        splitContainer2.Size = new System.Drawing.Size(499, 497);
        splitContainer2.SplitterDistance = 249;
        splitContainer2.TabIndex = 0;
        // 
        // saveFormPosition
        // 
        saveFormPosition.OwnerForm = this;
        // 
        // _groupBox1
        // 
        _groupBox1.Controls.Add(_cableTree);
        _groupBox1.Controls.Add(_cableTolStrip);
        _groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        _groupBox1.Location = new System.Drawing.Point(0, 0);
        _groupBox1.Name = "_groupBox1";
        _groupBox1.Size = new System.Drawing.Size(249, 497);
        _groupBox1.TabIndex = 1;
        _groupBox1.TabStop = false;
        _groupBox1.Text = ElectricaCoreLocalizationDictionary.КабелиВТрассе.GetLocalizedString();
        // 
        // _cableTree
        // 
        _cableTree.AllowDragAndDrop = false;
        _cableTree.CheckBoxes = false;
        _cableTree.Dock = System.Windows.Forms.DockStyle.Fill;
        _cableTree.EditTextOnF2 = false;
        _cableTree.ExpandFilter = null;
        _cableTree.VisibilityFilter = null;
        _cableTree.IsReadOnly = false;
        _cableTree.ItemSorter = null;
        _cableTree.Location = new System.Drawing.Point(3, 41);
        _cableTree.Name = "_cableTree";
        _cableTree.PropertyGrid = null;
        _cableTree.SelectedItem = null;
        _cableTree.SelectionMode = SelectionModeEnum.Single;
        _cableTree.ShowColapseChildrenButton = false;
        _cableTree.ShowImages = true;
        _cableTree.ShowItemImage = false;
        _cableTree.ShowNodeToolTips = true;
        _cableTree.Size = new System.Drawing.Size(243, 453);
        _cableTree.Sorting = SortOrder.None;
        _cableTree.SortTable = null;
        _cableTree.TabIndex = 0;
        _cableTree.SelectedItemChanged += _cableTree_SelectedItemChanged;
        // 
        // _cableTolStrip
        // 
        _cableTolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _nextSegmentBtn, _setPropertiesInsideBtn, _setPropertiesOutsideBtn });
        _cableTolStrip.Location = new System.Drawing.Point(3, 16);
        _cableTolStrip.Name = "_cableTolStrip";
        _cableTolStrip.Size = new System.Drawing.Size(243, 25);
        _cableTolStrip.TabIndex = 1;
        _cableTolStrip.Text = "toolStrip1";
        // 
        // _nextSegmentBtn
        // 
        _nextSegmentBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _nextSegmentBtn.Image = (System.Drawing.Image)resources.GetObject("_nextSegmentBtn.Image");
        _nextSegmentBtn.Name = "_nextSegmentBtn";
        _nextSegmentBtn.Size = new System.Drawing.Size(23, 22);
        _nextSegmentBtn.Text = ElectricaCoreLocalizationDictionary.ВыбратьСледующийУчастокТрассы.GetLocalizedString();
        _nextSegmentBtn.Click += _nextSegmentBtn_Click;
        // 
        // _setPropertiesInsideBtn
        // 
        _setPropertiesInsideBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _setPropertiesInsideBtn.Image = Resources.CopyGroomingInside;
        _setPropertiesInsideBtn.Name = "_setPropertiesInsideBtn";
        _setPropertiesInsideBtn.Size = new System.Drawing.Size(23, 22);
        _setPropertiesInsideBtn.Text = WireCommonLocalizationDictionary.СкопироватьРаскладкуИзСоседнегоУчастка.GetLocalizedString();
        _setPropertiesInsideBtn.ToolTipText = WireCommonLocalizationDictionary.СкопироватьРаскладкуИзСоседнегоУчастка.GetLocalizedString();
        _setPropertiesInsideBtn.Click += _setPropertiesInsideBtn_Click;
        // 
        // _setPropertiesOutsideBtn
        // 
        _setPropertiesOutsideBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _setPropertiesOutsideBtn.Image = Resources.CopyGroomingOuside;
        _setPropertiesOutsideBtn.Name = "_setPropertiesOutsideBtn";
        _setPropertiesOutsideBtn.Size = new System.Drawing.Size(23, 22);
        _setPropertiesOutsideBtn.Text = WireCommonLocalizationDictionary.СкопироватьРаскладкуВСоседниеУчастки.GetLocalizedString();
        _setPropertiesOutsideBtn.ToolTipText = WireCommonLocalizationDictionary.СкопироватьРаскладкуВСоседниеУчастки.GetLocalizedString();
        _setPropertiesOutsideBtn.Click += _setPropertiesOutsideBtn_Click;
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(_structTree);
        groupBox1.Controls.Add(_structToolStrip);
        groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        groupBox1.Location = new System.Drawing.Point(0, 0);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(246, 497);
        groupBox1.TabIndex = 0;
        groupBox1.TabStop = false;
        groupBox1.Text = ElectricaCoreLocalizationDictionary.КонструкцияТрассы.GetLocalizedString();
        // 
        // _structTree
        // 
        _structTree.AllowDragAndDrop = false;
        _structTree.CheckBoxes = false;
        _structTree.Dock = System.Windows.Forms.DockStyle.Fill;
        _structTree.EditTextOnF2 = false;
        _structTree.ExpandFilter = null;
        _structTree.VisibilityFilter = null;
        _structTree.IsReadOnly = false;
        _structTree.ItemSorter = null;
        _structTree.Location = new System.Drawing.Point(3, 41);
        _structTree.Name = "_structTree";
        _structTree.PropertyGrid = null;
        _structTree.SelectedItem = null;
        _structTree.SelectionMode = SelectionModeEnum.Single;
        _structTree.ShowColapseChildrenButton = false;
        _structTree.ShowImages = true;
        _structTree.ShowItemImage = false;
        _structTree.ShowNodeToolTips = true;
        _structTree.Size = new System.Drawing.Size(240, 453);
        _structTree.Sorting = SortOrder.None;
        _structTree.SortTable = null;
        _structTree.TabIndex = 0;
        _structTree.SelectedItemChanged += _structTree_SelectedItemChanged;
        // 
        // _structToolStrip
        // 
        _structToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _addFromGroupBtn, _addVolumeBtn, _deleteVolumeBtn, _resetBtn });
        _structToolStrip.Location = new System.Drawing.Point(3, 16);
        _structToolStrip.Name = "_structToolStrip";
        _structToolStrip.Size = new System.Drawing.Size(240, 25);
        _structToolStrip.TabIndex = 1;
        _structToolStrip.Text = "toolStrip1";
        // 
        // _addFromGroupBtn
        // 
        _addFromGroupBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _addFromGroupBtn.Image = Resources.Move;
        _addFromGroupBtn.Name = "_addFromGroupBtn";
        _addFromGroupBtn.Size = new System.Drawing.Size(23, 22);
        _addFromGroupBtn.Text = ElectricaCoreLocalizationDictionary.ПеренестиКабели.GetLocalizedString();
        _addFromGroupBtn.Click += _addFromGroupBtn_Click;
        // 
        // _addVolumeBtn
        // 
        _addVolumeBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _addVolumeBtn.Enabled = false;
        _addVolumeBtn.Image = Resources.Add;
        _addVolumeBtn.Name = "_addVolumeBtn";
        _addVolumeBtn.Size = new System.Drawing.Size(23, 22);
        _addVolumeBtn.Text = ElectricaCoreLocalizationDictionary.ДобавитьОбъем.GetLocalizedString();
        _addVolumeBtn.Click += _addVolumeBtn_Click;
        // 
        // _deleteVolumeBtn
        // 
        _deleteVolumeBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _deleteVolumeBtn.Enabled = false;
        _deleteVolumeBtn.Image = Resources.Delete;
        _deleteVolumeBtn.Name = "_deleteVolumeBtn";
        _deleteVolumeBtn.Size = new System.Drawing.Size(23, 22);
        _deleteVolumeBtn.Text = ElectricaCoreLocalizationDictionary.УдалитьОбъем.GetLocalizedString();
        _deleteVolumeBtn.Click += _deleteVolumeBtn_Click;
        // 
        // _resetBtn
        // 
        _resetBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
        _resetBtn.Image = (System.Drawing.Image)resources.GetObject("_resetBtn.Image");
        _resetBtn.Name = "_resetBtn";
        _resetBtn.Size = new System.Drawing.Size(23, 22);
        _resetBtn.Text = ElectricaCoreLocalizationDictionary.СброситьРаскладку.GetLocalizedString();
        _resetBtn.Click += _resetBtn_Click;
        // 
        // groupBox2
        // 
        groupBox2.Controls.Add(_pictureSplitContainer);
        groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
        groupBox2.Location = new System.Drawing.Point(0, 0);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new System.Drawing.Size(332, 497);
        groupBox2.TabIndex = 1;
        groupBox2.TabStop = false;
        groupBox2.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Свойства);
        // 
        // _pictureSplitContainer
        // 
        _pictureSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        _pictureSplitContainer.Location = new System.Drawing.Point(3, 16);
        _pictureSplitContainer.Name = "_pictureSplitContainer";
        _pictureSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
        _pictureSplitContainer.Panel1.Controls.Add(_propertyGridControl);
        _pictureSplitContainer.Panel2Collapsed = true;
        _pictureSplitContainer.Size = new System.Drawing.Size(326, 478);
        _pictureSplitContainer.TabIndex = 1;
        // 
        // _propertyGridControl
        // 
        _propertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
        _propertyGridControl.HelpVisible = true;
        _propertyGridControl.IsReadOnly = false;
        _propertyGridControl.Location = new System.Drawing.Point(0, 0);
        _propertyGridControl.Name = "_propertyGridControl";
        _propertyGridControl.SelectedObject = null;
        _propertyGridControl.SelectedObjects = new object[0];
        _propertyGridControl.ShowToolStrip = true;
        _propertyGridControl.Size = new System.Drawing.Size(326, 478);
        _propertyGridControl.TabIndex = 0;
        _propertyGridControl.PropertyGrid.ShowDescription = false;
        // 
        // _closeBtn
        // 
        _closeBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        _closeBtn.Location = new System.Drawing.Point(763, 506);
        _closeBtn.Name = "_closeBtn";
        _closeBtn.Size = new System.Drawing.Size(75, 23);
        _closeBtn.TabIndex = 1;
        _closeBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Закрыть);
        _closeBtn.UseVisualStyleBackColor = true;
        _closeBtn.Click += _closeBtn_Click;
        // 
        // ElGroomCableForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(842, 530);
        Controls.Add(_closeBtn);
        Controls.Add(splitContainer1);
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(300, 300);
        Name = "ElGroomCableForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = ElectricaCoreLocalizationDictionary.МастерРаскладкиКабеля.GetLocalizedString();
        splitContainer1.Panel1.ResumeLayout(false);
        splitContainer1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
        splitContainer1.ResumeLayout(false);
        splitContainer2.Panel1.ResumeLayout(false);
        splitContainer2.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)splitContainer2).EndInit();
        splitContainer2.ResumeLayout(false);
        _groupBox1.ResumeLayout(false);
        _groupBox1.PerformLayout();
        _cableTolStrip.ResumeLayout(false);
        _cableTolStrip.PerformLayout();
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        _structToolStrip.ResumeLayout(false);
        _structToolStrip.PerformLayout();
        groupBox2.ResumeLayout(false);
        _pictureSplitContainer.Panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)_pictureSplitContainer).EndInit();
        _pictureSplitContainer.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion
}
