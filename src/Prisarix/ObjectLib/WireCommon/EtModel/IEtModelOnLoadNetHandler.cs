/*
 * A callback that receives the IAcadNet just loaded.
 */
using Prisarix.Acad;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public interface IEtModelOnLoadNetHandler
{
    void NetLoaded(IAcadNet net);
}
