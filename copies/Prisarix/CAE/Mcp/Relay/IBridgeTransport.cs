using System.Threading;
using System.Threading.Tasks;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>The way a relay talks to the program inside the project of evviVel.</summary>
public interface IBridgeTransport
{
        /// <param name="request">What to send.</param>
        /// <returns>what came back</returns>
        Task<BridgeResponse> SendAsync(BridgeRequest request, CancellationToken cancellationToken);
}
