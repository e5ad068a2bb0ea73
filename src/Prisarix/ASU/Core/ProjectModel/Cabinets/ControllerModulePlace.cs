namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.OPS.Db.DbTables.BaseItems;

/// <summary>
/// A slot for modules on a controller of a cabinet.
/// </summary>
internal sealed class ControllerModulePlace : IModulePlace
{
    private readonly CabinetDevices _devices;

    private readonly DbAsuCabinetDevice _controller;

    /// <summary>
    /// The layout is built on first use and then kept, so later changes to the cabinet's devices
    /// are not seen by this slot.
    /// </summary>
    private ControllerLayout<DeviceConnection, DbAsuCabinetDevice>? _layout;

    /// <summary>
    /// Initializes a module slot of the given controller.
    /// </summary>
    public ControllerModulePlace(CabinetDevices devices, DbAsuCabinetDevice controller)
    {
        Guard.ThrowIf.Argument.IsNull(devices);
        Guard.ThrowIf.Argument.IsNull(controller);

        _devices = devices;
        _controller = controller;
    }

    /// <inheritdoc/>
    public ImmutableArray<Type> Tables => Layout?.ModuleTables ?? ImmutableArray<Type>.Empty;

    /// <inheritdoc/>
    public bool Fits(DbOpsDevice module)
    {
        Guard.ThrowIf.Argument.IsNull(module);

        // A missing layout counts as no fit, since the lifted comparison is false when the result
        // is null.
        return Layout?.Fits(module) == true;
    }

    /// <inheritdoc/>
    public void Prepare(DbOpsDevice module)
    {
        Guard.ThrowIf.Argument.IsNull(module);

        Layout?.Prepare(module);
    }

    /// <inheritdoc/>
    public DbAsuCabinetDevice Add(DbOpsDevice module)
    {
        Guard.ThrowIf.Argument.IsNull(module);

        // Adding goes through the cabinet devices and does not depend on the cached layout.
        return _devices.AddModule(_controller, module);
    }

    /// <summary>
    /// Gets the lazily computed controller layout.
    /// </summary>
    private ControllerLayout<DeviceConnection, DbAsuCabinetDevice> Layout => _layout ??= _devices.LayoutOf(_controller);
}
