/*
 * Dialog for the cable-trace builder. Each action button stores a Results value in DlgResult and
 * closes the form, so the caller reads DlgResult, and then SelectedTreeObj, GetSelectedItem,
 * SelectedShellId or DeleteGroupBeforeBuild, to decide what to do. SetData fills the device combo
 * with a sorted device list headed by an aggregate "all devices" entry. Picking a combo entry
 * rebuilds the tree around one root. Tree selection changes run RefreshButtonState, which enables
 * the per-trace buttons only when a CaeFider is selected.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.CAE;

namespace Prisarix.Electrica.GUI
{
  internal sealed partial class GroupBuildForm : Form, IGroupBuildUpdateForm
  {
    /// <summary>
    /// Holds the last list given to SetCollapsedItems; it stays empty until that method is called.
    /// </summary>
    private IReadOnlyList<string> _collapsedItems = new List<string>();

    public enum Results
    {
      NONE,
      SELECT_DEVICE,
      BUILD_TRACE,
      BAN_TRACE,
      REMOVE_TRACE,
      REMOVE_ALL,
      AUTO_BUILD_TRACE,
      AUTO_BUILD_BOARD,

      // The close button leaves NONE, and that is what ends the builder's loop.
      BREAK = NONE
    }

    public GroupBuildForm()
    {
      InitializeComponent();

      _buildTrace.Text = WireCommonLocalizationDictionary.Text_BeginAutoBuild.GetLocalizedString();
      _deleteGroupCB.Text = WireCommonLocalizationDictionary.Text_CleanIntroducer.GetLocalizedString();
      _deleteAll.Text = WireCommonLocalizationDictionary.BUT_Remove_all.GetLocalizedString();
      _autoBuildBtn.Text = WireCommonLocalizationDictionary.Text_AutoBuildCables.GetLocalizedString();
      _deleteTrace.Text = WireCommonLocalizationDictionary.BUT_Remove.GetLocalizedString();
      _banTrace.Text = WireCommonLocalizationDictionary.BUT_Trace_ban.GetLocalizedString();
      Text = WireCommonLocalizationDictionary.Text_CableBuilder.GetLocalizedString();

      // Escape clicks the close button, which sets DlgResult to NONE; ShowInTaskbar overrides the
      // false value set in the designer.
      CancelButton = _closeBtn;
      ShowInTaskbar = true;
    }

    internal void SelectDevice(IAcadObject obj)
    {
      _deviceList.SelectedItem = obj;
    }

    /// <summary>
    /// No handler sets this when the window is closed by its title bar, so it keeps its previous
    /// value, which is NONE on a new instance.
    /// </summary>
    public Results DlgResult { get; set; }

    private void selectDev_Click(object sender, EventArgs e)
    {
      DlgResult = Results.SELECT_DEVICE;
      Close();
    }

    internal void SetData(List<IAcadObject> deviceList, GlobalId selectedDevice, IAcadObject selectedItemId)
    {
      // With no devices, every action button, the device picker button and the checkbox are
      // disabled, and the combo and tree are left untouched; only Close remains usable.
      if (deviceList.Count == 0)
      {
        _buildTrace.Enabled = false;
        _autoBuildBtn.Enabled = false;
        _deleteAll.Enabled = false;
        _deleteTrace.Enabled = false;
        _banTrace.Enabled = false;
        _selectDev.Enabled = false;
        _deleteGroupCB.Enabled = false;
        return;
      }

      deviceList.InsertionSort();

      var arr = new List<object>();
      // The aggregate entry sits at index 0, ahead of the sorted devices.
      arr.Add(new AllDevices(deviceList));
      arr.AddRange(deviceList.ToArray());

      _deviceList.Items.Clear();
      _deviceList.Items.AddRange(arr.ToArray());

      bool hasSelected = false;
      foreach (var ao in deviceList)
      {
        if (ao.AcId == selectedDevice)
        {
          hasSelected = true;
          _deviceList.SelectedItem = ao;
          break;
        }
      }

      // If selectedDevice matches no device's AcId, the selection falls back to index 0, the
      // all-devices entry.
      if (!hasSelected && _deviceList.Items.Count != 0)
      {
        _deviceList.SelectedItem = _deviceList.Items[0];
      }

      // This must run after the combo selection, because changing the selection raises
      // SelectedIndexChanged, which rebuilds the tree that this call then searches.
      SetSelectedTreeItem(selectedItemId); // this will result in enabling/disabling buttons
    }


    private void SetSelectedTreeItem(IAcadObject acadObject)
    {
      // Only the first root is searched; a null RootList, a root of another type or a null object
      // leaves the tree selection unchanged.
      var treeRoot = _treeControl.RootList?[0] as ItemCompositeSingleImage;

      if (treeRoot is not null && acadObject is not null)
      {
        var item = GetTreeObject(treeRoot, acadObject);
        if (item is not null)
        {
          _treeControl.SelectedItem = item;
        }
      }
    }

    /// <summary>
    /// Depth-first search that compares AcId and returns the first match in pre-order. Only
    /// children that are IItemComposite are visited, so plain leaf items are never matched.
    /// </summary>
    private IItem GetTreeObject(IItemComposite root, IAcadObject acadObject)
    {
      if (root is WireTraceTreeObjWrp caseTreeObject && caseTreeObject.RealObject.AcId == acadObject.AcId)
      {
        return root;
      }

      foreach (var child in root.Children)
      {
        if (child is IItemComposite branch)
        {
          var item = GetTreeObject(branch, acadObject);
          if (item is not null)
          {
            return item;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// An empty GlobalId means the selection is not a single trace wrapper, for example when the
    /// all-devices root or nothing is selected.
    /// </summary>
    public GlobalId GetSelectedItem()
    {
      var selectedItem = _treeControl.SelectedItem;
      if (selectedItem is WireTraceTreeObjWrp wire)
      {
        return wire.RealObject.AcId;
      }
      else
      {
        return new GlobalId();
      }
    }

    private void _closeBtn_Click(object sender, EventArgs e)
    {
      DlgResult = Results.NONE;
      Close();
    }

    private void _buildTrace_Click(object sender, EventArgs e)
    {
      DlgResult = Results.BUILD_TRACE;
      Close();
    }

    /// <summary>
    /// Combo entry for the whole device set; its ToString supplies the localized label that the
    /// combo displays.
    /// </summary>
    private sealed class AllDevices
    {
      public IReadOnlyList<IAcadObject> DeviceList { get; }

      public AllDevices(IReadOnlyList<IAcadObject> deviceList)
      {
        DeviceList = deviceList;
      }

      public override string ToString()
      {
        return WireCommonLocalizationDictionary.CableTraceBuilder_AllDevices.GetLocalizedString();
      }
    }

    /// <summary>
    /// Each branch clears the tree, adds one expanded and selected root, and sets SelectedShellId:
    /// empty for the aggregate entry, the device's AcId for a single device.
    /// </summary>
    private void _deviceList_SelectedIndexChanged(object sender, EventArgs e)
    {
      var combo = sender as ComboBox;
      var allDevices = sender is ComboBox comboBox ? comboBox.SelectedItem as AllDevices : null;
      if (allDevices is not null)
      {
        // все оборудование
        _treeControl.ClearTree();
        var root = new WireTraceTreeAllObjectsWrapper(allDevices.DeviceList, this);
        _treeControl.AddRoot(root);
        _treeControl.ExpandAll();
        _treeControl.SelectedItem = root;
        SelectedShellId = new GlobalId();
      }

      var device = combo?.SelectedItem as IAcadObject;
      if (device is not null)
      {
        // конкретное оборудование
        _treeControl.ClearTree();
        var root = new WireTraceTreeObjWrp(device, this);
        _treeControl.AddRoot(root);
        _treeControl.ExpandAll();
        _treeControl.SelectedItem = root;
        SelectedShellId = device.AcId;
      }
    }

    public IReadOnlyList<string> GetCollapsedItems()
    {
      return _treeControl.GetCollapsedItems();
    }

    public void SetCollapsedItems(IReadOnlyList<string> collapsedItems)
    {
      _collapsedItems = collapsedItems;
      _treeControl.SetCollapsedItems(_collapsedItems);
    }

    private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
    {
      RefreshButtonState();
    }

    /// <summary>
    /// Resets to a baseline first, with trace buttons off and auto-build and delete-all on. A
    /// selected CaeFider then enables build, remove and ban, and its manual trace mode turns
    /// auto-build off.
    /// </summary>
    public void RefreshButtonState()
    {
      _buildTrace.Enabled = false;
      _deleteTrace.Enabled = false;
      _banTrace.Enabled = false;
      _autoBuildBtn.Enabled = true;
      _deleteAll.Enabled = true;
      var obj = _treeControl.SelectedItem as WireTraceTreeObjWrp;
      var fider = obj?.RealObject as CaeFider;
      if (fider is not null)
      {
        _buildTrace.Enabled = true;
        _deleteTrace.Enabled = true;
        _banTrace.Enabled = true;
        if (fider.IsManualWireTraceMode)
        {
          _autoBuildBtn.Enabled = false;
        }
        else
        {
          _autoBuildBtn.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Returns the wrapped object for a single trace, the Devices of the aggregate root when that
    /// root is selected, and null otherwise, so callers must check the type.
    /// </summary>
    public object SelectedTreeObj
    {
      get
      {
        var selectedItem = _treeControl.SelectedItem as WireTraceTreeObjWrp;
        object res = selectedItem?.RealObject;
        if (res is null)
        {
          var allObjs = _treeControl.SelectedItem as WireTraceTreeAllObjectsWrapper;
          if (allObjs is null)
          {
            return null;
          }

          res = allObjs.Devices;
        }

        return res;
      }
    }

    internal GlobalId SelectedShellId { get; private set; }

    private void _deleteTrace_Click(object sender, EventArgs e)
    {
      DlgResult = Results.REMOVE_TRACE;
      Close();
    }

    private void _autoBuildBtn_Click(object sender, EventArgs e)
    {
      DlgResult = Results.AUTO_BUILD_TRACE;
      Close();
    }

    private void _deleteAll_Click(object sender, EventArgs e)
    {
      DlgResult = Results.REMOVE_ALL;
      Close();
    }

    private void _banTrace_Click(object sender, EventArgs e)
    {
      DlgResult = Results.BAN_TRACE;
      Close();
    }

    /// <summary>
    /// The designer sets the checkbox to checked, so this is true unless the user clears it.
    /// </summary>
    public bool DeleteGroupBeforeBuild => _deleteGroupCB.Checked;
  }
}
