using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

public sealed class CabinetDevices
{
    private readonly IProjectStore _store;
    private readonly ProjectTreeCache _tree;
    private readonly CabinetLayoutCache _layouts;
    private readonly ProjectMarksCache _marks;

    internal CabinetDevices(IProjectStore store, ProjectTreeCache tree, CabinetLayoutCache layouts, ProjectMarksCache marks)
    {
        ThrowIf.Argument.IsNull(store);
        ThrowIf.Argument.IsNull(tree);
        ThrowIf.Argument.IsNull(layouts);
        ThrowIf.Argument.IsNull(marks);
        _store = store;
        _tree = tree;
        _layouts = layouts;
        _marks = marks;
    }

    /// <summary>Devices mounted in the cabinet, controllers and the modules they host alike.</summary>
    public ImmutableArray<DbAsuCabinetDevice> DevicesOf(DbAsuCabinet cabinet)
    {
        ThrowIf.Argument.IsNull(cabinet);
        return _tree.Current.DevicesIn(cabinet.DbId);
    }

    /// <summary>Devices mounted in every cabinet of the system element.</summary>
    public ImmutableArray<DbAsuCabinetDevice> DevicesOf(DbAsuSystemElement element)
    {
        ThrowIf.Argument.IsNull(element);
        return _tree.Current.CabinetDevicesOf(element.DbId);
    }

    /// <summary>Adds a controller to the cabinet.</summary>
    public DbAsuCabinetDevice AddController(DbAsuCabinet cabinet, DbOpsController device)
    {
        ThrowIf.Argument.IsNull(cabinet);
        ThrowIf.Argument.IsNull(device);
        return Put(cabinet, device, null);
    }

    /// <summary>
    ///     A device that works on its own goes straight into the cabinet. Null when the device is not one the
    ///     cabinet takes.
    /// </summary>
    public DbAsuCabinetDevice? AddStanding(DbAsuCabinet cabinet, DbOpsDevice device)
    {
        ThrowIf.Argument.IsNull(cabinet);
        ThrowIf.Argument.IsNull(device);
        if (!CabinetKind.Instance.TakesDevice(device))
        {
            return null;
        }

        return Put(cabinet, device, null);
    }

    /// <summary>
    ///     Adds a module to a controller, on the first port of the controller's layout that fits it. Null when the
    ///     controller has no cabinet, keeps no layout or has no port for the module.
    /// </summary>
    public DbAsuCabinetDevice? AddModule(DbAsuCabinetDevice controller, DbOpsDevice module)
    {
        ThrowIf.Argument.IsNull(controller);
        ThrowIf.Argument.IsNull(module);
        var cabinet = controller.Cabinet;
        // Only the first port the layout offers for the module is used; no port, no layout or no
        // cabinet gives null.
        var port = LayoutOf(controller)?.PortsFor(module).FirstOrDefault();
        return cabinet is null || port is null
            ? null
            : Put(cabinet, module, row =>
            {
                row.HostId = controller.DbId;
                row.HostPortId = port.TrainId;
            });
    }

    /// <summary>The place for modules on the controller, or null when it takes none.</summary>
    public IModulePlace? PlaceOn(DbAsuCabinetDevice controller)
    {
        ThrowIf.Argument.IsNull(controller);
        return controller.TakesModules() ? new ControllerModulePlace(this, controller) : null;
    }

    /// <summary>The place for standing devices in the cabinet.</summary>
    public IModulePlace PlaceIn(DbAsuCabinet cabinet)
    {
        ThrowIf.Argument.IsNull(cabinet);
        return new CabinetModulePlace(this, cabinet);
    }

    /// <summary>The layout held for this controller, or null when none is held for it.</summary>
    public ControllerLayout<DeviceConnection, DbAsuCabinetDevice>? LayoutOf(DbAsuCabinetDevice controller)
    {
        ThrowIf.Argument.IsNull(controller);
        var opened = _layouts.Current.Holding(controller);
        // The cache may hold a layout for another controller; it counts only when its row is this
        // controller.
        return opened is not null && opened.Row.DbId == controller.DbId ? opened.Layout : null;
    }

