using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a shell (cabinet, enclosure) that holds alarm devices; its inner size is DbWidth,
/// DbHeight and DbDepth.
/// </summary>
[DataType(Name = "DbOpsShell")]
[ItemSerializable]
public class DbOpsShell : DbOpsDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Width of the shell, mm; the same as DbWidth.
    /// </summary>
    public double Width => DbWidth;

    /// <summary>
    /// Height of the shell, mm; the same as DbHeight.
    /// </summary>
    public double Height => DbHeight;

    /// <summary>
    /// Depth of the shell, mm; the same as DbDepth.
    /// </summary>
    public double Depth => DbDepth;

    /// <summary>
    /// True when the record gives a usable size: width, height and depth are all above zero.
    /// </summary>
    public bool IsCorrect() => DbWidth > 0 && DbHeight > 0 && DbDepth > 0;
}
