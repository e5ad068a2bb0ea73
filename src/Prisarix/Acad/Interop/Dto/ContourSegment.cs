/*
 * One contour segment as marshalled from native code: end points, end vectors and approximating
 * points. It converts to a ContourSegmentElement.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct ContourSegment
{
    public Point3d StartPoint;
    public Point3d EndPoint;
    public Point3d StartVector;
    public Point3d EndVector;

    /// <summary>
    /// Marshalled as a native Point3d array through the create and delete functions named in the
    /// attribute.
    /// </summary>
    [MarshalAsPrisarixArray(NativeArrayType.ARRAY2_STRUCT, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")]
    public Point3d[] AproximatedPoints;

    /// <summary>
    /// Passes the five fields positionally, so their order must match the ContourSegmentElement
    /// constructor.
    /// </summary>
    public ContourSegmentElement ToContourSegmentElement() =>
        new(StartPoint, EndPoint, StartVector, EndVector, AproximatedPoints);
}
