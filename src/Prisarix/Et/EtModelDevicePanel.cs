/*
 * A three-pane device editor: a connected-object tree on the left, a room tree with its toolbar in
 * the middle, and a property grid on the right. Selecting items in either tree shows the matching
 * object in the grid, and grid edits call Save on every edited object that implements ISaveObject.
 * SetRooms rebuilds the room tree from the EtModelNet held by the connected-object tree, in the
 * layout chosen by the view buttons. The two attach buttons link room-tree objects to the selected
 * port, or attach objects to contours automatically, and then save the modified model objects.
 */
using Images = Prisarix.ObjectLib.WireCommon.Db.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Studio.PropertyGrid.Merge;
using Prisarix.Studio.Utils;
using JetBrains.Annotations;

namespace Prisarix.Et
{
	/// <summary>
	/// Описание элемента управления устройств модели.
	/// </summary>
	internal sealed class EtModelDevicePanel : UserControl, IEtTab, ISelectedBoardSettable
	{
		/// <summary>
		/// Current room-tree layout, read by GetRoomRoots; written by OnViewButtonClick and by the
		/// RoomViewState setter.
		/// </summary>
		private RoomViewEnum _roomViewState;

		private IContainer? components;
		private SplitContainer _splitContainer;
		private ConnectedObjTreeControl _connectedObjTreeControl;
		private SplitContainer splitContainer2;
		private Prisarix.Studio.Forms.TreeControl _roomTreeControl;
		private ToolStrip _roomToolStrip;
		private ToolStripButton _attachObjToFiderButton;
		private ToolStripButton _autoAttachButton;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton _viewRoomButton;
		private ToolStripButton _viewBuildingButton;
		private ToolStripButton _viewDeviceButton;
		private Prisarix.Studio.Forms.PropertyGridControl _propertyGridControl;

		/// <summary>
		/// Инициализация полей значениями по умолчанию.
		/// </summary>
		public EtModelDevicePanel()
		{
			// The child controls are created here, so this call must come before the event
			// subscriptions below.
			InitializeComponent();

			_connectedObjTreeControl.SelectedObjectChanged +=
				OnConnectedObjTreeControlSelectedObjectChanged;
			_connectedObjTreeControl.TreeControl.SelectedItemChanged +=
				OnTreeControlSelectedItemChanged;
			_connectedObjTreeControl.TreeControl.ItemClick +=
				OnTreeControlSelectionChanged;
			_roomTreeControl.SelectionChanged +=
				RoomTreeControlOnSelectionChanged;
			_propertyGridControl.PropertyGrid.PropertyValueChanged +=
				OnPropertyGridPropertyValueChanged;

			// OnViewButtonClick reads the chosen layout back from the clicked button's Tag, so
			// every view button needs its RoomViewEnum value here.
			_viewDeviceButton.Tag = RoomViewEnum.Device;
			_viewRoomButton.Tag = RoomViewEnum.Room;
			_viewBuildingButton.Tag = RoomViewEnum.Buildings;
		}

		/// <summary>
		/// Когда выбранное значение изменилось.
		/// </summary>
		private void RoomTreeControlOnSelectionChanged(object sender, EventArgs eventArgs)
		{
			// With zero or one item selected, only SelectedItem is shown; an item of an unknown
			// type maps to null. With several items, the null results are dropped before the grid
			// gets the array.
			if (_roomTreeControl.SelectedItemList.Length <= 1)
			{
				_propertyGridControl.SelectObject(GetSelectedObj(_roomTreeControl.SelectedItem));
			}
			else
			{
				var selectedObjs = _roomTreeControl.SelectedItemList
					.Select(GetSelectedObj)
					.Where(selectedObj => selectedObj != null)
					.ToArray();
				_propertyGridControl.SelectObjects(selectedObjs);
			}
		}

		[CanBeNull]
		private static object GetSelectedObj(IItem selectedItem)
		{
			// Tests the three item kinds one after another and returns the wrapped model object; a
			// null or unmatched item gives null.
			object returnValue = null;
			ContourSlaveItem contourSlaveItem = selectedItem as ContourSlaveItem;
			if (contourSlaveItem != null) { returnValue = contourSlaveItem.ContourSlave; }
			Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.RoomContourItem roomContourItem = selectedItem as Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.RoomContourItem;
			if (roomContourItem != null) { returnValue = roomContourItem.RoomContour; }
			ContourSlavePortItem contourSlavePortItem = selectedItem as ContourSlavePortItem;
			if (contourSlavePortItem != null) { returnValue = contourSlavePortItem.ContourSlavePort; }
			return returnValue;
		}

