using Prisarix.Acad;

namespace Prisarix.Piping.Common.Ifaces
{
    /// <summary>
    /// Участок трубопровода, к которому принаделжит трубная деталь
    /// </summary>
    public interface ITubeSystem : IAcadNode, IAcadMasterSlaveObject, INetObject
    {
        /// <summary>
        /// SystemId and SystemPrp both identify the system, one as a number and one as text. Keep
        /// them consistent.
        /// </summary>
        int SystemId { get; set; }
        string SystemPrp { get; set; }

        /// <summary>
        /// When false, the system must not be assigned automatically.
        /// </summary>
        bool AllowAutoSetSystem { get; }
    }
}
