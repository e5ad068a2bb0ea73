using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

/// <summary>
/// Connection points of an object; each has an index, a user index, a type, a link limit and a list
/// of links.
/// </summary>
public interface IWoCadConnection
{
    /// <summary>
    /// linkLimit caps how many links the point accepts (-1, when not given: no limit, as a new point has); the
    /// returned int is the new point index.
    /// </summary>
    int AddConnectionPoint(Point3d point, ConnectionType type, int idUser, int linkLimit = -1);
    void RemConnectionPoint(int index);
    int[] GetConnPointList(ConnectionType type);
    /// <summary>
    /// Converts between a user index and the internal connection point index.
    /// </summary>
    int GetCpIndexByUserIndex(int index, ConnectionType type);
    int GetCpIndexByPosition(Point3d point, ConnectionType type);
    int GetUserIndexByCpIndex(int id);
    bool IsConnectionPoint(int id);

    Point3d GetCpPosition(int id);
    void SetCpPosition(int id, Point3d pos);

    string GetThreadId(int id);
    void SetThreadId(int id, string threadId);
    /// <summary>
    /// Places a point on a segment by vertex index and position along it; GetCpSegPosition reads
    /// the same pair back.
    /// </summary>
    void SetCpSegPosition(int id, int vertexId, double pos);
    void GetCpSegPosition(int id, out int vertexId, out double pos);
    int GetCpLimit(int id);
    void SetCpLimit(int id, int limit);
    ConnectionType getType(int id);
    /// <summary>
    /// Returns false when the link was not added.
    /// </summary>
    bool AddLink(int id, Link link);
    bool RemLink(int id, Link link);

    Link[] GetLinks(int id);
    bool IsLinked(int id);
}
