/*
 * Native contract for a composite made of other entities. It can be built from an ObjectId list,
 * grown or shrunk one id at a time, exploded, and filled with lines, hatches, arcs, circles,
 * ellipses, text, block references, boxes, spheres and dimensions. It also carries a center,
 * direction, sub-view visibility, grip mode, sub-object independence, transparency and a bounding
 * box. Geometry calls return ErrCode, and arrays are marshaled as blittable through create and
 * delete exports of CwCenterCore.dll.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

[NativeAPI]
public interface IWoComplex
{
    /// <summary>
    /// Takes the whole id list at once, while the two calls below change one id at a time.
    /// </summary>
    ErrCode SetComplexFromObjList(
        [MarshalAsPrisarixArray(NativeArrayType.Blittable, "CwCenterCore.dll", "CreateObjectIdArray",
            "DeleteObjectIdArray"), Ref]
        ObjectId[] objIds);

    ErrCode AddObjectToComplex([Ref] ObjectId objId);

    ErrCode RemObjectFromComplex([Ref] ObjectId objId);

    ErrCode CwExplode();

    void SetComplexId(ObjectId cmplId);

    ObjectId GetComplexId();

    void SetCenter([Ref] Point3d pnt);

    Point3d GetCenter();

    void ScaleView(double scaleFactor);

    void ShowSubView();

    void HideSubView();

    void SetSingleGripMode(bool mode);

    bool GetSingleGripMode();

    bool IsShowSubView();

    /// <summary>
    /// Returns no status; the ids arrive only through the out array.
    /// </summary>
    void GetComplexSubEntIds(
        [MarshalAsPrisarixArray(NativeArrayType.Blittable, "CwCenterCore.dll", "CreateObjectIdArray",
            "DeleteObjectIdArray")]
        out ObjectId[] subIds);

    void ProcessMove();

    void InitCreate();

    void RotateComplex(double angle, [Ref] Point3d axeVec);

    Point3d GetDirection();

    ErrCode AddLine([Ref] Point3d sPoint, [Ref] Point3d ePoint);

    /// <summary>
    /// All contour points travel in one flat Point3d array, with partEnds and loopEnds as two
    /// separate int arrays beside it. Each array uses its own create and delete pair.
    /// </summary>
    ErrCode AddHatch(
        [MarshalAsPrisarixArray(NativeArrayType.Blittable, "CwCenterCore.dll", "CreateWlPoint3dArray",
            "DeleteWlPoint3dArray"), Ref] Point3d[] countour,
        [MarshalAsPrisarixArray(NativeArrayType.Blittable, "CwCenterCore.dll", "CreateIntArray",
            "DeleteIntArray"), Ref] int[] partEnds,
        [MarshalAsPrisarixArray(NativeArrayType.Blittable, "CwCenterCore.dll", "CreateIntArray",
            "DeleteIntArray"), Ref] int[] loopEnds);

    /// <summary>
    /// Angles are passed as plain doubles with no unit stated, and unlike AddCircle no normal is
    /// given.
    /// </summary>
    ErrCode AddArc([Ref] Point3d center, double radius, double startAngle, double endAngle);

    ErrCode AddCircle([Ref] Point3d center, double radius, [Ref] Point3d normal);

    ErrCode AddEllipse([Ref] Point3d center, [Ref] Point3d normal, [Ref] Point3d majorAxis, double radiusRatio);

    ErrCode AddText([Ref] Point3d pos, [Ref] Point3d direction,
        [MarshalAsPrisarixString(NativeStringType.CStr), Ref] string text,
        [MarshalAsPrisarixString(NativeStringType.CStr), Ref] string fontName,
        double fontHeight);

    ErrCode AddBlockReference([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string blockName,
        [Ref] Point3d center);

    ErrCode AddBox([Ref] Point3d pos, double xLen, double yLen, double zLen);

    ErrCode AddSphere([Ref] Point3d pos, double radius);

    /// <summary>
    /// One overload takes a rotation with two extension-line points and a dimension-line point.
    /// </summary>
    ErrCode AddDimension([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string dimStyle,
        double rotation,
        [Ref] Point3d xLine1Point,
        [Ref] Point3d xLine2Point,
        [Ref] Point3d dimLinePoint,
        [MarshalAsPrisarixString(NativeStringType.CStr), Ref] string dimText,
        double dimScale);

    /// <summary>
    /// The other overload takes a useXAxis flag with a defining point, leader end point and origin;
    /// both accept the text and scale last.
    /// </summary>
    ErrCode AddDimension([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string dimStyle,
        bool useXAxis,
        [Ref] Point3d definingPoint,
        [Ref] Point3d leaderEndPoint,
        [Ref] Point3d origin,
        [MarshalAsPrisarixString(NativeStringType.CStr), Ref] string dimText,
        double dimScale);

    void SetSubObjectsIndependence(int mode);

    int GetSubObjectsIndependence();

    /// <summary>
    /// Both bound-box calls give the min and max corners as out points and return no status.
    /// </summary>
    void CalcBoundBox(out Point3d minPoint, out Point3d maxPoint);

    void GetBoundBox(out Point3d minPoint, out Point3d maxPoint);

    void SetSubEntitiesTransparency(int alpha);
}
