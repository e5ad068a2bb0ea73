using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.Core.ProjectModel.Systems;

/// <summary>
/// Writes copies of the taken <see cref="Branch"/> objects into a project store.
/// </summary>
/// <remarks>
/// It returns the copies as <see cref="Branch"/> objects bound to that store.
/// </remarks>
internal sealed class BranchCopy
{
    /// <summary>
    /// The tree of the project, where the objects are taken from.
    /// </summary>
    private readonly ProjectTree _tree;

    /// <summary>
    /// The store of the project, where the copies are written into.
    /// </summary>
    private readonly IProjectStore _store;

    /// <summary>
    /// The positions of the copies, under their owners.
    /// </summary>
    private readonly BranchPlacement _placement;

    /// <summary>
    /// The copies of the system branch elements, by the ids of the originals.
    /// </summary>
    private readonly Dictionary<int, DbAsuSystemElement> _elements = new Dictionary<int, DbAsuSystemElement>();

    /// <summary>
    /// The copies of the cabinets, by the ids of the originals.
    /// </summary>
    private readonly Dictionary<int, DbAsuCabinet> _cabinets = new Dictionary<int, DbAsuCabinet>();

    /// <summary>
    /// The copies of the cabinet devices, by the ids of the originals.
    /// </summary>
    private readonly Dictionary<int, DbAsuCabinetDevice> _devices = new Dictionary<int, DbAsuCabinetDevice>();

    /// <summary>
    /// The copies of the nodes, by the ids of the originals.
    /// </summary>
    private readonly Dictionary<int, DbAsuNodeInstance> _nodes = new Dictionary<int, DbAsuNodeInstance>();

    /// <summary>
    /// The signal actions and their new objects.
    /// </summary>
    private readonly Dictionary<int, DbAsuSignalAction> _actions = new Dictionary<int, DbAsuSignalAction>();

    /// <summary>
    /// The placements and their new objects.
    /// </summary>
    private readonly Dictionary<int, DbAsuCabinetPlacement> _placements = new Dictionary<int, DbAsuCabinetPlacement>();

    /// <summary>
    /// The device links and their new objects.
    /// </summary>
    private readonly Dictionary<int, DbAsuDeviceLink> _links = new Dictionary<int, DbAsuDeviceLink>();

    /// <summary>
    /// Initializes a new instance of the <see cref="BranchCopy"/> class.
    /// </summary>
    /// <param name="tree">A tree of the project, where the objects are taken from.</param>
    /// <param name="store">A store of the project, where the copies are written into.</param>
    /// <param name="placement">The positions of the copies, under their owners.</param>
    private BranchCopy(ProjectTree tree, IProjectStore store, BranchPlacement placement)
    {
        _tree = tree;
        _store = store;
        _placement = placement;
    }

