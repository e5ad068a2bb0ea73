using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.VideoObservation {
    /// <param name="Point"> Ближайшая точка. </param>
    /// <param name="DistanceToNearestPoint"> Расстояние до ближайшей точки. </param>
    /// <param name="DistanceToOriginalPoint"> Расстояние до изначальной точки. </param>
    readonly record struct ClosestPointResult(Point3d Point, double DistanceToNearestPoint, double DistanceToOriginalPoint);
}
