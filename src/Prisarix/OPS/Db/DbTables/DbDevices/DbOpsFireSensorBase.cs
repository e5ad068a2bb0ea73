using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a detector base that a point detector is mounted on; a base can carry a
/// short-circuit isolator. A detector lists its base record itself among its specification children,
/// one entry per base.
/// </summary>
[DataType(Name = "DbOpsFireSensorBase", Text = ObjectLibOpsLocalizationDictionary.FireSensorBase)]
[ItemSerializable]
public class DbOpsFireSensorBase : DbOpsDevice, IDbSpecificationObject
{
    /// <summary>
    /// Spare stock of detector bases, percent; the project settings push their value here.
    /// </summary>
    public static double ZipStatic { get; set; }

    /// <summary>
    /// Number of bases one specification entry stands for; 1 per listed entry.
    /// </summary>
    public double SpecCount { get; set; } = 1;

    /// <summary>
    /// A base goes into the specification unless switched off.
    /// </summary>
    public bool IsSpec { get; set; } = true;

    /// <summary>
    /// A base has no parts of its own in the specification.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) => new();

    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;
}
