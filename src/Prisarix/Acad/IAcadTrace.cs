using System.Collections.Generic;
using Prisarix.Utils.Point3d;
namespace Prisarix.Acad
{
    /// <summary>
    /// Contract for a horizontal route made of segments between connection points.
    /// </summary>
    public interface IAcadTrace : IAcadNode
    {
        List<ITraceSegment> Segments { get; }
        bool IsCurved { get; }
        Point3d GetDirection(int cpId);
        Orientation Orientation { get; set; }
        Point3d[] GetVertices();
        double Length { get; set; }
        /// <summary>
        /// SlopedLength counts the slope of the route, while Length does not; SlopeLengthRatio
        /// relates the two.
        /// </summary>
        double SlopedLength { get; }
        double SlopeLengthRatio { get; }
        void LineOrientationChanged();
        /// <summary>
        /// endDistSnap defaults to 0.005, the distance within which a pick near a segment end snaps
        /// to that end. Without a view direction the plan's (the Z axis) is taken.
        /// </summary>
        ErrCode GetConnClosestPoint(out Point3d closestPoint, out int segId, Point3d pickPoint, Point3d viewDir = default,
            double endDistSnap = 0.005);

        Point3d GetSegmentDirection(int segId);
        IEnumerable<Segment> GetThreadExtensions(string threadId);
    }
}
