using System;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Типизированное представление узла иерархии контуров площадей.
/// </summary>
/// <typeparam name="TId">Тип идентификатора узла.</typeparam>
public abstract class AreaHierarchyNode<TId, TContour> : AreaHierarchyNode
    where TContour : class, ILocalCoordinateSystemContour
{
    /// <summary>
    /// Held as a read-only wrapper over a private array so callers cannot change the contour set.
    /// </summary>
    private readonly IReadOnlyList<TContour> _physicalContours;

    /// <inheritdoc cref="AreaHierarchyNode" />
    protected AreaHierarchyNode(TId id, IEnumerable<TContour> physicalContours)
    {
        Guard.ThrowIf.Argument.IsNull(physicalContours, nameof(physicalContours));

        Id = id;
        // Copies the sequence into a new array, so later changes to the source or a lazy grouping
        // do not affect the node.
        _physicalContours = Array.AsReadOnly([.. physicalContours]);
    }

    /// <summary>
    /// Идентификатор узла.
    /// </summary>
    public TId Id { get; }

    /// <summary>
    /// Физические контуры данного узла.
    /// </summary>
    public new IReadOnlyList<TContour> PhysicalContours => _physicalContours;

    /// <inheritdoc />
    protected override IReadOnlyList<ILocalCoordinateSystemContour> GetPhysicalContours() => _physicalContours;

    /// <summary>
    /// Возвращает первый контур данного типизированного узла.
    /// </summary>
    public TContour? FirstContour()
    {
        // Returns null for nodes built with no contours, such as a building created only from
        // floor references.
        return PhysicalContours.Count == 0 ? null : PhysicalContours[0];
    }
}
