using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

/// <summary>
/// Object that carries contours, with a reference position used when IsPosition is true.
/// </summary>
public interface IAreaObject : IAcadObject
{
    List<IAreaContour> AreaContours { get; }
    Point3d AreaPosition { get; }
    bool IsPosition { get; }

    /// <summary> Types of contours, that are used from core for this base area. </summary>
    HashSet<System.Type> AreaContoursTypeAttached { get; set; }
}
