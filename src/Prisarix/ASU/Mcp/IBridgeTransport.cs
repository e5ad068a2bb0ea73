using System.Threading;
using System.Threading.Tasks;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Mcp;

/// <summary>
/// One question and its answer over the local bridge, kept apart from the wire
/// so the relay can be exercised without evviVel running.
/// </summary>
public interface IBridgeTransport
{
    /// <summary>
    /// The returned task carries the bridge's reply; a failure to reach the bridge surfaces as an
    /// exception.
    /// </summary>
    Task<BridgeResponse> SendAsync(BridgeRequest request, CancellationToken cancellationToken);
}