		/// <summary>
		/// Событие нажатия на кнопку вида отображения комнат.
		/// </summary>
		private void OnViewButtonClick(object sender, EventArgs e)
		{
			// Unchecks all three view buttons and then checks the sender, so exactly one view
			// button stays checked.
			_viewBuildingButton.CheckState = CheckState.Unchecked;
			_viewDeviceButton.CheckState = CheckState.Unchecked;
			_viewRoomButton.CheckState = CheckState.Unchecked;

			var button = sender as ToolStripButton;
			button.CheckState = CheckState.Checked;

			// Unboxes the Tag set in the constructor, so the sender must be one of the three view
			// buttons.
			_roomViewState = (RoomViewEnum)button.Tag;
			SetRooms();
		}

		/// <summary>
		/// Событие изменения выбранного элемента в дереве подключенных объектов.
		/// </summary>
		private void OnTreeControlSelectedItemChanged(object sender, EventArgs e)
		{
			// Keeps the attach button enabled only while a port node is selected.
			SetAttachButtonEnable();
		}

		/// <summary>
		/// Событие изменения выбранного элемента в дереве подключаемых устройств.
		/// </summary>
		private void OnTreeControlSelectionChanged(object sender, EventArgs e)
		{
			// Wired to ItemClick, so it runs on every click on an EtNode, not only when the
			// selection changes.
			var etNode = _connectedObjTreeControl.TreeControl.SelectedItem as EtNode;
			if (etNode != null)
			{
				UpdateTreeControlSelection(etNode.Object);
			}
		}
		/// <summary>
		/// Когда значение свойства объекта отображаемого грид контролем было изменено.
		/// </summary>
		private void OnPropertyGridPropertyValueChanged(object? s, Prisarix.Studio.Forms.PropertyGridValueChangedEventArgs e)
		{
			// For a merged descriptor, each ObjectTypeDescriptor it holds is saved; Guard throws
			// if GetDescriptors returns null.
			if (_propertyGridControl.SelectedObject is MergeTypeDescriptor mergeTypeDescriptor)
			{
				var objectDescriptors = mergeTypeDescriptor
					.GetDescriptors()
					?.OfType<ObjectTypeDescriptor>();
				Guard.ThrowIf.Variable.IsNull(objectDescriptors, nameof(objectDescriptors));
				foreach (var descriptor in objectDescriptors)
				{
					Guard.ThrowIf.Variable.IsNull(descriptor, nameof(descriptor));
					OnObjectPropertyValueChanged(descriptor);
				}
			}
			// A single-object descriptor is saved directly.
			if (_propertyGridControl.SelectedObject is ObjectTypeDescriptor objTypeDescriptor)
			{
				OnObjectPropertyValueChanged(objTypeDescriptor);
			}
		}

		private void OnObjectPropertyValueChanged(IObjectTypeDescriptor? objectTypeDescriptor)
		{
			// Objects that do not implement ISaveObject are left unsaved.
			if (objectTypeDescriptor?.Object is ISaveObject saveObject)
			{
				saveObject.Save();
			}
		}

		/// <summary>
		/// Событие изменения выбранного объекта дерева подключенных объектов.
		/// </summary>
		private void OnConnectedObjTreeControlSelectedObjectChanged(object sender, ConnectedObjTreeControl.SelectedObjectChangedEventArgs e)
		{
			UpdateTreeControlSelection(e.SelectedObject);
		}
		private void UpdateTreeControlSelection(object? selectedObject)
		{
			// Wrapper objects are replaced by their PropertyWrapper, so the grid edits the
			// wrapper's properties; any other object is shown as it is.
			object? selectedItem = selectedObject is IEtPropertyObjectWrp etNode
				? etNode.PropertyWrapper
				: selectedObject;
			_propertyGridControl.SelectObject(selectedItem);
		}
		/// <summary>
		/// The panel keeps no model of its own; the model and AcadNet both come from the
		/// connected-object tree.
		/// </summary>
		private Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.EtModelNet? EtModelNet => _connectedObjTreeControl.EtModelNet;
		private IAcadNet? AcadNet
		{
			get => _connectedObjTreeControl.AcadNet;
			set
			{
				// Forwarding comes first so that SetRooms reads the EtModelNet of the new AcadNet.
				_connectedObjTreeControl.AcadNet = value;
				SetRooms();
			}
		}
		public ShowObjectsOnPlanDelegate? ShowObjectsOnPlan
		{
			get => _connectedObjTreeControl.ShowObjectsOnPlan;
			set => _connectedObjTreeControl.ShowObjectsOnPlan = value;
		}

