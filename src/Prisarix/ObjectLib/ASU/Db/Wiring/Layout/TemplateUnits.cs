using System.Collections.Generic;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

/// <summary>
/// Tells the units of one node template apart by their unit ids.
/// </summary>
public sealed class TemplateUnits : IEqualityComparer<DbAsuNodeTemplateUnit>
{
    private TemplateUnits()
    {
    }

    /// <summary>The one object of the comparer.</summary>
    public static TemplateUnits Instance { get; } = new();

    /// <inheritdoc />
    public bool Equals(DbAsuNodeTemplateUnit? x, DbAsuNodeTemplateUnit? y) =>
        ReferenceEquals(x, y) || (x is not null && y is not null && x.UnitId == y.UnitId);

    /// <inheritdoc />
    public int GetHashCode(DbAsuNodeTemplateUnit obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);
        return obj.UnitId;
    }
}
