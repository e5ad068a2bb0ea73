using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// A cabinet as the holder of devices: what may stand in it by itself, with no host device.
/// </summary>
public sealed class CabinetKind
{
    /// <summary>The kinds that stand in a cabinet by themselves, in the order they are offered.</summary>
    private static readonly ImmutableArray<CabinetDeviceKind> Standing = ImmutableArray.Create<CabinetDeviceKind>(
        ControllerKind.Instance,
        ModuleKind.Instance,
        IoModuleKind.Instance,
        PowerSupplyKind.Instance);

    /// <summary>The kinds of modules, which may also stand in a cabinet with no controller.</summary>
    private static readonly ImmutableArray<CabinetDeviceKind> Modules = ImmutableArray.Create<CabinetDeviceKind>(
        ModuleKind.Instance,
        IoModuleKind.Instance);

    private CabinetKind()
    {
    }

    /// <summary>The one object of the holder.</summary>
    public static CabinetKind Instance { get; } = new();

    /// <summary>The catalog tables of the devices that stand in a cabinet by themselves.</summary>
    public ImmutableArray<Type> ChildTables { get; } = TablesOf(Standing);

    /// <summary>The catalog tables of the modules that stand in a cabinet by themselves.</summary>
    public ImmutableArray<Type> StandingModuleTables { get; } = TablesOf(Modules);

    /// <summary>Whether a device of the kind <paramref name="kind"/> stands in a cabinet by itself.</summary>
    public bool Takes(CabinetDeviceKind kind)
    {
        Guard.ThrowIf.Argument.IsNull(kind);
        return Standing.Contains(kind);
    }

    /// <summary>Whether the catalog device <paramref name="device"/> stands in a cabinet by itself.</summary>
    public bool TakesDevice(IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        return CabinetDeviceKind.For(device) is { } kind && Takes(kind);
    }

    /// <summary>Whether the catalog device <paramref name="device"/> is a module that stands in a cabinet by itself.</summary>
    public bool TakesModule(IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        return CabinetDeviceKind.For(device) is { } kind && Modules.Contains(kind);
    }

    private static ImmutableArray<Type> TablesOf(ImmutableArray<CabinetDeviceKind> kinds) =>
        kinds.Select(kind => kind.CatalogTable).OfType<Type>().ToImmutableArray();
}