    /// <summary>
    ///     Moves a module to another port of its host controller. False when the module has no host in its cabinet,
    ///     no catalog device, or the port is not one the host's layout offers for it.
    /// </summary>
    public bool SetHostPort(DbAsuCabinetDevice module, int portId)
    {
        ThrowIf.Argument.IsNull(module);
        var host = SiblingsOf(module).FirstOrDefault(device => device.DbId == module.HostId);
        var kind = module.CatalogDevice;
        // The port must be one of those the host's layout offers for this module. A missing layout
        // makes the test null, which also fails.
        if (host is null || kind is null || LayoutOf(host)?.PortsFor(kind, module).All(port => port.TrainId != portId) is not false)
        {
            return false;
        }

        module.HostPortId = portId;
        _store.Save(module);
        return true;
    }

    /// <summary>
    ///     Sets a device's position inside its cabinet, naming it by the cabinet's mark. False when the position is
    ///     empty or another device of the cabinet already holds it.
    /// </summary>
    public bool SetDevicePosition(DbAsuCabinetDevice device, string position)
    {
        ThrowIf.Argument.IsNull(device);
        if (string.IsNullOrWhiteSpace(position))
        {
            return false;
        }

        var trimmed = position.Trim();
        // Positions are compared trimmed on this side only and ignoring case under the current
        // culture. The device itself is left out so it can keep its own position.
        if (SiblingsOf(device).Any(other => other.DbId != device.DbId && string.Equals(other.Position, trimmed, StringComparison.CurrentCultureIgnoreCase)))
        {
            return false;
        }

        var cabinet = device.Cabinet;
        // Without a cabinet the name is given with no mark register.
        StoredMarks.Name(device, cabinet is null ? null : _marks.Current.CabinetDevice(cabinet.Element, CabinetDeviceExtensions.Kind(device)), trimmed);
        _store.Save(device);
        return true;
    }

    /// <summary>
    ///     Switches the device between by-mask marking and marking by hand, against the other devices of its
    ///     cabinet. Does nothing when the device has no cabinet.
    /// </summary>
    public void SetMarkedByMask(DbAsuCabinetDevice device, bool byMask)
    {
        ThrowIf.Argument.IsNull(device);
        var cabinet = device.Cabinet;
        if (cabinet is null)
        {
            return;
        }

        // The other devices of the cabinet are passed so switching to mask marking can take a
        // number they don't already use.
        StoredMarks.SetByMask(_marks.Current.Stored(device, cabinet), byMask, SiblingsOf(device).Where(other => other.DbId != device.DbId));
        _store.Save(device);
    }

    /// <summary>Includes the device in the specification or takes it back out.</summary>
    public void SetInSpecification(DbAsuCabinetDevice device, bool included)
    {
        ThrowIf.Argument.IsNull(device);
        SpecificationFlags.SetInSpecification(_store, device, included);
    }

    /// <summary>
    ///     Whether the device can be moved to the cabinet: only a device no controller hosts, and only to another
    ///     cabinet of the project.
    /// </summary>
    public bool CanMoveDevice(DbAsuCabinetDevice device, DbAsuCabinet cabinet)
    {
        ThrowIf.Argument.IsNull(device);
        ThrowIf.Argument.IsNull(cabinet);
        return TargetFor(device, cabinet) is not null;
    }

