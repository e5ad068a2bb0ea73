/*
 * Shows the connections of whatever object is picked in the left tree of connected objects. When
 * that object is an IConnNetObject, its net is built with BuildConnNet and shown in the right tree
 * control, either as a tree or as a flattened list, with the net's cable records in the grid below
 * and the picked item's properties in the WPF property panel. Weak event managers listen for the
 * object's RebuildConnNet and the current net's OnBuildCableTable, and ReceiveWeakEvent routes
 * both. _connNetObject, _curConnGroupNet and _connNetItem are shared state, and every change to
 * _connNetItem goes through SetConnNetItem, which rebuilds the display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Electrica;
using Prisarix.Et;
using Prisarix.Guard;
using Prisarix.Platform;
using Prisarix.Platform.IO;
using Prisarix.Platform.Localization;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Utils;
using System.Windows.Forms.Integration;
using Studio.Kit.FormsToWpf;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.EtModel;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.ViewModel;

public sealed partial class EtModelConnectionPanel : UserControl, IEtTab, ICwWeakEventListener, ISelectedBoardSettable
{
	/// <summary>
	/// Starts as Tree, which matches the designer's initially checked tree button.
	/// </summary>
	private ConnNetTreeState _connNetTreeState = ConnNetTreeState.Tree;

	[NotNull]
	public string TitleText { get; set; } = LocalizationManagerExtension.GetLocalizedString<WireCommon.Db.Localization.WireCommonLocalizationDictionary>(WireCommon.Db.Localization.WireCommonLocalizationDictionary.StrConnection);

	public bool IsVisible { get; set; } = true;


	public EtModelConnectionPanel()
	{
		// Must run first because every control field used below is created inside
		// InitializeComponent.
		InitializeComponent();
		#pragma warning disable CS0618 // Тип или член устарел
		_showAsListButton.Image = ImageCache.GetImage(WireCommon.Db.Images.OpenDocument);
		_showAsTreeButton.Image = ImageCache.GetImage(WireCommon.Db.Images.Print);
		#pragma warning restore CS0618 // Тип или член устарел

		_connNetTreeControl.ItemClick += OnConnNetTreeControlItemClick;
		_connNetTreeControl.SelectedItemChanged += OnConnNetTreeControlSelectedItemChanged;

		_connectedObjTreeControl.SelectedObjectChanged += OnConnectedObjTreeControlSelectedObjectChanged;
		// Grid property requests go through ShowProperty so that edits are stored by the current
		// group net, not on the row object alone.
		_cabelList.ShowProperty = ShowProperty;
		_cabelList.RowMenuControl = CreateRowMenuControl();
		_cabelList.CellEdited += OnCableDataEdited;
		_rectTabPropertyControl.PropertyValueChanged += OnPropertyGridPropertyValueChanged;

		// Close is raised by IEtTab.OnTabClose, and the handler empties the connection tree,
		// freeing the events of its items.
		Close += EtModelConnectionPanel_Close;
	}

	/// <summary>
	/// Used as the tree's expand filter only when IsNodesExpandFilterNeeded finds more than 1024
	/// items. Items that are not ConnNetTreeItem always expand. Items that hold any control-group
	/// cable or device stay collapsed. All other items expand only up to depth 20.
	/// </summary>
	static bool ExpandFilter(IItem item)
	{
		if (item is not ConnNetTreeItem connTree)
			return true;

		if (connTree.ConnNetItems.Any(i => i is ElGroupControlCable or ElGroupControlDevice))
			return false;


		return connTree.CalculateDepth() <= 20;
	}

	/// <summary>
	/// Builds the grid's row menu with two items, Record and Reset, which act on the selected grid
	/// rows.
	/// </summary>
	[CanBeNull]
	ContextMenuStrip CreateRowMenuControl()
	{
		var menuStrip = new ContextMenuStrip();
		menuStrip.Items.Add(LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Record), null, (_,_) =>
			{
				// Without a current net there are no records to edit, so the click does nothing.
				if (_curConnGroupNet == null)
					return;
				var data = _cabelList.GetSelectedObjects();
				// EditRecords edits all selected rows together, and a non-null result means
				// something changed that must be saved to the model.
				if (_curConnGroupNet.EditRecords(data.ToReadOnly()) != null)
					AcadNet?.ModelObjects.SaveMeModifiedObjects();
				UpdateConnectionTreeItems();
				_cabelList.UpdateRowsRepresentation(data);
			}
		);
		menuStrip.Items.Add(LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Reset), null, (sender, args) =>
			{
				// Reset works row by row, and ResetProperty saves and refreshes the tree labels
				// for each row.
				foreach (var target in _cabelList.GetSelectedObjects())
				{
					ResetProperty(target);
					_cabelList.UpdateRowRepresentation(target);
				}
			}
		);
		return menuStrip;
	}

	void EtModelConnectionPanel_Close(object sender, EventArgs e)
	{
		SetConnNetItem(null);
	}

	void OnPropertyGridPropertyValueChanged([CanBeNull] object s, EventArgs eventArgs)
	{
		// Only ObjectTypeDescriptor selections are handled. The object it wraps is saved as an
		// acad object, or, for a fider wrapper, its CaeFider is saved.
		if (_rectTabPropertyControl.SelectedObject is not ObjectTypeDescriptor selectedObject)
			return;
		(selectedObject.Object as IAcadObject)?.Save();
		(selectedObject.Object as CaeConnGroupFiderWrapper)?.CaeFider?.Save();
	}

	public ConnNetTreeState ConnectionNetTreeState
	{
		get => _connNetTreeState;
		// Setting the same state does nothing. Otherwise the button checks are updated first and
		// then the tree is rebuilt in the new form.
		set
		{
			if (value == _connNetTreeState)
				return;
			_connNetTreeState = value;
			OnSetConnNetTreeState();
			OnSetConnTreeItem();
		}
	}
	/// <summary>
	/// Has no storage of its own and reads and writes the connected object tree control's AcadNet.
	/// </summary>
	IAcadNet AcadNet
	{
		get => _connectedObjTreeControl.AcadNet;
		set => _connectedObjTreeControl.AcadNet = value;
	}

	public ShowObjectsOnPlanDelegate ShowObjectsOnPlan
	{
		get => _connectedObjTreeControl.ShowObjectsOnPlan;
		set => _connectedObjTreeControl.ShowObjectsOnPlan = value;
	}

	/// <summary>
	/// A non-null EditRecord result causes a save. Tree labels are refreshed either way, because
	/// record values appear in item texts.
	/// </summary>
	void ShowProperty(Object target)
	{
		if (_curConnGroupNet?.EditRecord(target) != null)
			AcadNet?.ModelObjects.SaveMeModifiedObjects();
		UpdateConnectionTreeItems();
	}

	void ResetProperty(Object target)
	{
		// Saves only when ResetRecord reports true. A null net gives null, which is not true, so
		// nothing is saved.
		if (_curConnGroupNet?.ResetRecord(target) == true)
			AcadNet?.ModelObjects.SaveMeModifiedObjects();
		UpdateConnectionTreeItems();
	}

	void UpdateConnectionTreeItems()
	{
		// Recomputes item texts from the root down so that the tree matches the edited cable
		// records.
		_curConnGroupNet?.RootItem?.UpdateTextRecursively();
	}

	void OnCableDataEdited(Object sender, EventArgs e)
	{
		UpdateConnectionTreeItems();
	}

	void OnConnectedObjTreeControlSelectedObjectChanged(Object sender, ConnectedObjTreeControl.SelectedObjectChangedEventArgs e)
	{
		// Runs for every selection, so a selection that is not a net object clears the connection
		// tree.
		ConnNetTreeSelectObject(e.SelectedObject);

		if (e.SelectedObject is not Prisarix.CAE.CaeFider fider)
		{
			_rectTabPropertyControl.SelectObject(e.SelectedObject);
			return;
		}

		// A fider is wrapped so that the panel edits the wrapper, and
		// OnPropertyGridPropertyValueChanged then saves the wrapper's CaeFider.
		var fiderWrapper = CaeConnGroupFiderWrapper.CreateFiderWrapper(fider);
		_rectTabPropertyControl.SelectObject(fiderWrapper);
	}

	void OnConnNetTreeControlSelectedItemChanged(Object sender, EventArgs e)
	{
		// Remembered so that OnConnNetTreeControlItemClick can tell whether a click hit the item
		// that is already selected.
		_connNetTreeSelectedItem = _connNetTreeControl.SelectedItem as ConnNetTreeItem;
		SelectConnNetTreeItem(_connNetTreeControl.SelectedItem as ConnNetTreeItem);
	}

	void OnConnNetTreeControlItemClick(Object sender, EventArgs e)
	{
		ConnNetTreeItem item = sender as ConnNetTreeItem;
		// Clicking the item that is already selected raises no selection change, so its properties
		// are pushed to the panel again here, for example after the left tree has shown another
		// object there.
		if (_connNetTreeSelectedItem == item)
			SelectConnNetTreeItem(item);
	}

	void SelectConnNetTreeItem([CanBeNull] ConnNetTreeItem connNetTreeItem)
	{
		if (connNetTreeItem != null)
			_rectTabPropertyControl.SelectObject(connNetTreeItem.PropertyObject);
		else
			_rectTabPropertyControl.SelectObject(null);
	}

	void ConnNetTreeSelectObject(Object obj)
	{
		// Stops listening to the previous object before switching, so that its rebuilds no longer
		// reach this panel.
		if (_connNetObject != null)
			RebuildConnNetEventManager.RemoveListener(_connNetObject, this);

		IConnNetObject connNetObject = obj as IConnNetObject;
		if (connNetObject == null)
		{
			SetConnNetItem(null);
			return;
		}

		_connNetObject = connNetObject;
		RebuildConnNetEventManager.AddListener(_connNetObject, this);
		// Called directly so the net is built at once instead of waiting for the first rebuild
		// event.
		connNetObject_RebuildConnNet(null, EventArgs.Empty);
	}

	ConnNetTreeItem _connNetTreeSelectedItem;
	IConnNetObject _connNetObject;
	PrisarixWeakEventManager<IConnNetObject, EventArgs, EtModelConnectionPanel> _rebuildConnNetEventManager;
	PrisarixWeakEventManager<EtConnGroupNet, EventArgs, EtModelConnectionPanel> _buildCableTableEventManager;

	#region IEventListener
	/// <summary>
	/// Created lazily on first use, and later uses return the cached manager.
	/// </summary>
	PrisarixWeakEventManager<IConnNetObject, EventArgs, EtModelConnectionPanel> RebuildConnNetEventManager => _rebuildConnNetEventManager
		??= PrisarixWeakEventManager<IConnNetObject, EventArgs, EtModelConnectionPanel>.GetMgr(
			(s, h) => s.RebuildConnNet += h, (s, h) => s.RebuildConnNet -= h);

	PrisarixWeakEventManager<EtConnGroupNet, EventArgs, EtModelConnectionPanel> BuildCableTableEventManager => _buildCableTableEventManager
		??= PrisarixWeakEventManager<EtConnGroupNet, EventArgs, EtModelConnectionPanel>.GetMgr(
			(s, h) => s.OnBuildCableTable += h, (s, h) => s.OnBuildCableTable -= h);

	void connNetObject_RebuildConnNet(object sender, EventArgs e)
	{
		// Detaches from the old net before replacing it, so that cable table events from a net
		// that is no longer shown are not handled.
		BuildCableTableEventManager.RemoveListener(_curConnGroupNet, this);
		_curConnGroupNet = _connNetObject.BuildConnNet();
		if (_curConnGroupNet != null)
		{
			BuildCableTableEventManager.AddListener(_curConnGroupNet, this);
			SetConnNetItem(_curConnGroupNet.RootItem);
			_cabelList.SetData(_curConnGroupNet.CabelRecordType, _curConnGroupNet.CabelRecords);
		}
	}

	private void CurConnGroupNet_OnBuildCableTable(object sender, EventArgs e)
	{
		// Reloads the grid from the current net and refreshes the tree labels that depend on the
		// records.
		_cabelList.SetData(_curConnGroupNet.CabelRecordType, _curConnGroupNet.CabelRecords);
		UpdateConnectionTreeItems();
	}
	#endregion

	EtConnGroupNet _curConnGroupNet;
	EtConnNetItem _connNetItem;

	/// <summary>
	/// Every assignment, including null, rebuilds the tree display through OnSetConnTreeItem.
	/// </summary>
	void SetConnNetItem(EtConnNetItem connNetItem)
	{
		_connNetItem = connNetItem;
		OnSetConnTreeItem();
	}

	#region Построение дерева объектов, подключенных к нитке
	void BuildTree()
	{
		ConnNetTreeItem connNetTreeItem = new ConnNetTreeItem(_connNetItem, ShowObjectsOnPlan);
		_connNetTreeControl.AddRoot(connNetTreeItem);
	}

	/// <summary>
	/// Flattens the net into root rows. A cable whose only child has a cable property object is
	/// merged into prevItem, and the walk goes on from that child. Otherwise each child becomes a
	/// new root, inserted at index 0 after its own subtree. For example, cable A with a single
	/// cable child B that has children C and D gives the rows [A+B, D, C].
	/// </summary>
	void BuildList(EtConnNetItem connNetItem, ConnNetTreeItem prevItem)
	{
		if (connNetItem.Children.Count == 1 && connNetItem is ElGroupCable && connNetItem.Children[0].PropertyObject is ElGroupCable)
		{
			prevItem.ConnNetItems.Add(connNetItem.Children[0]);
			BuildList(connNetItem.Children[0], prevItem);
			return;
		}

		foreach (var child in connNetItem.Children)
		{
			ConnNetTreeItem connNetTreeItem = new ConnNetTreeItem(child, ShowObjectsOnPlan, false);
			BuildList(child, connNetTreeItem);
			_connNetTreeControl.InsertRoot(0, connNetTreeItem);
		}
	}

	void BuildList()
	{
		ConnNetTreeItem connNetTreeItem = new ConnNetTreeItem(_connNetItem, ShowObjectsOnPlan, false);
		BuildList(_connNetItem, connNetTreeItem);
		_connNetTreeControl.InsertRoot(0, connNetTreeItem);
	}
	#endregion

	[CanBeNull]
	public Predicate<IPortMaster> ShellPredicate
	{
		get => _connectedObjTreeControl.ShellPredicate;
		set { _connectedObjTreeControl.ShellPredicate = value; }
	}

	#region IEtTab
	string IEtTab.Text => TitleText;
	UserControl IEtTab.Control => this;

	IAcadNet IEtTab.AcadNet
	{
		get => AcadNet;
		set => AcadNet = value;
	}

	public event EventHandler Close;

	void IEtTab.OnTabClose()
	{
		Close?.Invoke(this, EventArgs.Empty);
	}

	public GlobalId[] GetSelectedPath()
	{
		return _connectedObjTreeControl.GetSelectedPath();
	}

	public void SetSelectedItemByGlobalIds([NotNull][ItemNotNull] GlobalId[] path)
	{
		_connectedObjTreeControl.SetSelectedItemByGlobalIds(path);
	}

	public Boolean IsVisibleCabelList
	{
		// The cable list is shown or hidden by collapsing the lower pane of the split container.
		get => !splitContainer1.Panel2Collapsed;
		set => splitContainer1.Panel2Collapsed = !value;
	}

	public bool ReceiveWeakEvent(Type managerType, Object sender, EventArgs e)
	{
		// The two managers have different generic types, so the manager type tells which event
		// arrived. Any other type returns false.
		if (managerType == typeof(PrisarixWeakEventManager<IConnNetObject, EventArgs, EtModelConnectionPanel>))
		{
			connNetObject_RebuildConnNet(sender, e);
			return true;
		}

		if (managerType == typeof(PrisarixWeakEventManager<EtConnGroupNet, EventArgs, EtModelConnectionPanel>))
		{
			CurConnGroupNet_OnBuildCableTable(sender, e);
			return true;
		}

		return false;
	}
	#endregion

	public void SetSelectedBoard([NotNull][ItemNotNull] IReadOnlyList<GlobalId> notSelectedBoardNames)
	{
		_connectedObjTreeControl.SetSelectedBoard(notSelectedBoardNames);
	}

	#region ConnNetTreeControl

	void OnShowAsTreeButtonClick(object sender, EventArgs e)
	{
		ConnectionNetTreeState = ConnNetTreeState.Tree;
	}

	void OnShowAsListButtonClick(object sender, EventArgs e)
	{
		ConnectionNetTreeState = ConnNetTreeState.List;
	}

	/// <summary>
	/// Both buttons have CheckOnClick, so the checks are set here explicitly to keep exactly one
	/// button checked.
	/// </summary>
	void OnSetConnNetTreeState()
	{
		switch (_connNetTreeState)
		{
			case ConnNetTreeState.List:
				_showAsListButton.CheckState = CheckState.Checked;
				_showAsTreeButton.CheckState = CheckState.Unchecked;
				break;
			case ConnNetTreeState.Tree:
				_showAsListButton.CheckState = CheckState.Unchecked;
				_showAsTreeButton.CheckState = CheckState.Checked;
				break;
		}
	}

	void OnSetConnTreeItem()
	{
		// Frees the events of the old items before clearing, so that removed items stop reacting
		// to the model.
		_connNetTreeControl.RootList.ForEach(t => (t as ConnNetTreeItem)?.FreeEvents());
		_connNetTreeControl.ClearTree();

		// With no net item the tree is left empty.
		if (_connNetItem == null)
			return;

		switch (_connNetTreeState)
		{
			case ConnNetTreeState.List:
				BuildList();
				break;
			case ConnNetTreeState.Tree:
				BuildTree();
				if (IsNodesExpandFilterNeeded())
					_connNetTreeControl.ExpandFilter = ExpandFilter;
				else
					_connNetTreeControl.ExpandFilter = null;
				break;
		}
		// Expands everything, limited by ExpandFilter when one is set.
		_connNetTreeControl.ExpandAll();
	}

	/// <summary>
	/// Counts the tree's items breadth-first, starting from the ConnNetTreeItem roots, and stops as
	/// soon as the count passes 1024. For example, 1024 items give false and 1025 give true. A null
	/// root list gives false.
	/// </summary>
	bool IsNodesExpandFilterNeeded()
	{
		int count = 0;
		if (_connNetTreeControl.RootList == null)
			return false;

		Queue<ConnNetTreeItem> connTreeItems = new Queue<ConnNetTreeItem>();


		foreach (var iterator in _connNetTreeControl.RootList)
		{
			if (iterator is ConnNetTreeItem connTreeIter)
				connTreeItems.Enqueue(connTreeIter);
		}

		while (connTreeItems.TryDequeue(out var connTreeItem))
		{
			count++;
			if (count > 1024)
				return true;
			if (connTreeItem == null)
				continue;

			foreach (var iterator in connTreeItem.Children)
			{
				if (iterator is ConnNetTreeItem connTreeIter)
					connTreeItems.Enqueue(connTreeIter);
			}
		}

		return false;
	}
	#endregion
}
