using Prisarix.Acad;
using Prisarix.Acad.SlopeTraceKit;

namespace Prisarix.SCS;

/// <summary>
/// Interface IScsTrace
/// </summary>
public interface IScsTrace: ISlopeTrace
{
    /// <summary>
    /// Gets or sets the mount type
    /// </summary>
    TraceMountType MountType { get; set; }

    /// <summary>
    /// Gets the canal
    /// </summary>
    IScsCanal Canal { get; }

    /// <summary>
    /// Gets the trace canal
    /// </summary>
    IScsCanal TraceCanal { get; }
}