    /// <summary>
    /// Copies the branches into a store, and returns the copies.
    /// </summary>
    /// <param name="tree">The tree of the project, where the objects are taken from.</param>
    /// <param name="store">The store of the project, where the copies are written into.</param>
    /// <param name="branches">The branches to copy.</param>
    /// <param name="placement">The positions of the copies, under their owners.</param>
    /// <returns>The copies of the <paramref name="branches"/>.</returns>
    public static ImmutableArray<Branch> Run(
        ProjectTree tree,
        IProjectStore store,
        ImmutableArray<Branch> branches,
        BranchPlacement placement
    )
    {
        Guard.ThrowIf.Argument.IsNull(tree, nameof(tree));
        Guard.ThrowIf.Argument.IsNull(store, nameof(store));
        Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));

        var contents = new BranchContents();
        foreach (var branch in branches)
        {
            // Every branch adds its objects to one shared contents, so objects that several
            // branches share are copied once.
            branch.Gather(tree, contents);
        }

        var copy = new BranchCopy(tree, store, placement);
        // All copies are written first. CopyIn then reads them back through ElementOf and NodeOf.
        copy.Write(contents);

        // The results come in the same order as the branches passed in.
        return branches.Select(branch => branch.CopyIn(copy)).ToImmutableArray();
    }

    /// <summary>
    /// Returns the copy of the <paramref name="element"/> of the project under assembly.
    /// </summary>
    /// <param name="element">The system branch element to copy.</param>
    /// <returns>The copy of the <paramref name="element"/>.</returns>
    public DbAsuSystemElement ElementOf(DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element, nameof(element));

        // Throws KeyNotFoundException when the element was not copied.
        return _elements[element.DbId];
    }

    /// <summary>
    /// Returns the copy of the <paramref name="node"/> of the project under assembly.
    /// </summary>
    /// <param name="node">The node instance to copy.</param>
    /// <returns>The copy of the <paramref name="node"/>.</returns>
    public DbAsuNodeInstance NodeOf(DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));

        // Throws KeyNotFoundException when the node was not copied.
        return _nodes[node.DbId];
    }

    /// <summary>
    /// Writes the <paramref name="contents"/> of the branches into the store.
    /// </summary>
    /// <param name="contents">The owned objects to copy.</param>
    private void Write(BranchContents contents)
    {
        foreach (var element in contents.Elements)
        {
            CopyElement(element);
        }

        // All cabinet positions of the tree count as used, so NumberedCopy picks positions that
        // clash with none of them. It gets the list as a collection, so it can take in each new
        // position and keep the copies of this run apart too.
        var positions = _tree.Cabinets.Select(cabinet => cabinet.Position).ToList();
        foreach (var cabinet in contents.Cabinets)
        {
            CopyCabinet(cabinet, positions);
        }

        // Devices without a host (HostId 0) sort first, since false orders before true, so a
        // hosted device finds its host's copy in _devices. A host that is not copied, or that is
        // itself hosted and comes later, leaves the copy without a host.
        foreach (var device in _tree.Devices.Where(device => Holds(_cabinets, device.Cabinet)).OrderBy(device => device.HostId != 0))
        {
            CopyDevice(device);
        }

        // The same goes for the node instance names. Every name in the tree counts as used.
        var names = _tree.Nodes.Select(node => node.InstanceName).ToList();
        foreach (var node in contents.Nodes)
        {
            CopyNode(node, names);
        }

        // Signal texts, actions, parts, node devices and links depend on the node copies, so they
        // come after CopyNode. Actions have to be in _actions before StaysInCopy tests the
        // placements.
        foreach (var text in _tree.SignalTexts.Where(text => Holds(_nodes, text.Node)))
        {
            CopySignalText(text);
        }

        foreach (var action in _tree.SignalActions.Where(action => Holds(_nodes, action.Node)))
        {
            CopySignalAction(action);
        }

        foreach (var part in _tree.NodeParts.Where(part => Holds(_nodes, part.Node)))
        {
            CopyNodePart(part);
        }

        foreach (var device in _tree.NodeDevices.Where(device => Holds(_nodes, device.Node)))
        {
            CopyNodeDevice(device);
        }

        // A signal link needs both its node and its controller device in the copy.
        foreach (var link in _tree.SignalLinks.Where(link => Holds(_nodes, link.Node) && Holds(_devices, link.Controller)))
        {
            CopySignalLink(link);
        }

        // Placements without a rail (RailId 0) are copied first, so a placement on a rail finds
        // the rail's copy in _placements. A rail left out of the copy makes the placement lose its
        // rail.
        foreach (var part in _tree.Placements.Where(StaysInCopy).OrderBy(part => part.RailId != 0))
        {
            CopyPlacement(part);
        }

        // A link end with a device counts only through that device; the node is tested only when
        // the end has no device. Both ends have to be in the copy, or the link is left out.
        foreach (var link in _tree.DeviceLinks.Where(link => HoldsEnd(link.FirstDevice, link.FirstNode) && HoldsEnd(link.SecondDevice, link.SecondNode)))
        {
            CopyDeviceLink(link);
        }

        // A cable line is copied when any one of its device, node or link is copied. References
        // that are not copied become null in the copy.
        foreach (var line in _tree.CableLines.Where(line => Holds(_devices, line.Device) || Holds(_nodes, line.Node) || Holds(_links, line.Link)))
        {
            CopyCableLine(line);
        }
    }

    /// <summary>
    /// Writes the copy of the <paramref name="element"/>.
    /// </summary>
    /// <param name="element">The system branch element to copy.</param>
    private void CopyElement(DbAsuSystemElement element)
    {
        // Elements come in the order of contents.Elements, so a parent must come before its
        // children to be found here. An element whose parent is not copied counts as a top element
        // and goes under the target.
        var parent = _elements.GetValueOrDefault(element.ParentElementId);
        // Only top elements get a fresh code and the next order under the target. Children keep
        // their code and order, because their new parent is itself a new copy.
        var code = parent is null ? _placement.CodeFor(element.Kind, element.Code) : element.Code;
        var sortOrder = parent is null ? _placement.NextElementOrder() : element.SortOrder;

        _elements[element.DbId] = _store.Add<DbAsuSystemElement>(row =>
        {
            row.Kind = element.Kind;
            row.Code = code;
            row.Title = element.Title;
            row.ParentElementId = parent?.DbId ?? _placement.Target.DbId;
            row.SortOrder = sortOrder;
        });
    }

    /// <summary>
    /// Writes the copy of the <paramref name="cabinet"/>.
    /// </summary>
    /// <param name="cabinet">The cabinet to copy.</param>
    /// <param name="positions">The used cabinet positions.</param>
    private void CopyCabinet(DbAsuCabinet cabinet, ICollection<string> positions)
    {
        var element = CopyOf(_elements, cabinet.Element);
        // The mark kind depends on whether the cabinet's element is copied too. When it is not,
        // the copy gets no element.
        var position = NumberedCopy.Of(cabinet, _placement.CabinetMark(element is not null), positions);

        _cabinets[cabinet.DbId] = _store.Add<DbAsuCabinet>(row =>
        {
            position.ApplyTo(row);
            row.Element = element;
            row.SortOrder = cabinet.SortOrder;
            CopyReference(cabinet, row);
            row.PlateWidth = cabinet.PlateWidth;
            row.PlateHeight = cabinet.PlateHeight;
            row.UnitNumbering = cabinet.UnitNumbering;
            row.ExcludedFromSpecification = cabinet.ExcludedFromSpecification;
        });
    }

    /// <summary>
    /// Writes the copy of the <paramref name="device"/>.
    /// </summary>
    /// <param name="device">The cabinet device to copy.</param>
    private void CopyDevice(DbAsuCabinetDevice device)
    {
        // A host that is not in the copy gives HostId 0 and HostPortId 0, so the copy never points
        // at a device of the source.
        var host = device.HostId == 0 ? null : _devices.GetValueOrDefault(device.HostId);
        var cabinet = CopyOf(_cabinets, device.Cabinet);
        // Only devices marked by a mask get a new mark; the others keep no stored mark. The mark
        // depends on whether the copied cabinet belongs to a system element, and on the kind of
        // the catalog device.
        var mark = StoredMarks.IsByMask(device) ? _placement.CabinetDeviceMark(cabinet?.Element is not null, CabinetDeviceKind.For(device.CatalogDevice)) : null;

        _devices[device.DbId] = _store.Add<DbAsuCabinetDevice>(row =>
        {
            row.Position = device.Position;

            if (mark is not null)
            {
                StoredMarks.Assign(row, mark, device.MarkNumber);
            }

            CopyReference(device, row);
            row.Cabinet = cabinet;
            row.SortOrder = device.SortOrder;
            row.HostId = host?.DbId ?? 0;
            row.HostPortId = host is null ? 0 : device.HostPortId;
            row.ExcludedFromSpecification = device.ExcludedFromSpecification;
        });
    }

    /// <summary>
    /// Writes the copy of the <paramref name="node"/>.
    /// </summary>
    /// <param name="node">The node instance to copy.</param>
    /// <param name="names">The used instance names.</param>
    private void CopyNode(DbAsuNodeInstance node, ICollection<string> names)
    {
        var name = NumberedCopy.Of(node, _placement.NodeMark(node), names);
        var element = CopyOf(_elements, node.Element);
        // A node whose element is not copied goes under the target with the next free order. A
        // node whose element is copied keeps its order.
        var sortOrder = element is null ? _placement.NextNodeOrder() : node.SortOrder;

        _nodes[node.DbId] = _store.Add<DbAsuNodeInstance>(row =>
        {
            name.ApplyTo(row);
            row.Template = node.Template;
            // With no copied element, the target is the owner.
            row.Element = element ?? _placement.Target;
            // When the cabinet is not copied, this is null, so the node copy is in no cabinet.
            row.Cabinet = CopyOf(_cabinets, node.Cabinet);
            row.SortOrder = sortOrder;
            CopyReference(node, row);
            row.Installation = node.Installation;
            row.ExcludedFromSpecification = node.ExcludedFromSpecification;
        });
    }

    /// <summary>
    /// Writes the copy of the <paramref name="text"/>.
    /// </summary>
    /// <param name="text">The signal text to copy.</param>
    private void CopySignalText(DbAsuSignalText text)
    {
        _store.Add<DbAsuSignalText>(row =>
        {
            row.Node = CopyOf(_nodes, text.Node);
            row.UnitId = text.UnitId;
            row.TrainId = text.TrainId;
            row.TakeText(text.ToSignalText());
        });
    }

    /// <summary>
    /// Writes the copy of the <paramref name="action"/>.
    /// </summary>
    /// <param name="action">The signal action to copy.</param>
    private void CopySignalAction(DbAsuSignalAction action)
    {
        _actions[action.DbId] = _store.Add<DbAsuSignalAction>(row =>
        {
            row.Node = CopyOf(_nodes, action.Node);
            row.UnitId = action.UnitId;
            row.TrainId = action.TrainId;
            row.SortOrder = action.SortOrder;
            row.ActionType = action.ActionType;
            row.Designation = action.Designation;
            CopyReference(action, row);
            row.Installation = action.Installation;
            row.ExcludedFromSpecification = action.ExcludedFromSpecification;
        });
    }

    /// <summary>
    /// Writes the copy of the <paramref name="part"/>.
    /// </summary>
    /// <param name="part">The node part to copy.</param>
    private void CopyNodePart(DbAsuNodePart part)
    {
        _store.Add<DbAsuNodePart>(row =>
        {
            row.Node = CopyOf(_nodes, part.Node);
            row.Kind = part.Kind;
            CopyReference(part, row);
        });
    }

    /// <summary>
    /// Writes the copy of the <paramref name="device"/>.
    /// </summary>
    /// <param name="device">The node device to copy.</param>
    private void CopyNodeDevice(DbAsuNodeDevice device)
    {
        _store.Add<DbAsuNodeDevice>(row =>
        {
            row.Node = CopyOf(_nodes, device.Node);
            row.UnitId = device.UnitId;
            row.ExcludedFromSpecification = device.ExcludedFromSpecification;
        });
    }

    /// <summary>
    /// Writes the copy of the <paramref name="link"/>.
    /// </summary>
    /// <param name="link">The signal link to copy.</param>
    private void CopySignalLink(DbAsuSignalLink link)
    {
        _store.Add<DbAsuSignalLink>(row =>
        {
            row.Node = CopyOf(_nodes, link.Node);
            row.UnitId = link.UnitId;
            row.TrainId = link.TrainId;
            row.Controller = CopyOf(_devices, link.Controller);
            row.PortId = link.PortId;
            row.SortOrder = link.SortOrder;
        });
    }

    /// <summary>
    /// Gets a value indicating whether the <paramref name="part"/> stays in the copy.
    /// </summary>
    /// <param name="part">The placement to test.</param>
    /// <returns>
    /// <see langword="true"/> when the cabinet holds the part, and the part holds nothing but the
    /// owned objects; otherwise, <see langword="false"/>.
    /// </returns>
    private bool StaysInCopy(DbAsuCabinetPlacement part)
    {
        // The cabinet has to be copied, and each device, node or action the placement points at
        // has to be copied too. A null reference does not block it.
        return Holds(_cabinets, part.Cabinet)
            && (part.Device is null || Holds(_devices, part.Device))
            && (part.Node is null || Holds(_nodes, part.Node))
            && (part.Action is null || Holds(_actions, part.Action));
    }

    /// <summary>
    /// Writes the copy of the <paramref name="part"/>.
    /// </summary>
    /// <param name="part">The placement to copy.</param>
    private void CopyPlacement(DbAsuCabinetPlacement part)
    {
        // A rail id of 0 means no rail. A rail that was not copied also gives 0.
        var rail = part.RailId == 0 ? null : _placements.GetValueOrDefault(part.RailId);

        _placements[part.DbId] = _store.Add<DbAsuCabinetPlacement>(row =>
        {
            row.Cabinet = CopyOf(_cabinets, part.Cabinet);
            row.Kind = part.Kind;
            row.Surface = part.Surface;
            row.Device = CopyOf(_devices, part.Device);
            row.Node = CopyOf(_nodes, part.Node);
            row.UnitId = part.UnitId;
            row.Action = CopyOf(_actions, part.Action);
            CopyReference(part, row);
            row.RailId = rail?.DbId ?? 0;
            row.X = part.X;
            row.Y = part.Y;
            row.RackUnit = part.RackUnit;
            row.DepthShift = part.DepthShift;
            row.Length = part.Length;
            row.Vertical = part.Vertical;
            row.SortOrder = part.SortOrder;
            row.ExcludedFromSpecification = part.ExcludedFromSpecification;
        });
    }

    /// <summary>
    /// Gets a value indicating whether the end of a link given by the <paramref name="device"/>
    /// or the <paramref name="node"/> is in the copy.
    /// </summary>
    /// <param name="device">The device end of a link, or <see langword="null"/>.</param>
    /// <param name="node">The node end of the link.</param>
    /// <returns>
    /// <see langword="true"/> when the <paramref name="device"/> is in the copy, or, with no device,
    /// the <paramref name="node"/> is in the copy; otherwise, <see langword="false"/>.
    /// </returns>
    private bool HoldsEnd(IDbIdProvider? device, IDbIdProvider node)
    {
        // The device is the end when it is present; otherwise the node is.
        return device is null ? Holds(_nodes, node) : Holds(_devices, device);
    }

    /// <summary>
    /// Writes the copy of the <paramref name="link"/>.
    /// </summary>
    /// <param name="link">The device link to copy.</param>
    private void CopyDeviceLink(DbAsuDeviceLink link)
    {
        _links[link.DbId] = _store.Add<DbAsuDeviceLink>(row =>
        {
            row.FirstDevice = CopyOf(_devices, link.FirstDevice);
            row.FirstNode = CopyOf(_nodes, link.FirstNode);
            row.FirstUnitId = link.FirstUnitId;
            row.FirstSlotId = link.FirstSlotId;
            row.SecondDevice = CopyOf(_devices, link.SecondDevice);
            row.SecondNode = CopyOf(_nodes, link.SecondNode);
            row.SecondUnitId = link.SecondUnitId;
            row.SecondSlotId = link.SecondSlotId;
        });
    }

    /// <summary>
    /// Writes the copy of the <paramref name="line"/>.
    /// </summary>
    /// <param name="line">The cable line to copy.</param>
    private void CopyCableLine(DbAsuCableLine line)
    {
        _store.Add<DbAsuCableLine>(row =>
        {
            row.Device = CopyOf(_devices, line.Device);
            row.Node = CopyOf(_nodes, line.Node);
            row.UnitId = line.UnitId;
            row.Link = CopyOf(_links, line.Link);
            row.PortId = line.PortId;
            CopyReference(line, row);
            row.ExcludedFromSpecification = line.ExcludedFromSpecification;
        });
    }

    /// <summary>
    /// Copies a catalog reference of a row.
    /// </summary>
    /// <param name="from">The reference to copy.</param>
    /// <param name="to">The row holding the copy.</param>
    private static void CopyReference(ICatalogReference from, ICatalogReference to)
    {
        to.CatalogTable = from.CatalogTable;
        to.CatalogId = from.CatalogId;
        to.CatalogObject = from.CatalogObject;
    }

    /// <summary>
    /// Returns the copy of a row.
    /// </summary>
    /// <typeparam name="T">The type of the copies.</typeparam>
    /// <param name="copies">The copies of the rows of the type.</param>
    /// <param name="row">The row to look up, or <see langword="null"/>.</param>
    /// <returns>The copy of the <paramref name="row"/>, or <see langword="null"/>.</returns>
    private static T? CopyOf<T>(IReadOnlyDictionary<int, T> copies, IDbIdProvider? row)
        where T : class
    {
        // Gives null both for a null row and for a row that was not copied.
        return row is not null && copies.TryGetValue(row.DbId, out var copy) ? copy : null;
    }

    /// <summary>
    /// Gets a value indicating whether the copies hold a row.
    /// </summary>
    /// <typeparam name="T">The type of the copies.</typeparam>
    /// <param name="copies">The copies of the rows of the type.</param>
    /// <param name="row">The row to look up, or <see langword="null"/>.</param>
    /// <returns>
    /// <see langword="true"/> when the copies hold the <paramref name="row"/>; otherwise, <see langword="false"/>.
    /// </returns>
    private static bool Holds<T>(IReadOnlyDictionary<int, T> copies, IDbIdProvider? row)
        where T : class
    {
        // Gives false for a null row.
        return row is not null && copies.ContainsKey(row.DbId);
    }
}
