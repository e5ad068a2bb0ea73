using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// A switching device of the catalog: a field device that switches at a set value of what it watches.
/// </summary>
[DataType(Name = "AsuSwitchingDevice", Text = AsuDbLocalizationDictionary.Device)]
public sealed class DbAsuSwitchingDevice : DbOpsDevice
{
    /// <summary>What the device switches by; its symbol and letter code follow from it.</summary>
    [DataFieldPrimitive(Name = "SwitchingKind")]
    public AsuSwitchingKind SwitchingKind { get; set; }

    /// <summary>The empty record of the table: a reference to it stands for no record.</summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }
}
