/*
 * Native contract for the points through which an object links to others. Points are added with a
 * position, type, user id and link limit. They can then be found by user index, position or Link,
 * moved, limited, threaded and given Links. Most calls address a point by an int index, and
 * several lookups also filter by an int type. The contract also keeps a modified flag, node ids
 * and a transform given as an origin and three axes.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

[NativeAPI]
public interface IWoConnection
{
    void CopyFrom(IWoConnection ci);

    int GetNewCpUserIndex(ConnectionType cptype);

    /// <summary>
    /// Returns an int, while the calls below address points through an int ind.
    /// </summary>
    int AddConnectionPoint([Ref] Point3d point, int type, int idUser, int linkLimit);

    void RemConnectionPoint(int ind);

    void GetConnPointList(
        [MarshalAsPrisarixArray(NativeArrayType.Blittable, "CwCenterCore.dll", "CreateIntArray",
            "DeleteIntArray")]
        out int[] indexes,
        int type);

    int GetCpIndexByUserIndex(int ind, int type);

    int GetCpIndexByPosition([Ref] Point3d point, int type);

    int GetCpIndexByLink([Ref] Link link);

    int GetUserIndexByCpIndex(int ind);

    bool IsConnectionPoint(int ind);

    Point3d GetCpPosition(int ind);

    void SetCpPosition(int ind, [Ref] Point3d pos);

    void SetCpPositionByWcs(int ind, [Ref] Point3d pos);

    /// <summary>
    /// The out string comes before the index here, while SetThreadId takes its int first and the
    /// string second.
    /// </summary>
    void GetThreadId([MarshalAsPrisarixString(NativeStringType.CStr)]out string id, int ind);
    
    void SetThreadId(int id, [MarshalAsPrisarixString(NativeStringType.CStr), Ref]string threadId);
    
    void SetCpSegPosition(int ind, int vertexId, double pos);
    
    /// <summary>
    /// Reads back, through two out values, the vertex id and position that SetCpSegPosition stores.
    /// </summary>
    void GetCpSegPosition(int ind, out int vertexId, out double pos);
    
    int GetCpLimit(int ind);

    void SetCpLimit(int ind, int limit);

    int GetType(int type);

    bool AddLink(int ind, [Ref] Link link);

    bool RemLink(int ind, [Ref] Link link);

    /// <summary>
    /// Links arrive through the CreateWoLinkArray and DeleteWoLinkArray exports of
    /// CwCenterCore.dll.
    /// </summary>
    void GetLinks(int ind, [MarshalAsPrisarixArray(NativeArrayType.Blittable, "CwCenterCore.dll", "CreateWoLinkArray", "DeleteWoLinkArray")] out Link[] links);

    bool IsLinked(int ind);

    void CheckEmptyLinks();
    
    void DoEmptyCpCheck(bool mode);

    void ClearLinks();

    bool IsModified();

    void ResetModified();

    bool IsTrueLoaded();

    void WorkWithNodeRefAsHardPointer(bool isNodeRefHp);

    void GetNodeIds(
        [MarshalAsPrisarixArray(NativeArrayType.Blittable, "CwCenterCore.dll", "CreateObjectIdArray",
            "DeleteObjectIdArray")]
        out ObjectId[] nodeIds);

    void SetTransformMatrix([Ref] Point3d orig, [Ref] Point3d xAxis, [Ref] Point3d yAxis, [Ref] Point3d zAxis);

    /// <summary>
    /// Unlike its setter, this returns a bool alongside the four out points, so the result should
    /// be checked before the points are used.
    /// </summary>
    bool GetTransformMatrix(out Point3d orig, out Point3d xAxis, out Point3d yAxis, out Point3d zAxis);
}
