/*
 * Declares the native API of a connector built from a vertex polyline. It covers vertex reads and
 * edits, length and 3D height queries, offset threads, orientation and display flags, connection
 * point lookups and hit testing against a pick point. Lengths and vertex arrays can be asked for
 * the whole polyline or for the stretch between two connection point ids. Those ranged calls can
 * also be narrowed by an offset or a thread id. Many calls return an ErrCode and hand their result
 * back through out parameters. Array results cross as native C arrays whose create and delete
 * functions are named in CwCenterCore.dll.
 */
using Prisarix.Utils.Point3d;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Acad.Interop.Dto;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// The NativeAPI attribute and the parameter attributes from the NativeWrappersGenerator
    /// namespace describe how each member crosses to native code.
    /// </summary>
    [NativeAPI]
    public interface IWoConnectorDataSimplified
    {
        ErrCode GetVertex(int index, out Point3d point);
        ErrCode SetVertex(int index, [Ref] Point3d point);

        int GetVertexNumber();

        double GetLength();
        /// <summary>
        /// These overloads measure between two connection point ids, and the later ones narrow the
        /// measure to an offset or to a thread id. They take the same argument pattern as the
        /// ranged GetVertexPointArray overloads below.
        /// </summary>
        double GetLength(int fCpId, int sCpId);
        double GetLength(int fCpId, int sCpId, double offset);
        double GetLength(int fCpId, int sCpId, [MarshalAsPrisarixString] [Ref] string threadId);
        double GetHeight3D();
        void SetHeight3D([Ref] double height);
        ErrCode InsertVertexAt(int index, [Ref] Point3d vertex);
        ErrCode RemoveVertexAt(int index);
        void ClearOffsets();
        /// <summary>
        /// Each offset pairs a distance with a thread id and a layer name, and ClearOffsets empties
        /// the set. GetOffsetThreadId reads a thread id back for an int offset argument.
        /// </summary>
        void AddOffset(double offset, [MarshalAsPrisarixString] [Ref] string threadId, [MarshalAsPrisarixString] [Ref] string layerName);
        void GetOffsetThreadId([MarshalAsPrisarixString] out string id, int offset);
        Orientation GetOrientation();
        void SetOrientation(Orientation orient);

        bool GetShowOrientation();
        void SetShowOrientation(bool orient);

        bool GetIsRevertLineType();
        void SetIsRevertLineType(bool revertLineType);
        void SetSingleSegmentBehavior(bool isSingSeg);
        bool GetSingleSegmentBehavior();
        ErrCode GetThreadEndPoint([MarshalAsPrisarixString] [Ref] string threadId, int cpInd, out Point3d resPoint, bool is3D);
        /// <summary>
        /// The segments come back as a native C array built by CreateThreadSegmentArray and
        /// released by DeleteThreadSegmentArray in CwCenterCore.dll.
        /// </summary>
        ErrCode GetExtensionGeometry([MarshalAsPrisarixString] [Ref] string threadId, [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateThreadSegmentArray", "DeleteThreadSegmentArray")] out ThreadSegment[] segments);
        ErrCode GetSegmentCpIdInfo(int cpId, out int segId, out Point3d pos);
        ErrCode GetCp3DPosition(int cpId, out Point3d pos);

        /// <summary>
        /// is3d defaults to false, so a caller has to ask for 3D positions explicitly. The
        /// WithCpPoints variant takes a thread id instead.
        /// </summary>
        ErrCode GetVertexPointArray([MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")]  out Point3d[] points, bool is3d = false);
        ErrCode GetVertexPointArrayWithCpPoints([MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] points, [MarshalAsPrisarixString] [Ref] string threadId);
        ErrCode GetVertexPointArray(int fCpId, int sCpId, [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] vertices);
        ErrCode GetVertexPointArray(int fCpId, int sCpId, [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] vertices, double offset);
        /// <summary>
        /// These hit tests all take a pick point, a view direction and endDistSnap. The first also
        /// takes a graphics selection mark, the second also returns a segment id, and the third
        /// adds the start and end points of a line.
        /// </summary>
        ErrCode GetClosestPoint(out Point3d closestPoint, [Ref] Point3d pickPoint, [Ref] Point3d viewDir, int gsSelectionMark, double endDistSnap);
        ErrCode GetClosestPoint(out Point3d closestPoint, out int segId, [Ref] Point3d pickPoint, [Ref] Point3d viewDir, double endDistSnap);
        ErrCode GetClosestPointToLine(out Point3d closestPoint, [Ref] Point3d pickPoint, [Ref] Point3d viewDir, [Ref] Point3d startLinePoint, [Ref] Point3d endLinePoint, double endDistSnap);
        ErrCode GetCpIdDirection(int cpId, out Point3d dir);
        int GetSegmentByPoint([Ref] Point3d userPick, [Ref] Point3d directionView, bool strictlyOnCurve);
        double GetSegmentPositionByPoint(int segId, [Ref] Point3d pos);
        bool IsCurved();
        /// <summary>
        /// The curve is passed as a raw nint, so this signature says nothing about who owns or
        /// frees the native object it points to.
        /// </summary>
        void SetCurve(nint pCurve);
        nint GetCurve();
        Point3d GetSegmentDirection(int segmentId);

        /// <summary>
        /// The end has its own 3D height, separate from GetHeight3D and SetHeight3D. Both setters
        /// take the height by Ref.
        /// </summary>
        double GetHeight3DOfEnd();
        void SetHeight3DOfEnd([Ref] double height);
    }
}
