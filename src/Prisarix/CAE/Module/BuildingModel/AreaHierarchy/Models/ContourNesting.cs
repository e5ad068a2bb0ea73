using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Иерархия вложенности контуров: родительский контур и список непосредственно
/// вложенных контуров.
/// </summary>
public sealed class ContourNesting : ReadOnlyDictionary<ILocalCoordinateSystemContour, IReadOnlyList<ILocalCoordinateSystemContour>>
{
    /// <summary>
    /// Wraps the dictionary without copying it, so later changes to the passed dictionary show
    /// through this read-only view.
    /// </summary>
    public ContourNesting(IDictionary<ILocalCoordinateSystemContour, IReadOnlyList<ILocalCoordinateSystemContour>> nestedContoursByContour)
        : base(nestedContoursByContour)
    {
    }
}
