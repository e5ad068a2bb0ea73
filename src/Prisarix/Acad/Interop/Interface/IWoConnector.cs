/*
 * Native connector contract that hands out a full and a simplified data controller. It also
 * exposes segment and direction queries, clears offsets at either end, and sets and reads a jig
 * mode as an int.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

[NativeAPI]
public interface IWoConnector
{
    IWoConnectorData ConnectorController();

    IWoConnectorDataSimplified ConnectorControllerSimplified();

    void ClearOffsetsExtensions(bool start, bool end);

    /// <summary>
    /// The status comes back as ErrCode and the direction through the out vector, while cpId is
    /// passed with Ref.
    /// </summary>
    ErrCode getSegmentCpId_XY_Direction(int segId, [Ref] int cpId, out Point3d vec);

    void PsevdoMove();

    Point3d GetDirectionVector(int cpId);

    void DrawFromSecondVertex();
    
    void SetJigMode(int mode);

    int GetJigMode();

    void ShiftElementOnConnector(ObjectId elemId);
}
