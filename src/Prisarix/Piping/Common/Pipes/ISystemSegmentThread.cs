using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Представляет участок трубы, принадлежащий определенной системе.
    /// </summary>
    public interface ISystemSegmentThread : ISegmentThread
    {
        /// <summary>
        /// Идентификатор системы к которой принадлежит участок проводки.
        /// </summary>
        int SystemId { get; set; }

        /// <summary>
        /// Настройки системы к которой принадлежит участок проводки.
        /// </summary>
        IWsSystemBaseSettings System { get; }
    }
}
