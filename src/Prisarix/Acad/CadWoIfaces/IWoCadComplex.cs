/*
 * Describes a complex, an object built from other objects and from drawn primitives, with a
 * centre, a direction and a bounding box. Its makeup can be read as object ids, replaced from a
 * list, or grown object by object. It can also grow with lines, hatches, arcs, circles, ellipses,
 * texts, block references, boxes, spheres and dimensions. The complex rotates, scales its view,
 * explodes, shows or hides its sub view, switches grip modes and sets the transparency of its
 * sub-entities.
 */
using Prisarix.Acad;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Prisarix.Acad.CadWoIfaces;

public interface IWoCadComplex
{
    Point3d ComplexCenter { get; set; }
    bool ContentIndependence { get; set; }
    bool ComplexGripMode { get; set; }

    /// <summary>
    /// One overload turns the complex to face a direction vector; the other turns it by an angle
    /// about an axis.
    /// </summary>
    void ComplexRotate(Point3d direction);
    void ComplexRotate(double angle, Point3d rotAxe);
    Point3d GetDirection();
    void ComplexScaleView(double scaleFactor);
    ErrCode CwExplode();
    /// <summary>
    /// Both bounding-box calls write the corners into the ref points passed in, so the caller must
    /// supply the variables.
    /// </summary>
    void CalcComplexBoundBox(ref Point3d minPoint, ref Point3d maxPoint);
    void GetComplexBoundBox(ref Point3d minPoint, ref Point3d maxPoint);
    // Доступ к составу
    ObjectId[] GetComplexObjList();
    ErrCode SetComplexFromObjList(ObjectId[] objIds);
    ErrCode AddObjectToComplex(ObjectId objId);
    ErrCode RemObjectFromComplex(ObjectId objId);
    ErrCode AddLineToComplex(Point3d sPoint, Point3d ePoint);
    ErrCode AddHatchToComplex(IEnumerable<Point3d> points, int[] partEnds, int[] loopEnds);
    ErrCode AddArcToComplex(Point3d center, double radius, double startAngle, double endAngle);
    ErrCode AddCircleToComplex(Point3d center, double radius, Point3d normal);
    ErrCode AddEllipseToComplex(Point3d center, Point3d normal, Point3d majorAxis, double radiusRatio);
    ErrCode AddTextToComplex(Point3d pos, Point3d direction, string text, string fontName, double fontHeight);
    ErrCode AddBlockReferenceToComplex(string blockName, Point3d center);
    ErrCode AddBoxToComplex(Point3d pos, double xLen, double yLen, double zLen);
    ErrCode AddSphereToComplex(Point3d pos, double radius);
    /// <summary>
    /// useXAxis crosses to native code as a one-byte value, as MarshalAs U1 sets. The other
    /// overload takes a rotation angle in its place.
    /// </summary>
    ErrCode AddDimensionToComplex(string dimStyle, [MarshalAs(UnmanagedType.U1)] bool useXAxis,
                                    Point3d definingPoint, Point3d leaderEndPoint,
                                    Point3d origin, string dimText, double dimScale);
    ErrCode AddDimensionToComplex(string dimStyle, double rotation,
                                    Point3d xLine1Point, Point3d xLine2Point,
                                    Point3d dimLinePoint, string dimText,
                                    double dimScale);

    void ShowComplexSubView();
    void HideComplexSubView();
    bool IsShowComplexSubView();

    void ProcessComplexMove();
    void InitComplexCreate();

    // useful for including images on images, 
    // draft appears exposed to each other
    // we should select individually
    void SetSingleGripMode(bool mode);
    bool GetSingleGripMode();
    
    void SetSubEntitiesTransparency(int alpha);
}
