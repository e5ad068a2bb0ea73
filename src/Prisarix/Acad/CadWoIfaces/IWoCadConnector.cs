/*
 * Describes a connector as an editable list of vertices, read and written by index, with its total
 * length and segment lengths between connection-point indexes, optionally for one thread. Threads
 * carry offsets and layers. The connector also answers geometric questions: thread end points,
 * directions, and the closest point and segment to a pick.
 */
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Acad.CadWoIfaces;

public interface IWoCadConnector
{
    int Count { get; }
    Point3d this[int index] { get; set; }
    void Insert(int index, Point3d vertex);
    void RemoveAt(int index);

    double Length { get; }
    double GetSegmentLength(int fCpInd, int sCpInd, string threadId);
    double GetSegmentLength(int fCpInd, int sCpInd);

    // trace params
    double Height3D { get; set; }
    double Height3DLast { get; set; }
    bool IsSingleSegment { get; set; }
    Orientation Orient { get; set; }                        // for extension threads

    bool ShowOrientation { get; set; }
    bool IsRevertLineType { get; set; }
    void ClearOffsets();                         // only one offset for each thread
    void AddOffset(double offset, string threadId, string layerName);
    string GetOffsetThreadId(int offset);

    Point3d GetThreadEndPoint(string threadId, int cpInd, bool is3d);
    void DrawFromSecondVertex();

    void SetJigMode(int mode);
    List<Segment> GetConnectorExtensionGeometry(string threadId);
    void GetSegmentCpIdInfo(int id, ref int vertexId, ref Point3d pos);
    ErrCode GetCp3DPosition(int id, ref Point3d pos);
    Point3d[] VertexArray();
    bool IsCurved();
    Point3d Direction(int cpInd);
    Point3d SegDirection(int segId);
    /// <summary>
    /// The closest point and its segment id come back through the ref arguments, beside an ErrCode.
    /// </summary>
    ErrCode GetClosestPoint(ref Point3d closestPoint, ref int segId, Point3d pickPoint, Point3d viewDir, double endDistSnap);
    ErrCode GetCpIdDirection(int cpInd, ref Point3d vec);
    int GetSegmentByPoint(Point3d userPick);
    double GetSegmentPositionByPoint(int segId, Point3d pos);
    void ShiftElementOnConnector(ObjectId elemId);
}
