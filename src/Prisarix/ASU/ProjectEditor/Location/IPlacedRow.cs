using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Строка, объект которой можно разместить на плане.
/// </summary>
public interface IPlacedRow : IProjectRow, IKeyedRow<TreeRowKey>
{
    /// <summary>
    /// Объект этой строки на плане; по умолчанию <see langword="null"/>.
    /// </summary>
    SpatialKey? Placeable { get; }

    /// <summary>
    /// Объект плана, относящийся к этой строке; по умолчанию — размещаемый объект.
    /// </summary>
    SpatialKey? PlanObject { get; }

    /// <summary>Уровень, на котором стоит объект.</summary>
    DbSpatialLevel? Level { get; }

    /// <summary>Вид знака на плане.</summary>
    int? SignType { get; }

    /// <summary>Что надо разместить заново.</summary>
    ImmutableArray<SpatialKey> ToPlace { get; }

    /// <summary>
    /// Что надо снять с плана: размещаемый объект, если он стоит на уровне.
    /// </summary>
    ImmutableArray<SpatialKey> ToUnplace { get; }

    /// <summary>
    /// Здание, к которому привязан уровень строки.
    /// </summary>
    RowRef? BuildingForLevel { get; }
}
