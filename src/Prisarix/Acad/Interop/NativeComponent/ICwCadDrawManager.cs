/*
 * Declares the drawing calls a native component offers to managed code. Add methods create lines,
 * splines, polylines, points, circles, text, hatches, dimensions and solids on a layer named by
 * string, and each returns an ObjectId. Query methods read entities, blocks, bounds and geometry
 * back into out parameters, and most of them report status as an ErrCode. Every array parameter
 * names a create and delete function pair in CwCenterCore.dll for its element type, and string
 * parameters carry their own string marshalling attribute.
 */
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.NativeComponent;

/// <summary>
/// The NativeComponent attribute comes from the NativeWrappersGenerator namespace, and the
/// attributes on each parameter describe how that argument is marshalled.
/// </summary>
[NativeComponent]
public interface ICwCadDrawManager : IWlAppModuleComponent
{
    ObjectId AddLine([MarshalAsPrisarixString, Ref] string layerName, [Ref] Point3d sPoint, [Ref] Point3d ePoint);
    /// <summary>
    /// The first overload takes only the fit points. The second also takes start and end tangents.
    /// </summary>
    ObjectId AddSpline([MarshalAsPrisarixString, Ref] string layerName, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray"), Ref] Point3d[] contour);
    ObjectId AddSpline([MarshalAsPrisarixString, Ref] string layerName, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray"), Ref] Point3d[] points, 
        [Ref] Point3d startTangent, [Ref] Point3d endTangent);
    /// <summary>
    /// The closed flag decides whether the last vertex joins back to the first.
    /// </summary>
    ObjectId AddPolyline([MarshalAsPrisarixString, Ref] string layerName, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray"), Ref] Point3d[] contour, bool closed);
    ObjectId AddPoint([MarshalAsPrisarixString, Ref] string layerName, [Ref] Point3d pos);
    ObjectId AddCircle([MarshalAsPrisarixString, Ref] string layerName, [Ref] Point3d center, double radius);
    /// <summary>
    /// This overload also takes a normal, so the circle can lie off the default plane.
    /// </summary>
    ObjectId AddCircle([MarshalAsPrisarixString, Ref] string layerName, [Ref] Point3d center, double radius, [Ref] Point3d normal);
    /// <summary>
    /// direction is a Point3d used as a vector, and alignment is a plain int code.
    /// </summary>
    ObjectId AddText([MarshalAsPrisarixString, Ref] string layerName, 
        [Ref] Point3d pos, [Ref] Point3d direction, double height, int alignment, 
        [MarshalAsPrisarixString, Ref] string text);
    ObjectId AddHatch([MarshalAsPrisarixString, Ref] string layerName, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray"), Ref] Point3d[] contour);

    /// <summary>
    /// The two overloads differ in the third argument: a double rotation here, and a bool useXAxis
    /// below. The point arguments also play different roles in each.
    /// </summary>
    ObjectId AddDimension([MarshalAsPrisarixString, Ref] string layerName, [MarshalAsPrisarixString, Ref] string dimStyle, double rotation, 
        [Ref] Point3d xLine1Point, [Ref] Point3d xLine2Point, [Ref] Point3d dimLinePoint, [MarshalAsPrisarixString, Ref] string dimText, double dimScale);
    ObjectId AddDimension([MarshalAsPrisarixString, Ref] string layerName, [MarshalAsPrisarixString, Ref] string dimStyle, bool useXAxis, 
        [Ref] Point3d definingPoint, [Ref] Point3d leaderEndPoint, [Ref] Point3d origin, [MarshalAsPrisarixString, Ref] string dimText, 
        double dimScale);

    ObjectId AddBox([MarshalAsPrisarixString, Ref] string layerName, [Ref] Point3d pos, double xLen, double yLen, double zLen);
    ObjectId AddSphere([MarshalAsPrisarixString, Ref] string layerName, [Ref] Point3d pos, double radius);
    ObjectId AddFrustum([MarshalAsPrisarixString, Ref] string layerName, [Ref] Point3d pos, double height, double xRadius, double yRadius, double topXRadius);
    ObjectId AddPyramid([MarshalAsPrisarixString, Ref] string layerName, [Ref] Point3d pos, double height, int sides, double radius, double topRadius);
    /// <summary>
    /// Works on two existing entities passed by ObjectId, not on coordinates.
    /// </summary>
    ObjectId AddSweptSolid([MarshalAsPrisarixString, Ref] string layerName, ObjectId sweepEntId, ObjectId pathEntId, double scaleFactor);
    /// <summary>
    /// Returns a bool instead of an ErrCode. The kind of operation is passed as an int.
    /// </summary>
    bool SolidBooleanOper(ObjectId mainSolid, ObjectId solid, int operation);

    /// <summary>
    /// ObjectId arrays use the CreateObjectIdArray pair, not the point array pair.
    /// </summary>
    void SetVisibility(bool vis, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray"), Ref] ObjectId[] entIds);
    void SetVisibility(bool vis, ObjectId entId);
    ErrCode CreateAlignedDimension();
    ErrCode EraseEntity(ObjectId id);

    /// <summary>
    /// These three methods take no entity argument, so the state they set or reset is held on the
    /// native side between calls.
    /// </summary>
    void ComplexSetLineWeight(int weight);
    void ComplexSetColor(int r, int g, int b);
    void ComplexReset();

    /// <summary>
    /// String arrays use NativeArrayType.String together with the Cstr create and delete pair.
    /// </summary>
    ErrCode GetDimStyles([MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] dimStyles);
    ErrCode GetDimStyleId([MarshalAsPrisarixString, Ref] string dimName, out ObjectId lId);

    /// <summary>
    /// Read dimStyleId only after checking the returned ErrCode.
    /// </summary>
    ErrCode GetDefaultDimStyleId(out ObjectId dimStyleId);

    /// <summary>
    /// The on and off methods take no arguments, so callers have no way to query the current state.
    /// </summary>
    void SwitchElemRotationOn();
    void SwitchElemRotationOff();

    /// <summary>
    /// The setter has a matching getter, so a caller can save the mode and restore it later.
    /// </summary>
    void SetSelectContourMode(bool mode);
    bool GetSelectContourMode();

    void SetEntityColor([Ref] ObjectId entId, int colorR, int colorG, int colorB);

    ErrCode GetEntityCenter([Ref] ObjectId entId, out Point3d center);
    bool IsEntityPlanar([Ref] ObjectId entId);
    /// <summary>
    /// Fills a point array and a separate int array through two different create and delete pairs.
    /// The int array's name suggests it indexes into the vertices.
    /// </summary>
    ErrCode GetWiseObject3DGeometry([Ref] ObjectId entId, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] vertices, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")] out int[] indexArray);

    /// <summary>
    /// Call HasSpdsRoomsSupport first if the host may lack room support.
    /// </summary>
    ErrCode GetSpdsRooms(
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateSpdsRoomDataArray", "DeleteSpdsRoomDataArray")] out SpdsRoomData[] roomsData);
    bool HasSpdsRoomsSupport();

    /// <summary>
    /// Returns two out arrays side by side, filtered by layer name and DrawType.
    /// </summary>
    ErrCode GetEntities([MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray")] out ObjectId[] entities, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] insPositions, 
        [MarshalAsPrisarixString, Ref] string layerName,
        DrawType typeName);

    /// <summary>
    /// Takes the point by value, unlike most Point3d parameters here, which are passed by Ref.
    /// </summary>
    ErrCode GetBounds(
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateContourSegmentArray", "DeleteContourSegmentArray")] out ContourSegment[] segments, 
        Point3d point);
    ErrCode GetPolylineSegments(
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateContourSegmentArray", "DeleteContourSegmentArray")] out ContourSegment[] segments, 
        ObjectId id);

    /// <summary>
    /// tags and texts come back as two separate string arrays. The blockId out value can then be
    /// passed to GetAttributePositionsFromBlock.
    /// </summary>
    ErrCode GetAttributesFromBlock([MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] tags, 
        [MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] texts, 
        out ObjectId blockId);
    ErrCode GetAttributePositionsFromBlock(
        [MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] tags, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] positions, 
        [Ref] ObjectId blockId);

    /// <summary>
    /// Block information is filtered by layer name.
    /// </summary>
    ErrCode GetBlockInfos(
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateBlockInfoArray", "DeleteBlockInfoArray")] out BlockInfo[] blockInfos, 
        [MarshalAsPrisarixString, Ref] string layerName);

    double GetFittingLength();
    void SetFittingLength(double length);
    void ResetElementJigOperationType();
    /// <summary>
    /// The overloads read graphics either from an entity id or from a file name. Both return void,
    /// so no error code comes back.
    /// </summary>
    void GetEntitiesGraphics(ObjectId id, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateShellEntityDtoArray", "DeleteShellEntityDtoArray")] out ShellEntityDto[] entities);
    void GetEntitiesGraphics([MarshalAsPrisarixString, Ref] string fileName, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateShellEntityDtoArray", "DeleteShellEntityDtoArray")] out ShellEntityDto[] entities);

    /// <summary>
    /// The entity is passed as a CadEntityWrpPtr smart pointer wrapper, together with the id of the
    /// target block.
    /// </summary>
    ErrCode AppendEntity([Ref] CadEntityWrpPtr pEnt, [Ref] ObjectId blockId);

    /// <summary>
    /// Returns a bool in the Try pattern instead of an ErrCode.
    /// </summary>
    bool TryGetVerticesIfCurveContainsOnlyLines(ObjectId curveId, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] vertices);
    /// <summary>
    /// Returns the exploded segments as ObjectIds.
    /// </summary>
    ErrCode ExplodeCurveAndGetSegments(ObjectId curveId, 
        [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray")] out ObjectId[] segments);
}
