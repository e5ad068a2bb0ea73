using System;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Узел иерархии контуров площадей.
/// </summary>
public abstract class AreaHierarchyNode
{
    /// <summary>
    /// Null means children were never set; Children then returns an empty list.
    /// </summary>
    private ConstantList<AreaHierarchyNode>? _children;

    /// <summary>
    /// Физические контуры данного узла.
    /// </summary>
    public IReadOnlyList<ILocalCoordinateSystemContour> PhysicalContours => GetPhysicalContours();

    /// <summary>
    /// Физические контуры данного узла (net48 has no covariant return types, so typed nodes
    /// override this and hide <see cref="PhysicalContours"/> with their own typed list).
    /// </summary>
    protected abstract IReadOnlyList<ILocalCoordinateSystemContour> GetPhysicalContours();

    /// <summary>
    /// Дочерние узлы данного узла.
    /// </summary>
    public ConstantList<AreaHierarchyNode> Children => _children ?? ConstantList<AreaHierarchyNode>.Empty;

    /// <summary>
    /// May be called only once per node; a second call throws even if the first set an empty list.
    /// </summary>
    internal void SetChildren(IEnumerable<AreaHierarchyNode> children)
    {
        Guard.ThrowIf.Argument.IsNull(children, nameof(children));

        if (_children is not null)
        {
            throw new InvalidOperationException($"Children of {GetType().Name} are already initialized.");
        }

        _children = children.ToConstantList();
    }
}
