using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using System.Collections.Immutable;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// The catalog table for materials — the items the project draws its cable and hardware lists from.
/// </summary>
public sealed class MaterialTable : ProductTable<DbCaeMaterialUtility>
    {
    /// <summary>
    /// The table as its name places it.
    /// </summary>
    public MaterialTable()
        : base("CaeMaterialUtility", "material")
        {
        }

    /// <summary>
    /// The specification description, or the description when that is all the record has.
    /// </summary>
    protected override string NamingOf(DbCaeMaterialUtility record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // The specification description is preferred; a material with neither reads as an empty
        // title.
        return FirstFilled(record.DbSpecDescription, record.DbDescription) ?? string.Empty;
        }

    /// <summary>
    /// The record's maker.
    /// </summary>
    protected override string? ManufacturerOf(DbCaeMaterialUtility record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        return FirstFilled(record.Manufacturer);
        }

    /// <summary>
    /// The group the material is filed under.
    /// </summary>
    protected override string? SubtypeOf(DbCaeMaterialUtility record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // An empty material group reads as no subtype.
        return FirstFilled(record.MaterialGroup);
        }

    /// <summary>
    /// The measure the material is counted in.
    /// </summary>
    protected override string? SummaryOf(DbCaeMaterialUtility record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        var measure = FirstFilled(record.MeasureUnits);
        // A missing measure gives an empty summary rather than null; a measure of "m" gives
        // "counted in m".
        return measure is null ? string.Empty : $"counted in {measure}";
        }
    }