		/// <summary>
		/// Загрузка деревьев
		/// </summary>
		private void SetRooms()
		{
			// Without a model the room tree is only cleared. Otherwise FreeSlaveItems runs before
			// the roots are built, and ExpandAll then follows the ExpandFilter that the chosen
			// layout method set.
			var modelNet = EtModelNet;
			if (modelNet == null)
			{
				_roomTreeControl.ClearTree();
				return;
			}
			modelNet.FreeSlaveItems();

			var roots = GetRoomRoots(modelNet);

			_roomTreeControl.ClearTree();
			foreach (var item in roots)
			{
				_roomTreeControl.AddRoot(item);
			}
			_roomTreeControl.ExpandAll();
		}
		private List<Item> GetRoomRoots(Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.EtModelNet modelNet)
		{
			// Any value other than the three known layouts gives an empty tree.
			switch (_roomViewState)
			{
				default:
					return new List<Item>();
				case RoomViewEnum.Room:
					return GetRoomRootsForRooms(modelNet);
				case RoomViewEnum.Device:
					return GetRoomRootsForDevices(modelNet);
				case RoomViewEnum.Buildings:
					return GetRoomRootsForAreaHierarchy(modelNet);
			}
		}
		private List<Item> GetRoomRootsForRooms(Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.EtModelNet modelNet)
		{
			var roots = new List<Item>();
			roots.AddRange(Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.RoomSlavesService.GetRoomCircleItems(modelNet).ToArray());
			// Room view shares the buildings filter, so room contour nodes stay collapsed.
			_roomTreeControl.ExpandFilter = RoomExpandFilterForBuildings;
			return roots;
		}
		private List<Item> GetRoomRootsForDevices(Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.EtModelNet modelNet)
		{
			var roots = new List<Item>();
			var rootItem = new ItemCompositeSingleImage(Images.Device_Board_Jack_Antenna);
			rootItem.Text = rootItem.Name = DeviceStr;
			rootItem.IsCategorized = true;
			Comparison<RoomContour>? roomContourCompareFunc = null;
			// Only for the Cell application type are rooms ordered by RoomIndexD; otherwise a null
			// comparison is passed to the service.
			if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Cell)
			{
				roomContourCompareFunc = (room1, room2) => room1.RoomIndexD.CompareTo(room2.RoomIndexD);
			}
			// Flattens the slaves of every room under the single device root.
			foreach (var roomContourItem in Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.RoomSlavesService.GetRoomCircleItems(modelNet, roomContourCompareFunc))
			{
				foreach (var slave in roomContourItem.ContourSlaves)
				{
					rootItem.Children.Add(slave);
				}
			}
			// If no room has slaves, no root is added and the tree stays empty.
			if (rootItem.Children.Count == 0) return roots;
			// The sort casts each ContourSlave to IComparable, so every slave object must
			// implement it.
			rootItem.Sort<ContourSlaveItem>((x, y) => ((IComparable)x.ContourSlave).CompareTo(y.ContourSlave));
			roots.Add(rootItem);
			CollectionUtills.InsertionSort(roots);
			_roomTreeControl.ExpandFilter = RoomExpandFilterForDevices;
			return roots;
		}
		private List<Item> GetRoomRootsForAreaHierarchy(Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.EtModelNet modelNet)
		{
			// The area hierarchy must be built before AreaRoots is read; a null AreaRoots gives an
			// empty tree.
			modelNet.BuildAreaHierarchy();
			var roots = modelNet.AreaRoots?.ToList() ?? new List<Item>();
			_roomTreeControl.ExpandFilter = RoomExpandFilterForBuildings;
			return roots;
		}
		private bool RoomExpandFilterForBuildings(IItem item)
		{
			// Returns false for room contours, so ExpandAll leaves them collapsed and opens
			// everything else.
			if (item is Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.RoomContourItem)
			{
				return false;
			}
			return true;
		}
		private bool RoomExpandFilterForDevices(IItem item)
		{
			// Only top-level items pass, so the device root opens and its children stay closed.
			if (item.Parent == null)
			{
				return true;
			}
			return false;
		}

