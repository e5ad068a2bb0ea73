using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Marking;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// The kind of a device that stands in a cabinet, told by the catalog table of its record: a controller, a module,
/// an input-output module or a power supply. Each kind is one object, so kinds compare by reference.
/// </summary>
public abstract class CabinetDeviceKind
{
    /// <summary>
    /// The kinds that own a catalog table. The order matters: a record is of the first kind whose table it is of, so a
    /// derived table comes before its base. Made on each read, not in this class's static initializer: that runs inside
    /// the first kind's own when the kind is touched first, and would take that kind's instance as null.
    /// </summary>
    private static ImmutableArray<CabinetDeviceKind> Kinds => ImmutableArray.Create<CabinetDeviceKind>(
        IoModuleKind.Instance,
        ModuleKind.Instance,
        ControllerKind.Instance,
        PowerSupplyKind.Instance);

    /// <summary>The catalog table of the kind's records; null for a kind that owns no table.</summary>
    public abstract Type? CatalogTable { get; }

    /// <summary>The catalog tables of the kinds that hang on a device of this kind.</summary>
    public ImmutableArray<Type> ChildTables =>
        Kinds.Where(Takes).Select(kind => kind.CatalogTable).OfType<Type>().ToImmutableArray();

    /// <summary>
    /// Whether signals go on devices of this kind: controllers and the modules hung on them do; a power supply or a
    /// device of no kind does not.
    /// </summary>
    public bool TakesSignals =>
        this == ControllerKind.Instance || this == ModuleKind.Instance || this == IoModuleKind.Instance;

    /// <summary>Whether a device of the kind <paramref name="child"/> hangs on a device of this kind.</summary>
    public virtual bool Takes(CabinetDeviceKind child) => false;

    /// <summary>
    /// Whether a device of this kind may be linked with a device of the kind <paramref name="other"/> in the network
    /// of cabinet devices; a kind without a table links with nothing.
    /// </summary>
    public virtual bool LinksWith(CabinetDeviceKind other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        return CatalogTable is not null && other.CatalogTable is not null;
    }

    /// <summary>
    /// The letter code that the marks of the devices of the kind carry: the code of a device standing in a cabinet,
    /// which the codes give all the devices of a cabinet alike.
    /// </summary>
    public virtual string LetterCodeIn(AsuLetterCodes codes)
    {
        Guard.ThrowIf.Argument.IsNull(codes);
        return codes.CabinetDevice;
    }

    /// <summary>The kind of the catalog record <paramref name="device"/>; null when no cabinet kind owns its table.</summary>
    public static CabinetDeviceKind? For(IDbObject? device) =>
        device is null ? null : Kinds.FirstOrDefault(kind => kind.CatalogTable!.IsInstanceOfType(device));

    /// <summary>
    /// The kind of a cabinet device row whose catalog record is <paramref name="device"/>: the record's kind, or
    /// <see cref="OtherDeviceKind.Instance"/> when the row has no record or no cabinet kind owns its table.
    /// </summary>
    public static CabinetDeviceKind OfRow(IDbObject? device) => For(device) ?? OtherDeviceKind.Instance;

    /// <summary>
    /// Hands the record <paramref name="device"/> to the visitor's method of its kind; null when no cabinet kind owns
    /// its table.
    /// </summary>
    public static T? Accept<T>(IDbObject device, ICabinetDeviceVisitor<T> visitor) where T : class
    {
        Guard.ThrowIf.Argument.IsNull(device);
        Guard.ThrowIf.Argument.IsNull(visitor);
        return For(device)?.AcceptOwn(device, visitor);
    }

    /// <summary>Hands the record of this kind to the visitor's method of the kind.</summary>
    protected abstract T? AcceptOwn<T>(IDbObject device, ICabinetDeviceVisitor<T> visitor) where T : class;
}
