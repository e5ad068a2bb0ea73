/*
 * Packs one connection event for native marshalling: the arrow object and its connection-point
 * index, the target object and index, the connection type, the strict and fit flags, the link
 * position, the segment index and a thread id string.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct WoConnectionEventData
{
    private readonly ObjectId _arrowId;
    private readonly int _arrowCpIndex;
    private readonly ObjectId _targedId;
    private readonly int _targedCpIndex;
    private readonly ConnectionType _connType;
    private readonly bool _isStrictConn;
    private readonly Point3d _linkPos;
    private readonly int _segIndex;
    private readonly bool _isWoFitConn;

    /// <summary>
    /// Marshalled through the Prisarix string marshaller rather than as a plain .NET string.
    /// </summary>
    [MarshalAsPrisarixString]
    private readonly string _threadId;

    /// <summary>
    /// Copies each argument into the field of the same position. All fields are readonly and
    /// nothing in this struct reads them back, so the values are fixed at construction.
    /// </summary>
    public WoConnectionEventData(ObjectId arrowId, int arrowCpIndex, ObjectId targedId, int targedCpIndex, ConnectionType connType, bool isStrictConn, Point3d linkPos, int segIndex, bool isWoFitConn, string threadId)
    {
        _arrowId = arrowId;
        _arrowCpIndex = arrowCpIndex;
        _targedId = targedId;
        _targedCpIndex = targedCpIndex;
        _connType = connType;
        _isStrictConn = isStrictConn;
        _linkPos = linkPos;
        _segIndex = segIndex;
        _isWoFitConn = isWoFitConn;
        _threadId = threadId;
    }
}
