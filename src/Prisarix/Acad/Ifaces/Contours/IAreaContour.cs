using System.Collections.Generic;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Ifaces.Contours
{
  /// <summary>
  /// Объект контура
  /// </summary>
  public interface IAreaContour : IAreaObject
  {
    /// <summary>
    /// Объекты участка
    /// </summary>
    List<IAreaObject> AreaObjects { get; }

    /// <summary>
    /// Точки контура
    /// </summary>
    List<Point3d> CurvePnts { get; }

    /// <summary>
    /// Точки контуров относительно базовой
    /// </summary>
    IReadOnlyList<Point3d> CurvePntsFromBasePoint { get; }

    /// <summary>
    /// Да, если точка находится внутри 
    /// </summary>
    bool IsPointInside(Point3d point);

    /// <summary>
    /// Да, если контур основной
    /// </summary>
    bool MainContour { get; }

  }
}
