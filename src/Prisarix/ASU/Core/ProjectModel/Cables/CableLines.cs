/*
 * Builds one cable line for each port of the controllers and modules in the cabinets the layout
 * has placed. The constructor indexes everything the walk needs: each cabinet's point and layout
 * order, the existing line and cable rows by key, the point of each linked controller, and the
 * device links grouped by their head port. Of checks its arguments, builds the device network and
 * runs the walk to the end, and PortLines visits each placed cabinet and each port owner in it.
 * Step and ElementOf turn consecutive points into spans and choose the system element each span
 * belongs to.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// Builds the cable lines for the ports of the controllers and modules placed in cabinets.
/// </summary>
internal sealed partial class CableLines
{
    private readonly AsuPlaceables _placeables;
    private readonly CabinetLayout _layout;

    /// <summary>
    /// Keyed by cabinet DbId; Order is the cabinet's index in Layout.Cabinets, which ElementOf uses
    /// to break ties between two cabinet ends.
    /// </summary>
    private readonly ConstantDictionary<int, (CablePoint Place, int Order)> _cabinets;

    /// <summary>
    /// Rows whose key function returns null are left out of both indexes, as ByKey does.
    /// </summary>
    private readonly ConstantDictionary<CableLineKey, DbAsuCableLine> _lineRows;
    private readonly ConstantDictionary<CableSpanKey, DbAsuCable> _cableRows;

    private readonly ConstantDictionary<NetworkKey, CablePoint> _linkedDevices;

    /// <summary>
    /// Each link is filed under the line key of its head port, paired with the device at the other
    /// end; a port with several links has several entries, and a port with none reads back as an
    /// empty sequence.
    /// </summary>
    private readonly ILookup<CableLineKey, (DbAsuDeviceLink Row, NetworkKey Device)> _links;

    private CableLines(
        ProjectTree Tree,
        CabinetLayout Layout,
        AsuPlaceables Placeables,
        DeviceNetwork Network)
    {
        _placeables = Placeables;
        _layout = Layout;
        _cabinets = CabinetsOf(Layout);

        _lineRows = ByKey(Tree.CableLines, CableLineKey.Of);
        _cableRows = ByKey(Tree.Cables, CableSpanKey.Of);
        // LinkedDevicesOf is an instance method that reads _placeables through PlaceOf, so it must
        // run after _placeables is assigned.
        _linkedDevices = LinkedDevicesOf(Layout);

        // HeadOf picks the end whose port owns the line; OtherThan then gives the far device that
        // the line runs to.
        _links = Network.Links
            .Select(link => (Link: link, Head: Network.HeadOf(link)))
            .ToLookup(
                entry => CableLineKey.OfPort(entry.Head),
                entry => (entry.Link.Row, entry.Link.OtherThan(entry.Head.Device).Device));
    }

    public static ImmutableArray<CableLine> Of(ProjectTree tree, CabinetLayout layout, AsuPlaceables placeables)
    {
        Guard.ThrowIf.Argument.IsNull(tree, nameof(tree));
        Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));
        Guard.ThrowIf.Argument.IsNull(placeables, nameof(placeables));

        var Lines = new CableLines(tree, layout, placeables, DeviceNetwork.Of(layout, tree.DeviceLinks));

        // PortLines is lazy, so copying it into the array builds every line here, while the
        // indexes are in place.
        return ImmutableArray.ToImmutableArray(Lines.PortLines(layout));
    }

    private static ConstantDictionary<int, (CablePoint Place, int Order)> CabinetsOf(CabinetLayout Layout)
    {
        var Builder = ConstantDictionary.CreateBuilder<int, (CablePoint Place, int Order)>();

        // The loop index becomes the cabinet's order; with cabinets A then B, A gets 0 and B gets
        // 1.
        for (var Index = 0; Index < Layout.Cabinets.Length; Index++)
        {
            var Contents = Layout.Cabinets[Index];

            Builder.TryAdd(
                Contents.Cabinet.DbId,
                (new CablePoint(AsuSpatialKeys.Of(Contents.Cabinet), Contents.Cabinet.Position, Contents.Element), Index));
        }

        return Builder.MoveToConstant();
    }

    /// <summary>Indexes the rows by their key; a row without a key is left out.</summary>
    private static ConstantDictionary<TKey, TRow> ByKey<TKey, TRow>(ImmutableArray<TRow> Rows, Func<TRow, TKey?> KeyOf)
        where TKey : struct
    {
        var Builder = ConstantDictionary.CreateBuilder<TKey, TRow>();

        foreach (var Row in Rows)
        {
            // KeyOf is called once per row, and its result is both tested and used.
            if (KeyOf(Row) is var Key && Key is not null)
            {
                Builder.TryAdd(Key.Value, Row);
            }
        }

        return Builder.MoveToConstant();
    }

    /// <summary>
    /// The point of every controller in a placed cabinet: a node controller's own placeable
    /// where it has one, otherwise the cabinet.
    /// </summary>
    private ConstantDictionary<NetworkKey, CablePoint> LinkedDevicesOf(CabinetLayout Layout)
    {
        var Builder = ConstantDictionary.CreateBuilder<NetworkKey, CablePoint>();

        foreach (var Contents in Layout.Cabinets)
        {
            // A cabinet without a point adds none of its controllers, so links to them find no
            // point.
            if (CabinetPoint(Contents.Cabinet) is not { } Cell)
            {
                continue;
            }

            foreach (var Node in Contents.NodeControllers)
            {
                // A node controller with a placeable of its own is reached there; otherwise it
                // falls back to the cabinet cell.
                Builder.TryAdd(NetworkKey.Of(Node.Node, Node.Unit), PlaceOf(Node.Node, Node.Unit) ?? Cell);
            }

            foreach (var Project in Contents.ProjectControllers)
            {
                Builder.TryAdd(NetworkKey.Of(Project.Row), Cell);
            }
        }

        return Builder.MoveToConstant();
    }

    /// <summary>One line for every port of every controller placed in a cabinet.</summary>
    private IEnumerable<CableLine> PortLines(CabinetLayout Layout)
    {
        foreach (var Contents in Layout.Cabinets)
        {
            // A cabinet the layout never placed has no point to walk to.
            if (CabinetPoint(Contents.Cabinet) is not { } Cabinet)
            {
                continue;
            }

            foreach (var Owner in PortOwnersIn(Contents))
            {
                foreach (var Port in Owner.Fill.Ports)
                {
                    // PortLine can return null for a port, and such a port yields no line.
                    if (PortLine(Cabinet, Owner, Port) is { } Line)
                    {
                        yield return Line;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds a span from one point to the next unless both lie in the same place, and
    /// returns the point reached.
    /// </summary>
    private CablePoint Step(ImmutableArray<CableSpan>.Builder Spans, CableSpanKey Key, CablePoint From, CablePoint To)
    {
        // Two points in the same place add no span, but To is still returned, so the walk goes on
        // from it.
        if (To.Place != From.Place)
        {
            Spans.Add(new CableSpan(Key, From, To, ManualOf(Key), ElementOf(From, To)));
        }

        return To;
    }

    /// <summary>
    /// The element a span belongs to: the end that is not a cabinet, or between two
    /// cabinets the one that comes first in the layout.
    /// </summary>
    private DbAsuSystemElement ElementOf(CablePoint From, CablePoint To)
    {
        if (!To.IsCabinet)
        {
            return To.Element;
        }

        if (!From.IsCabinet)
        {
            return From.Element;
        }

        // Example: From in cabinet order 2 and To in order 0 gives 2 > 0, so To's element is used;
        // a cabinet missing from the layout counts as int.MaxValue and loses to any known one.
        return OrderOf(From) > OrderOf(To) ? To.Element : From.Element;
    }

    /// <summary>
    /// Place.Id is looked up against the cabinet DbIds stored by CabinetsOf.
    /// </summary>
    private int OrderOf(CablePoint Cabinet)
        => _cabinets.TryGetValue(Cabinet.Place.Id, out var Entry) ? Entry.Order : int.MaxValue;

    private CablePoint? PlaceOf(DbAsuNodeInstance Node, DbAsuNodeTemplateUnit Unit)
    {
        var Key = AsuSpatialKeys.Of(Node, Unit);

        // With no placeable under the node's spatial key, there is no point; LinkedDevicesOf then
        // uses the cabinet.
        if (_placeables.Find(Key) is not { } Placeable)
        {
            return null;
        }

        return new CablePoint(Key, Placeable.Label, Placeable.TreeElementOf());
    }

    private CablePoint? MountedPoint(DeviceKey Device)
    {
        // A device the layout does not show as mounted in a cabinet has no point.
        if (_layout.MountedIn(Device) is not { } Contents)
        {
            return null;
        }

        return CabinetPoint(Contents.Cabinet);
    }

    private CablePoint? CabinetOf(DbAsuNodeInstance Node)
    {
        // A node with no cabinet has no point.
        if (Node.Cabinet is not { } Cabinet)
        {
            return null;
        }

        return CabinetPoint(Cabinet);
    }

    /// <summary>Every controller and module of the cabinet that owns ports.</summary>
    private static IEnumerable<PortOwner> PortOwnersIn(CabinetContents Contents)
    {
        // Owners come in this order: each node controller followed by its modules, then each
        // project controller followed by its modules.
        foreach (var Controller in Contents.NodeControllers)
        {
            // The node and unit are copied to locals so the key lambda captures them rather than
            // the loop's controller.
            var Node = Controller.Node;
            var Unit = Controller.Unit;

            yield return new PortOwner(
                Controller.Fill,
                Controller.Marking,
                Controller.Device,
                Index => CableLineKey.OfPort(Node, Unit, Index));

            foreach (var Module in Controller.Modules)
            {
                yield return new PortOwner(
                    Module.Fill,
                    Module.Marking,
                    Module.Device,
                    Index => CableLineKey.OfPort(Module.Node, Module.Unit, Index));
            }
        }

        foreach (var Project in Contents.ProjectControllers)
        {
            // Project owners go through PortOwner.Of, which throws on a null fill, marking or row;
            // node owners are built directly without these checks.
            yield return PortOwner.Of(Project.Fill, Project.Marking, Project.Row);

            foreach (var Module in Project.Modules)
            {
                yield return PortOwner.Of(Module.Fill, Module.Marking, Module.Row);
            }
        }
    }

    /// <summary>The title of a port: the prefix, the device name in brackets when there is one, and the port.</summary>
    private static string TitleOf(string Prefix, IDbObject? Device, string Port)
    {
        // A null device, or a name that is empty after trimming, drops the brackets: prefix X1,
        // device " Pump " and port 3 give "X1 (Pump): 3", while no name gives "X1: 3".
        var Name = Device?.DbName.Trim() ?? string.Empty;

        return Name.Length == 0 ? $"{Prefix}: {Port}" : $"{Prefix} ({Name}): {Port}";
    }

    /// <summary>A controller or module whose ports get cable lines.</summary>
    private readonly record struct PortOwner(
        ControllerFill Fill,
        string Marking,
        IDbObject Device,
        Func<int, CableLineKey> KeyOf)
    {
        public static PortOwner Of(ControllerFill fill, string marking, DbAsuCabinetDevice row)
        {
            Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
            Guard.ThrowIf.Argument.IsNull(marking, nameof(marking));
            Guard.ThrowIf.Argument.IsNull(row, nameof(row));

            // The device shown in titles is the row's catalog device, and the port key is built
            // from the row itself.
            return new PortOwner(fill, marking, row.CatalogDevice, Index => CableLineKey.OfPort(row, Index));
        }
    }
}
