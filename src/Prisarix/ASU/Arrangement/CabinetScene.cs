using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Graphic.EntityGraphics;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// A built scene's entities, plus the row behind each entity.
/// </summary>
public sealed class CabinetScene
{
    private readonly ImmutableArray<int?> _rows;

    internal CabinetScene(ImmutableArray<IShellEntity> entities, ImmutableArray<int?> rows)
    {
        Entities = entities;
        _rows = rows;
    }

    /// <summary> The scene's entities. </summary>
    public ImmutableArray<IShellEntity> Entities { get; }

    /// <summary>
    /// Rows behind <see cref="Entities" /> in the order <paramref name="entities"/> arrives,
    /// matched by reference.
    /// </summary>
    public ImmutableArray<int?> RowsOf(IReadOnlyList<IShellEntity> entities)
    {
        Guard.ThrowIf.Argument.IsNull(entities);

        // Reference equality, so entities that compare equal by value still map to their own rows.
        Dictionary<IShellEntity, int?> rowOf = new(Entities.Length, ReferenceEqualityComparer.Instance);

        for (int i = 0; i < Entities.Length; i++)
            rowOf[Entities[i]] = _rows[i];

        // An entity not in the scene gives null, the same as an entity with no row.
        return entities.Select(entity => rowOf.GetValueOrDefault(entity)).ToImmutableArray();
    }
}
