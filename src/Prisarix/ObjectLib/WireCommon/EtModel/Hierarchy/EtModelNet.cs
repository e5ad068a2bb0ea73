/*
 * Extends EtModel with the room and area side of the tree. It owns a ContourTreeBuilder for
 * building, floor and room items, a binder that fills rooms with device items made by this class
 * as the IContourUiFactory, and the roots of an area hierarchy. Device items created here, and
 * area room items registered from outside, are kept in lists so they can later be freed to detach
 * their event handlers. FreeNodeEvents releases node and room handlers together.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

public sealed class EtModelNet : EtModel, IContourUiFactory
{
    private readonly List<ContourSlaveItem> _contourSlaveItems = new();
    private readonly List<RoomContourItem> _areaRoomItems = new();
    
    private readonly ContourTreeBuilder _roomHierarchy;

    private ContourItemDeviceBinder DeviceBinder { get; }

    private AreaHierarchyModel? _areaHierarchyModel;
    private IReadOnlyList<Item>? _areaRoots;

    public IReadOnlyList<Item>? AreaRoots => _areaRoots;
    
    #region CONSTRUCTOR

    public EtModelNet(IAcadNet acadNet) : base(acadNet)
    {
        _roomHierarchy = new ContourTreeBuilder(this);
        // Passes itself as the factory, so devices bound into rooms are created and registered
        // through CreateSlaveItem.
        DeviceBinder = new ContourItemDeviceBinder(this);
    }

    #endregion
    #region PROPERTIES

    /// <summary>
    /// Device items use this to offer a show-on-plan menu command; when it is unset, that command
    /// is not offered.
    /// </summary>
    public ShowObjectsOnPlanDelegate ShowObjectsOnPlan { get; set; }

    #endregion
    
    #region PUBLIC

        public void BindRoomDevices()
        {
            DeviceBinder.Bind(_roomHierarchy.GetAllRoomItems());
        }
    
            public void BuildAreaHierarchy()
            {
                var areaHierarchyBuilder = new AreaHierarchyBuilder(AcadNet);
                _areaHierarchyModel = areaHierarchyBuilder.Build();
                // The previous building tree is cleared and earlier area room items are freed
                // before the new UI roots are built, so old handlers do not stay attached.
                _roomHierarchy.ClearBuildings();
                FreeAreaRoomItems();

                var placementResolver = new ItemPlacementResolver(_areaHierarchyModel);

                var areaHierarchyItemBuilder = new AreaHierarchyUiBuilder(this, placementResolver);
            _areaRoots = areaHierarchyItemBuilder.Build(_areaHierarchyModel);
            
        }
    
        public ContourSlaveItem CreateContourSlaveItem(IRoomSlave roomSlave)
        {
            Guard.ThrowIf.Argument.IsNull(roomSlave);

            var item = new ContourSlaveItem(roomSlave)
            {
                EtModelNet = this
            };

            // Registered before Build, whereas CreateSlaveItem registers after; either way,
            // FreeSlaveItems frees the item.
            RegisterRoomSlaveItem(item);
            item.Build();

            return item;
        }

        internal ContourSlavePortItem CreateContourSlavePortItem(IAcadObject roomSlavePort)
        {
            Guard.ThrowIf.Argument.IsNull(roomSlavePort);

            // Port items are not registered here; their parent ContourSlaveItem frees them.
            var item = new ContourSlavePortItem(roomSlavePort);
            item.Build();

            return item;
        }

        private void RegisterRoomSlaveItem(ContourSlaveItem item) 
        { 
            _contourSlaveItems.Add(item);
        }

        public void FreeNodeEvents()
        {
            foreach (var et in EtNodes)
            {
                et.FreeEvents();
            }
            FreeRoomEvents();
        }

        public void FreeRoomEvents()
        {
            FreeSlaveItems();
            FreeAreaRoomItems();
            _roomHierarchy.Free();
        }

        internal void RegisterAreaRoomItem(RoomContourItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            _areaRoomItems.Add(item);
        }

        private void FreeAreaRoomItems()
        {
            foreach (var it in _areaRoomItems)
                it.Free();
            // The list is emptied after freeing, so a second call does not free the same items
            // again.
            _areaRoomItems.Clear();
        }

        public void FreeSlaveItems()
        {
            foreach (var it in _contourSlaveItems)
            {
                it.Free();
            }
            _contourSlaveItems.Clear();
        }

        public RoomContourItem CreateRoomContourItem(RoomContour room)
        {
            // Returns the cached item when the contour already has one.
            return _roomHierarchy.CreateRoomContourItem(room);
        }

        public ContourSlaveItem CreateSlaveItem(IRoomSlave roomSlave)
        {
            Guard.ThrowIf.Argument.IsNull(roomSlave);

            var item = CreateSlaveItemPure(roomSlave);
            RegisterRoomSlaveItem(item);

            return item;
        }

        private ContourSlaveItem CreateSlaveItemPure(IRoomSlave roomSlave)
        {
            var item = new ContourSlaveItem(roomSlave)
            {
                EtModelNet = this
            };

            item.Build();

            return item;
        }

    #endregion
}