    /// <summary>
    /// Moves the device and every module it hosts to the cabinet. False when the move is not
    /// allowed or a placement of one of the moved rows could not be removed; rows are changed only
    /// after all placements are gone.
    /// </summary>
    public bool MoveDevice(DbAsuCabinetDevice device, DbAsuCabinet cabinet)
    {
        ThrowIf.Argument.IsNull(device);
        ThrowIf.Argument.IsNull(cabinet);
        var target = TargetFor(device, cabinet);
        if (target is null)
        {
            return false;
        }

        var current = _tree.Current;
        // The device comes first and its modules follow in their sort order, so the renumbering
        // below hands out marks and sort orders in that sequence.
        var moved = current.Devices
            .Where(module => module.HostId == device.DbId)
            .OrderBy(module => module.SortOrder)
            .Prepend(device)
            .ToImmutableArray();
        var ids = moved.Select(row => row.DbId).ToHashSet();
        // Placements of the moved rows belong to the old cabinet's layout. All stops at the first
        // removal that fails, and the method returns false before any row is touched.
        if (!current.Placements.Where(placement => placement.Device is { } x && ids.Contains(x.DbId)).All(_store.Remove))
        {
            return false;
        }

        var held = DevicesOf(target);
        // Positions already taken in the target; each moved row's position is added as it is
        // settled, so two moved rows never end up with the same position.
        var taken = held.Select(other => other.Position).ToList();
        var next = SortOrders.Next(held.Select(other => other.SortOrder));
        var registers = _marks.Of(current);
        foreach (var row in moved)
        {
            var mark = registers.CabinetDevice(target.Element, row.Kind());
            // A row keeps its hand-given position unless it clashes with a taken one, ignoring
            // case and surrounding spaces. A row marked by mask is always re-marked against the
            // target cabinet's mask.
            if (row.IsByMask() || taken.Any(pickedOff => string.Equals(pickedOff.Trim(), row.Position.Trim(), StringComparison.CurrentCultureIgnoreCase)))
            {
                // A by-mask row keeps its number when the mark it yields in the target is still
                // free, otherwise it gets the next free number. For example, if the target holds
                // marks for numbers 1 and 2, a module with number 2 gets 3.
                var number = row.IsByMask() && !taken.Contains(mark.Of(row.MarkNumber), StringComparer.CurrentCultureIgnoreCase)
                    ? row.MarkNumber
                    : mark.Next(taken);
                StoredMarks.Assign(row, mark, number);
            }

            taken.Add(row.Position);
            row.Cabinet = target;
            // Moved rows go after everything the target already holds, in the order built above.
            row.SortOrder = next++;
            _store.Save(row);
        }

        return true;
    }

    /// <summary>Removes the device together with everything the project cascade ties to it.</summary>
    public bool DeleteDevice(DbAsuCabinetDevice device)
    {
        ThrowIf.Argument.IsNull(device);
        return ProjectCascade.Of(_store).Remove(device).Run();
    }

    private DbAsuCabinetDevice? Put(DbAsuCabinet cabinet, IDbObject device, Action<DbAsuCabinetDevice>? hang)
    {
        var held = DevicesOf(cabinet);
        // Mark and sort order are taken from the cabinet's current devices before the row is
        // added, so the new device gets the next free number and goes last.
        var mark = _marks.Current.CabinetDevice(cabinet.Element, CabinetDeviceKind.For(device));
        var number = mark.Next(held.Select(other => other.Position));
        var sortOrder = SortOrders.Next(held.Select(other => other.SortOrder));
        return _store.Add<DbAsuCabinetDevice>(row =>
        {
            StoredMarks.Assign(row, mark, number);
            row.CatalogObject = device;
            row.Cabinet = cabinet;
            row.SortOrder = sortOrder;
            // Runs after the common fields are set, so a caller can add host fields such as host
            // and port.
            hang?.Invoke(row);
        });
    }

    /// <summary>The cabinet the device would move to, or null when a controller hosts it or it is already there.</summary>
    private DbAsuCabinet? TargetFor(DbAsuCabinetDevice device, IDbIdProvider cabinet) => device.HostId != 0 || device.Cabinet?.DbId == cabinet.DbId ? null : _tree.Current.FindCabinet(cabinet.DbId);

    /// <summary>
    /// A device with no cabinet has no siblings.
    /// </summary>
    private ImmutableArray<DbAsuCabinetDevice> SiblingsOf(DbAsuCabinetDevice device) => device.Cabinet is { } cabinet ? DevicesOf(cabinet) : ImmutableArray<DbAsuCabinetDevice>.Empty;
}
