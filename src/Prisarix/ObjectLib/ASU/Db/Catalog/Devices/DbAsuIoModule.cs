using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// An input-output module of the catalog: a module of a controller that gives it signal ports.
/// </summary>
[DataType(Name = "AsuIoModule", Text = AsuDbLocalizationDictionary.IoModule)]
public sealed class DbAsuIoModule : DbOpsDevice
{
    /// <summary>The empty record of the table: a reference to it stands for no record.</summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }
}
