using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Ассоциация между объектом модели и контуром.
/// </summary>
/// <remarks>
/// У одной и той же пары модели свои контура на плане, а у контура может быть несколько модели.
/// Ассоциация используется для выбора модели объекта пересечением контуров выбранных на плане объектов.
/// </remarks>
public sealed class ObjectsToContourMap : ReadOnlyDictionary<IAcadObject, ILocalCoordinateSystemContour>
{
    /// <summary>
    /// Keys are plan objects and each maps to one contour; the dictionary is wrapped without being
    /// copied.
    /// </summary>
    public ObjectsToContourMap(IDictionary<IAcadObject, ILocalCoordinateSystemContour> contourByPlanObject)
        : base(contourByPlanObject)
    {
    }
}
