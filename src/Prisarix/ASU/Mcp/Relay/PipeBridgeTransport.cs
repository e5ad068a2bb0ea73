using System.Threading;
using System.Threading.Tasks;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Mcp.Relay;

/// <summary>The way through the pipe to the copy of evviVel of the current user.</summary>
public sealed class PipeBridgeTransport : IBridgeTransport
{
    private readonly BridgePipeClient _client;

    /// <summary>Creates the transport.</summary>
    /// <param name="product">The names and the protocol parameters of the route.</param>
    public PipeBridgeTransport(BridgeProduct product)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        // The client is bound to the current user, so only this user's copy of evviVel is reached.
        _client = BridgePipeClient.ForCurrentUser(product);
    }

    /// <inheritdoc />
    public Task<BridgeResponse> SendAsync(BridgeRequest request, CancellationToken cancellationToken)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(request, nameof(request));
        return _client.SendAsync(request, cancellationToken);
    }
}
