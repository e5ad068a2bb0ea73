using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Tables;

/// <summary>
/// Read-only project structure indexed by element and cabinet identifiers.
/// </summary>
internal sealed class ProjectTree
{
    private readonly Dictionary<int, Entry> _entries;
    private readonly Dictionary<int, CabinetEntry> _cabinets;
    private readonly ConstantDictionary<(int NodeId, int UnitId), DbAsuNodeDevice> _nodeDevices;

    /// <summary>Initializes a read-only index from the current store snapshot.</summary>
    public ProjectTree(IProjectStore store)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        Version = store.Version;
        Nodes = store.Rows<DbAsuNodeInstance>();
        Cabinets = store.Rows<DbAsuCabinet>();
        Devices = store.Rows<DbAsuCabinetDevice>();
        SignalLinks = store.Rows<DbAsuSignalLink>();
        SignalTexts = store.Rows<DbAsuSignalText>();
        SignalActions = store.Rows<DbAsuSignalAction>();
        NodeParts = store.Rows<DbAsuNodePart>();
        NodeDevices = store.Rows<DbAsuNodeDevice>();
        Placements = store.Rows<DbAsuCabinetPlacement>();
        DeviceLinks = store.Rows<DbAsuDeviceLink>();
        CableLines = store.Rows<DbAsuCableLine>();
        Cables = store.Rows<DbAsuCable>();
        var elements = store.Rows<DbAsuSystemElement>();
        var synchronizedCabinets = Cabinets;
        var orderedNodes = Nodes.OrderBy(node => node.SortOrder).ToImmutableArray();
        // OrderBy is stable and ToLookup keeps source order within each group, so every group is
        // in sort order with ties in store order. An unknown key yields an empty group.
        var childrenByParent = elements
            .OrderBy(element => element.SortOrder)
            .ToLookup(element => element.ParentElementId);
        // Built from the node snapshot sorted by SortOrder, so the per-element node lists keep
        // that order. Nodes without an element fall under a null key that integer lookups never
        // read.
        var nodesByElement = orderedNodes.ToLookup(node => node.Element?.DbId);
        var cabinetsByElement = synchronizedCabinets
            .OrderBy(cabinet => cabinet.SortOrder)
            .ToLookup(cabinet => cabinet.Element?.DbId);
        var devicesByCabinet = Devices
            .OrderBy(device => device.SortOrder)
            .ToLookup(device => device.Cabinet?.DbId);
        var placementsByCabinet = Placements
            .OrderBy(placement => placement.SortOrder)
            .ToLookup(placement => placement.Cabinet?.DbId);
        // Only elements whose parent is 0 are roots. An element whose nonzero parent is absent is
        // still indexed but is missing from ElementsInOrder and NodesInOrder.
        Roots = childrenByParent[0].ToImmutableArray();
        _entries = new Dictionary<int, Entry>(elements.Length);
        _cabinets = new Dictionary<int, CabinetEntry>(synchronizedCabinets.Length);
        foreach (var element in elements)
        {
            // Duplicate element identifiers keep the first row; later rows with the same DbId are
            // dropped from every lookup.
            _ = _entries.TryAdd(element.DbId, new Entry(
                element,
                childrenByParent[element.DbId].ToImmutableArray(),
                nodesByElement[element.DbId].ToImmutableArray(),
                cabinetsByElement[element.DbId].ToImmutableArray()));
        }

        foreach (var cabinet in synchronizedCabinets)
        {
            // Duplicate cabinet identifiers keep the first row.
            _ = _cabinets.TryAdd(cabinet.DbId, new CabinetEntry(
                cabinet,
                devicesByCabinet[cabinet.DbId].ToImmutableArray(),
                placementsByCabinet[cabinet.DbId].ToImmutableArray()));
        }

        var nodeDevices = ConstantDictionary.CreateBuilder<(int NodeId, int UnitId), DbAsuNodeDevice>();
        foreach (var nodeDevice in NodeDevices)
        {
            // Node devices without a node are left out of the keyed index but remain in
            // NodeDevices.
            if (nodeDevice.Node is { } node)
            {
                // A repeated (node, unit) pair keeps the first row.
                _ = nodeDevices.TryAdd((node.DbId, nodeDevice.UnitId), nodeDevice);
            }
        }

