/*
 * Tree node for one device in a room contour, showing its names, color and image, with a child
 * item per port when the device provides ports. Port items are created through EtModelNet, so it
 * must be set before Build; without it no ports appear. The item listens to the device's change
 * events: ordinary changes refresh text and color, and structural changes rebuild the ports. Free
 * detaches those handlers and the ports' handlers.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.TreeFloatingPropertyPage;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

public sealed class ContourSlaveItem : ItemComposite, IContourContext
{
    public ContourSlaveItem(IRoomSlave contourSlave)
    {
        ContourSlave = contourSlave;
    }
    
    public IRoomSlave ContourSlave { get; }

    public EtModelNet? EtModelNet { get; set; }
    
    public void Build()
    {
        // Category is copied only here; later change events refresh just the text and color.
        Category = ContourSlave.Category;
        SetText();
        SetTextColor();
        Init();

        if (ContourSlave is IRoomSlavePortsProvider portsProvider)
        {
            BuildPorts(portsProvider);
        }
    }

    public override IEnumerable<Enum> Images => new List<Enum> { ContourSlave.Image };

    private void SetText()
    {
        // A null name becomes empty, and a non-empty database name is appended in brackets, so
        // name "A" with database name "B" gives "A [B]".
        Text = ContourSlave.SlaveName ?? "";
        if (!string.IsNullOrEmpty(ContourSlave.SlaveDbName))
        {
            Text += " [" + ContourSlave.SlaveDbName + "]";
        }
    }

    private void BuildPorts(IRoomSlavePortsProvider portsProvider)
    {
        foreach (var port in portsProvider.Ports)
        {
            // This is null when EtModelNet is unset, and then the port is skipped.
            var portItem = EtModelNet?.CreateContourSlavePortItem(port);
            if (portItem != null)
            {
                Children.Add(portItem);
            }
        }
    }
    
    private EventHandler? _objectChanged;
    private EventHandler? _objectStructChanged;

    private void Init()
    {
        _objectChanged = OnObjectChanged;
        ContourSlave.ObjectChanged += _objectChanged;

        _objectStructChanged = OnAcadObjectStructChanged;
        ContourSlave.ObjectStructChanged += _objectStructChanged;
    }


    private void OnAcadObjectStructChanged(object? sender, EventArgs e)
    {
        // Old port items are detached from their port events before the children are dropped, then
        // ports are rebuilt from the provider's current list.
        FreePorts();
        Children.Clear();

        if (ContourSlave is IRoomSlavePortsProvider portsProvider)
        {
            BuildPorts(portsProvider);
        }
    }

    /// <summary>
    /// Public so a child port item can push a refresh of this item's text and color when its port
    /// changes.
    /// </summary>
    public void OnObjectChanged(object? sender, EventArgs e)
    {
        SetText();
        SetTextColor();
    }

    private void SetTextColor()
    {
        TextColor = ContourSlave.TextColor;
    }

    public void Free()
    {
        ContourSlave.ObjectChanged -= _objectChanged;
        ContourSlave.ObjectStructChanged -= _objectStructChanged;
        // FreePorts walks the current children, so it reaches port items only while they are still
        // attached.
        FreePorts();
    }

    private void FreePorts()
    {
        foreach (var item in Children)
        {
            if (item is ContourSlavePortItem portItem)
            {
                portItem.Free();
            }
        }
    }
    
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        var items = new List<ContextMenuCommandItem>();

        // The entry is offered only when a plan-display delegate is set and the device is an
        // AcadNode; otherwise the list comes back empty.
        if (EtModelNet?.ShowObjectsOnPlan != null && ContourSlave is AcadNode acadNode)
        {
            var menuItem = new ContextMenuCommandItem(
                "_showOnPlan",
                LocalizationManagerExtension.GetLocalizedString(
                    CadToolwareLocalizationDictionary.ShowOnPlan))
            {
                ClickDelegate = _ => EtModelNet.ShowObjectsOnPlan(new List<IAcadNode>
                    { ContourSlave as AcadNode }),
                Image = Db.Images.RoomShowOnPlan
            };

            items.Add(menuItem);
        }

        return items;
    }

    public IRoomContour? RoomContour
    {
        get
        {
            // Each contour property resolves the owning node again on every read and returns null
            // when the device has no owner.
            var acadNodeOwner = ContourSlave.MainAcadNodeOwner;
            if (acadNodeOwner == null)
                return null;

            return acadNodeOwner.GetContour<IRoomContour>();
        }
    }

    public IBuildingModelFloorContour? FloorContour
    {
        get
        {
            var acadNodeOwner = ContourSlave.MainAcadNodeOwner;
            if (acadNodeOwner == null)
                return null;

            return acadNodeOwner.GetContour<IBuildingModelFloorContour>();
        }
    }

    public IBimBuildingAreaContour? BuildingAreaContour
    {
        get
        {
            var acadNodeOwner = ContourSlave.MainAcadNodeOwner;
            if (acadNodeOwner == null)
                return null;
            
            return acadNodeOwner.GetContour<IBimBuildingAreaContour>();
        }
    }

    public IReadOnlyList<IBimZoneAreaContour> ZoneAreaContours
    {
        get
        {
            var acadNodeOwner = ContourSlave.MainAcadNodeOwner;
            
            // Unlike the single-contour properties, this returns an empty list rather than null
            // when there is no owner.
            return acadNodeOwner?.GetAllParentContours<IBimZoneAreaContour>()
                   ?? new List<IBimZoneAreaContour>();
        }
    }

    public IBimTerritoryAreaContour? TerritoryAreaContour
    {
        get
        {
            var acadNodeOwner = ContourSlave.MainAcadNodeOwner;
            if (acadNodeOwner == null)
                return null;
            
            return acadNodeOwner.GetContour<IBimTerritoryAreaContour>();
        }
    }
}
