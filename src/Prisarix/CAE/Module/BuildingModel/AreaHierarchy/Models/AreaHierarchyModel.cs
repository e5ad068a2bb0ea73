/*
 * Holds the result of building the area hierarchy: the root nodes, the contour nesting found by
 * the nesting step, and the floor marker for each contour. Instances are read-only after
 * construction.
 */
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Представление иерархии контуров площадей.
/// </summary>
public sealed class AreaHierarchyModel
{
    /// <summary>
    /// The constructor is internal, so only code in this assembly can create a model; all three
    /// arguments go through the null guard before any property is set.
    /// </summary>
    internal AreaHierarchyModel(
        IEnumerable<AreaHierarchyNode> items,
        ContourNesting nestedContoursByContour,
        IReadOnlyDictionary<ILocalCoordinateSystemContour, IFloorMarker> markerByContour)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        Guard.ThrowIf.Argument.IsNull(nestedContoursByContour, nameof(nestedContoursByContour));
        Guard.ThrowIf.Argument.IsNull(markerByContour, nameof(markerByContour));

        // The item sequence is turned into a ConstantList, while the nesting and marker dictionary
        // keep the references passed in.
        Items = items.ToConstantList();
        NestedContoursByContour = nestedContoursByContour;
        MarkerByContour = markerByContour;
    }

    /// <summary>
    /// Корневые элементы иерархии.
    /// </summary>
    public ConstantList<AreaHierarchyNode> Items { get; }

    /// <summary>
    /// Вложенность контуров, найденная алгоритмом определения вложенности.
    /// </summary>
    public ContourNesting NestedContoursByContour { get; }

    /// <summary>
    /// Маркеры с информацией об этажах.
    /// </summary>
    public IReadOnlyDictionary<ILocalCoordinateSystemContour, IFloorMarker> MarkerByContour { get; }
}