		private void OnAttachObjToFiderButtonClick(object sender, EventArgs e)
		{
			// EndUpdate runs in finally so the tree resumes drawing even if attaching throws;
			// disposing the cursor handle ends the wait cursor.
			_connectedObjTreeControl.TreeControl.BeginUpdate();
			using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Prisarix.Utils.Cursors.WaitCursor))
			{
				try
				{
					AttachObjectsToFider();
				}
				finally
				{
					_connectedObjTreeControl.TreeControl.EndUpdate();
				}
			}
		}
		private void AttachObjectsToFider()
		{
			// Nothing happens unless a port node is selected. Room-tree slaves and ports are
			// collected and attached in one call, and modified objects are saved even when nothing
			// was collected.
			List<IAcadMasterSlaveObject?> objsToAttach = new List<IAcadMasterSlaveObject?>();
			var etNodePort = _connectedObjTreeControl.TreeControl.SelectedItem as EtNodePort;
			if (etNodePort == null)
			{
				return;
			}
			foreach (var treeItem in _roomTreeControl.SelectedItemList)
			{
				var contourSlaveItem = treeItem as ContourSlaveItem;
				if (contourSlaveItem != null)
				{
					objsToAttach.Add(contourSlaveItem.ContourSlave as IAcadMasterSlaveObject);
				}
				var contourPortItem = treeItem as ContourSlavePortItem;
				if (contourPortItem != null)
				{
					objsToAttach.Add(contourPortItem.ContourSlavePort as IAcadMasterSlaveObject);
				}
			}
			if (objsToAttach.Count != 0)
			{
				etNodePort.AttachObj(objsToAttach);
			}
			AcadNet?.ModelObjects.SaveMeModifiedObjects();
		}
		private void SetAttachButtonEnable()
		{
			// True only when the selected connected-tree node is an EtNodePort.
			bool enable = _connectedObjTreeControl.TreeControl.SelectedItem as EtNodePort != null;
			_attachObjToFiderButton.Enabled = enable;
		}

		private void OnAutoAttachButtonClick(object sender, EventArgs e)
		{
			// Both the room tree and the model objects are held in update mode, and the finally
			// block releases them in reverse order.
			var acadNet = AcadNet;
			if (acadNet == null)
			{
				return;
			}
			_roomTreeControl.BeginUpdate();
			acadNet.ModelObjects.BeginUpdate();
			using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Prisarix.Utils.Cursors.WaitCursor))
			{
				try
				{
					acadNet.ModelAreaData.AttachObjectsToContours();
					// Rebuilding the room tree after auto-attach shows the new room assignments
					// before the changes are saved.
					SetRooms();
					acadNet.ModelObjects.SaveMeModifiedObjects();
				}
				finally
				{
					acadNet.ModelObjects.EndUpdate();
					_roomTreeControl.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Состояние отображения комнат.
		/// </summary>
		public RoomViewEnum RoomViewState
		{
			get => _roomViewState;
			set
			{
				// PerformClick goes through OnViewButtonClick, which fixes the button check states
				// and rebuilds the tree; any other value is only stored.
				_roomViewState = value;
				switch (_roomViewState)
				{
					case RoomViewEnum.Room:
						_viewRoomButton.PerformClick();
						break;
					case RoomViewEnum.Device:
						_viewDeviceButton.PerformClick();
						break;
					case RoomViewEnum.Buildings:
						_viewBuildingButton.PerformClick();
						break;
				}
			}
		}
		public bool IsVisible { get; set; } = true;
		string IEtTab.Text => DeviceStr;
		string DeviceStr => LocalizationManager.Localize(PlatformLocalizationDictionary.DeviceStr);

		/// <summary>
		/// Passed straight through to the connected-object tree, as is SetSelectedBoard.
		/// </summary>
		public IReadOnlyList<GlobalId> NotSelectedBoardIds => _connectedObjTreeControl.NotSelectedBoardIds;

		public void SetSelectedBoard(IReadOnlyList<GlobalId> notSelectedBoardNames)
		{
			_connectedObjTreeControl.SetSelectedBoard(notSelectedBoardNames);
		}

		#region Implementation of IEtTab

		UserControl IEtTab.Control => this;

		IAcadNet? IEtTab.AcadNet
		{
			get => AcadNet;
			set => AcadNet = value;
		}

		/// <summary>
		/// Raised by OnTabClose.
		/// </summary>
		public event EventHandler? Close;

		void IEtTab.OnTabClose()
		{
			Close?.Invoke(this, EventArgs.Empty);
		}

		public GlobalId[] GetSelectedPath()
		{
			return _connectedObjTreeControl.GetSelectedPath();
		}

		public void SetSelectedItemByGlobalIds(GlobalId[] path)
		{
			_connectedObjTreeControl.SetSelectedItemByGlobalIds(path);
		}

		#endregion

		/// <summary>
		/// Disposes the designer container, then the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the outer split holds the connected-object tree and an inner split, and
		/// the inner split holds the toolbar with the room tree and the property grid. The room
		/// tree allows multiple selection, and the room view button starts checked.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			_splitContainer = new SplitContainer();
			_connectedObjTreeControl = new ConnectedObjTreeControl();
			splitContainer2 = new SplitContainer();
			_roomTreeControl = new Prisarix.Studio.Forms.TreeControl();
			_roomToolStrip = new ToolStrip();
			_attachObjToFiderButton = new ToolStripButton();
			_autoAttachButton = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			_viewRoomButton = new ToolStripButton();
			_viewBuildingButton = new ToolStripButton();
			_viewDeviceButton = new ToolStripButton();
			_propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
			_splitContainer.Panel1.SuspendLayout();
			_splitContainer.Panel2.SuspendLayout();
			_splitContainer.SuspendLayout();
			splitContainer2.Panel1.SuspendLayout();
			splitContainer2.Panel2.SuspendLayout();
			splitContainer2.SuspendLayout();
			_roomToolStrip.SuspendLayout();
			SuspendLayout();
			//
			// _splitContainer
			//
			_splitContainer.Dock = DockStyle.Fill;
			_splitContainer.Location = new System.Drawing.Point(0, 0);
			_splitContainer.Name = "_splitContainer";
			_splitContainer.Panel1.Controls.Add(_connectedObjTreeControl);
			_splitContainer.Panel2.Controls.Add(splitContainer2);
			_splitContainer.Size = new System.Drawing.Size(671, 455);
			_splitContainer.SplitterDistance = 182;
			_splitContainer.TabIndex = 1;
			//
			// _connectedObjTreeControl
			//
			_connectedObjTreeControl.AcadNet = null;
			_connectedObjTreeControl.Dock = DockStyle.Fill;
			_connectedObjTreeControl.Location = new System.Drawing.Point(0, 0);
			_connectedObjTreeControl.Name = "_connectedObjTreeControl";
			_connectedObjTreeControl.Size = new System.Drawing.Size(182, 455);
			_connectedObjTreeControl.TabIndex = 0;
			//
			// splitContainer2
			//
			splitContainer2.Dock = DockStyle.Fill;
			splitContainer2.Location = new System.Drawing.Point(0, 0);
			splitContainer2.Name = "splitContainer2";
			splitContainer2.Panel1.Controls.Add(_roomTreeControl);
			splitContainer2.Panel1.Controls.Add(_roomToolStrip);
			splitContainer2.Panel2.Controls.Add(_propertyGridControl);
			splitContainer2.Size = new System.Drawing.Size(485, 455);
			splitContainer2.SplitterDistance = 235;
			splitContainer2.TabIndex = 0;
			//
			// _roomTreeControl
			//
			_roomTreeControl.Dock = DockStyle.Fill;
			_roomTreeControl.ExpandFilter = null;
			_roomTreeControl.VisibilityFilter = null;
			_roomTreeControl.ItemSorter = null;
			_roomTreeControl.Location = new System.Drawing.Point(0, 25);
			_roomTreeControl.Name = "_roomTreeControl";
			_roomTreeControl.SelectedItem = null;
			_roomTreeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Multiple;
			_roomTreeControl.ShowImages = true;
			_roomTreeControl.ShowNodeToolTips = true;
			_roomTreeControl.Size = new System.Drawing.Size(235, 430);
			_roomTreeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
			_roomTreeControl.TabIndex = 5;
			//
			// _roomToolStrip
			//
			_roomToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			_roomToolStrip.Items.AddRange(new ToolStripItem[]
			{
				_attachObjToFiderButton,
				_autoAttachButton,
				toolStripSeparator1,
				_viewRoomButton,
				_viewBuildingButton,
				_viewDeviceButton
			});
			_roomToolStrip.Location = new System.Drawing.Point(0, 0);
			_roomToolStrip.Name = "_roomToolStrip";
			_roomToolStrip.Size = new System.Drawing.Size(235, 25);
			_roomToolStrip.TabIndex = 6;
			//
			// _attachObjToFiderButton
			//
			_attachObjToFiderButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_attachObjToFiderButton.Image = Prisarix.ObjectLib.WireCommon.Db.Properties.Resources.DoubleLeftArrowHS;
			_attachObjToFiderButton.Name = "_attachObjToFiderButton";
			_attachObjToFiderButton.Size = new System.Drawing.Size(23, 22);
			_attachObjToFiderButton.Text = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.AttachObjectsToFeeder);
			_attachObjToFiderButton.Click += OnAttachObjToFiderButtonClick;
			//
			// _autoAttachButton
			//
			_autoAttachButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_autoAttachButton.Image = Prisarix.ObjectLib.WireCommon.Db.Properties.Resources.AutoRoomAdd;
			_autoAttachButton.ImageTransparentColor = System.Drawing.Color.Transparent;
			_autoAttachButton.Name = "_autoAttachButton";
			_autoAttachButton.Size = new System.Drawing.Size(23, 22);
			_autoAttachButton.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.AutoAttachObjectsToRooms);
			_autoAttachButton.Click += OnAutoAttachButtonClick;
			//
			// toolStripSeparator1
			//
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			//
			// _viewRoomButton
			//
			_viewRoomButton.Checked = true;
			_viewRoomButton.CheckState = CheckState.Checked;
			_viewRoomButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_viewRoomButton.Image = Prisarix.ObjectLib.WireCommon.Db.Properties.Resources.RoomCircle;
			_viewRoomButton.Name = "_viewRoomButton";
			_viewRoomButton.Size = new System.Drawing.Size(23, 22);
			_viewRoomButton.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ViewByRooms);
			_viewRoomButton.Click += OnViewButtonClick;
			//
			// _viewBuildingButton
			//
			_viewBuildingButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_viewBuildingButton.Image = Prisarix.ObjectLib.WireCommon.Db.Properties.Resources.TreeView;
			_viewBuildingButton.Name = "_viewBuildingButton";
			_viewBuildingButton.Size = new System.Drawing.Size(23, 22);
			_viewBuildingButton.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ViewByBuildings);
			_viewBuildingButton.Click += OnViewButtonClick;
			//
			// _viewDeviceButton
			//
			_viewDeviceButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_viewDeviceButton.Image = Prisarix.ObjectLib.WireCommon.Db.Properties.Resources.List;
			_viewDeviceButton.Name = "_viewDeviceButton";
			_viewDeviceButton.Size = new System.Drawing.Size(23, 22);
			_viewDeviceButton.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.DeviceStr);
			_viewDeviceButton.Click += OnViewButtonClick;
			//
			// _propertyGridControl
			//
			_propertyGridControl.Dock = DockStyle.Fill;
			_propertyGridControl.Location = new System.Drawing.Point(0, 0);
			_propertyGridControl.Name = "_propertyGridControl";
			_propertyGridControl.SelectedObject = null;
			_propertyGridControl.SelectedObjects = new object[0];
			_propertyGridControl.Size = new System.Drawing.Size(246, 455);
			_propertyGridControl.TabIndex = 0;
			//
			// EtModelDevicePanel
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_splitContainer);
			Name = "EtModelDevicePanel";
			Size = new System.Drawing.Size(671, 455);
			_splitContainer.Panel1.ResumeLayout(false);
			_splitContainer.Panel2.ResumeLayout(false);
			_splitContainer.ResumeLayout(false);
			splitContainer2.Panel1.ResumeLayout(false);
			splitContainer2.Panel1.PerformLayout();
			splitContainer2.Panel2.ResumeLayout(false);
			splitContainer2.ResumeLayout(false);
			_roomToolStrip.ResumeLayout(false);
			_roomToolStrip.PerformLayout();
			ResumeLayout(false);
		}
	}
}