        _nodeDevices = nodeDevices.MoveToConstant();
        // These two must run after _entries is filled, because the walks read children and nodes
        // through ChildrenOf and NodesOf.
        ElementsInOrder = ElementsFrom(Roots);
        NodesInOrder = NodesUnder(Roots);
    }

    /// <summary>The table version from which the tree was built.</summary>
    public int Version { get; }

    /// <summary>Nodes in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuNodeInstance> Nodes { get; }

    /// <summary>Cabinets in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuCabinet> Cabinets { get; }

    /// <summary>Cabinet devices in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuCabinetDevice> Devices { get; }

    /// <summary>Signal links in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuSignalLink> SignalLinks { get; }

    /// <summary>Signal text references in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuSignalText> SignalTexts { get; }

    /// <summary>Signal action rows in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuSignalAction> SignalActions { get; }

    /// <summary>Node parts in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuNodePart> NodeParts { get; }

    /// <summary>Node devices in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuNodeDevice> NodeDevices { get; }

    /// <summary>Cabinet placements in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuCabinetPlacement> Placements { get; }

    /// <summary>Device links in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuDeviceLink> DeviceLinks { get; }

    /// <summary>Cable lines in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuCableLine> CableLines { get; }

    /// <summary>Cables in the synchronized table snapshot.</summary>
    public ImmutableArray<DbAsuCable> Cables { get; }

    /// <summary>Top-level system elements reached through the zero parent.</summary>
    public ImmutableArray<DbAsuSystemElement> Roots { get; }

    /// <summary>Project elements from top-level roots in depth-first order.</summary>
    public ImmutableArray<DbAsuSystemElement> ElementsInOrder { get; }

    /// <summary>Nodes in project order from top-level roots, descendants first.</summary>
    public ImmutableArray<DbAsuNodeInstance> NodesInOrder { get; }

    /// <summary>Gets project elements under <paramref name="element"/> in depth-first order.</summary>
    public ImmutableArray<DbAsuSystemElement> ElementsUnder(DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element);
        return ElementsFrom(ImmutableArray.Create(element));
    }

    /// <summary>Gets nodes under <paramref name="element"/> with descendants first.</summary>
    public ImmutableArray<DbAsuNodeInstance> NodesUnder(DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element);
        return NodesUnder(ImmutableArray.Create(element));
    }

    /// <summary>Finds a system element by database identifier.</summary>
    public DbAsuSystemElement? FindElement(int id)
    {
        return _entries.TryGetValue(id, out var entry) ? entry.Element : null;
    }

    /// <summary>Resolves the top-level system that owns <paramref name="element"/>.</summary>
    public DbAsuSystemElement? SystemOf(DbAsuSystemElement? element)
    {
        // Records each visited identifier so a parent chain that loops back on itself ends instead
        // of climbing forever.
        var visited = new HashSet<int>();
        // Resolves the argument through the index, so an element missing from this snapshot yields
        // null even if the argument is not null.
        var current = element is null ? null : FindElement(element.DbId);
        while (current is not null && visited.Add(current.DbId))
        {
            var parent = FindElement(current.ParentElementId);
            // The climb stops at the first parent not in the index, such as parent 0 or a dangling
            // identifier. That last indexed ancestor is returned, and an element with no indexed
            // parent returns itself.
            if (parent is null)
            {
                break;
            }

            current = parent;
        }

        return current;
    }

    /// <summary>Finds a cabinet by database identifier.</summary>
    public DbAsuCabinet? FindCabinet(int id)
    {
        return _cabinets.TryGetValue(id, out var entry) ? entry.Cabinet : null;
    }

    /// <summary>Gets direct children of an element ordered by project sort order.</summary>
    public ImmutableArray<DbAsuSystemElement> ChildrenOf(int elementId)
    {
        // An unknown identifier returns an empty array rather than throwing. The other lookups
        // below do the same.
        return _entries.TryGetValue(elementId, out var entry)
            ? entry.Children
            : ImmutableArray<DbAsuSystemElement>.Empty;
    }

    /// <summary>Gets nodes directly assigned to an element.</summary>
    public ImmutableArray<DbAsuNodeInstance> NodesOf(int elementId)
    {
        return _entries.TryGetValue(elementId, out var entry)
            ? entry.Nodes
            : ImmutableArray<DbAsuNodeInstance>.Empty;
    }

    /// <summary>Gets cabinets directly assigned to an element ordered by project sort order.</summary>
    public ImmutableArray<DbAsuCabinet> CabinetsOf(int elementId)
    {
        return _entries.TryGetValue(elementId, out var entry)
            ? entry.Cabinets
            : ImmutableArray<DbAsuCabinet>.Empty;
    }

    /// <summary>Gets cabinet devices that belong to the specified cabinet.</summary>
    public ImmutableArray<DbAsuCabinetDevice> DevicesIn(int cabinetId)
    {
        return _cabinets.TryGetValue(cabinetId, out var entry)
            ? entry.Devices
            : ImmutableArray<DbAsuCabinetDevice>.Empty;
    }

    /// <summary>Gets cabinet devices directly assigned through cabinets of an element.</summary>
    public ImmutableArray<DbAsuCabinetDevice> CabinetDevicesOf(int elementId)
    {
        // Devices are grouped cabinet by cabinet in cabinet sort order, and each group is in
        // device sort order.
        return CabinetsOf(elementId)
            .SelectMany(cabinet => DevicesIn(cabinet.DbId))
            .ToImmutableArray();
    }

    /// <summary>Gets cabinet placements ordered by project sort order.</summary>
    public ImmutableArray<DbAsuCabinetPlacement> PlacementsIn(int cabinetId)
    {
        return _cabinets.TryGetValue(cabinetId, out var entry)
            ? entry.Placements
            : ImmutableArray<DbAsuCabinetPlacement>.Empty;
    }

    /// <summary>
    /// Gets the per-unit device row of the unit <paramref name="unitId"/> of the node <paramref name="nodeId"/>;
    /// null when the unit has none.
    /// </summary>
    public DbAsuNodeDevice? NodeDeviceOf(int nodeId, int unitId)
    {
        return _nodeDevices.TryGetValue((nodeId, unitId), out var row) ? row : null;
    }

    private ImmutableArray<DbAsuSystemElement> ElementsFrom(ImmutableArray<DbAsuSystemElement> roots)
    {
        var result = ImmutableArray.CreateBuilder<DbAsuSystemElement>();
        // Roots and children are pushed in reverse so they pop in sort order, giving a pre-order
        // walk where a parent comes before its children.
        var stack = new Stack<DbAsuSystemElement>(roots.Reverse());
        // Identifiers already walked, so a parent chain that loops back on itself ends.
        var visited = new HashSet<int>();
        while (stack.Count > 0)
        {
            var element = stack.Pop();
            if (!visited.Add(element.DbId))
            {
                continue;
            }

            result.Add(element);
            foreach (var child in ChildrenOf(element.DbId).Reverse())
            {
                stack.Push(child);
            }
        }

        return result.ToImmutable();
    }

    private ImmutableArray<DbAsuNodeInstance> NodesUnder(ImmutableArray<DbAsuSystemElement> roots)
    {
        var result = ImmutableArray.CreateBuilder<DbAsuNodeInstance>();
        // Each element is pushed once to expand and, below its children, once more to emit its own
        // nodes. This yields descendants first: for root A with child B, B's nodes come before
        // A's.
        var stack = new Stack<(DbAsuSystemElement Element, bool Emit)>(roots.Reverse().Select(root => (root, false)));
        // Identifiers already expanded, so a parent chain that loops back on itself ends.
        var visited = new HashSet<int>();
        while (stack.Count > 0)
        {
            var (element, emit) = stack.Pop();
            if (emit)
            {
                result.AddRange(NodesOf(element.DbId));
                continue;
            }

            if (!visited.Add(element.DbId))
            {
                continue;
            }

            // Pushed before the children so it pops only after the whole subtree has been emitted.
            stack.Push((element, true));
            foreach (var child in ChildrenOf(element.DbId).Reverse())
            {
                stack.Push((child, false));
            }
        }

        return result.ToImmutable();
    }

    private readonly record struct Entry(
        DbAsuSystemElement Element,
        ImmutableArray<DbAsuSystemElement> Children,
        ImmutableArray<DbAsuNodeInstance> Nodes,
        ImmutableArray<DbAsuCabinet> Cabinets);

    private readonly record struct CabinetEntry(
        DbAsuCabinet Cabinet,
        ImmutableArray<DbAsuCabinetDevice> Devices,
        ImmutableArray<DbAsuCabinetPlacement> Placements);
}
