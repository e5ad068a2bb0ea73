/*
 * Tells whether a vertical trace's system may join a horizontal trace's system, given both system
 * ids.
 */
using Prisarix.Acad;

namespace Prisarix.Piping.Common.Ifaces
{
    public interface ICustomTubeConnectionVerticalTrace : IAcadNode, IAcadMasterSlaveObject, INetObject
    {
        bool IsAllowedConnection(int verticalTraceSystemId, int horizontalTraceSystemId);
    }
}
