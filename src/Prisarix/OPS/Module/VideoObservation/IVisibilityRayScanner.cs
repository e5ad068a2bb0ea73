using System.Collections.Generic;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.VideoObservation;

/// <summary>
/// The horizontal angle is passed in radians, unlike the degree values from
/// ICameraViewGeometryCalculator.
/// </summary>
public interface IVisibilityRayScanner
{
    /// <summary>
    /// Возвращает описание области видения камеры
    /// в виде списка вершин многоугольника видимой зоны
    /// </summary>
    /// <param name="camera">Видеокамера</param>
    /// <param name="cameraHorizontalAngleInRad">Угол обзора камеры по горизонтали в радианах</param>
    /// <param name="cameraObservationContext">Контекст поиска видимой зоны</param>
    IReadOnlyCollection<Point3d> GetObservationZoneContour(IOpsSecurityCamera camera,
        double cameraHorizontalAngleInRad, CameraObservationContext cameraObservationContext);
}
