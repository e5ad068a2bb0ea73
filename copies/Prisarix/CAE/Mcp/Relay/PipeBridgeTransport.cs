using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>The named pipe to the current Windows user's evviVel bridge.</summary>
public sealed class PipeBridgeTransport : IBridgeTransport
{
    private readonly BridgePipeClient _client;

    /// <summary>Creates the transport.</summary>
    /// <param name="product">Product whose pipe to call.</param>
    public PipeBridgeTransport(BridgeProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        _client = BridgePipeClient.ForCurrentUser(product);
    }

    /// <inheritdoc/>
    public Task<BridgeResponse> SendAsync(BridgeRequest request, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(request);

        return _client.SendAsync(request, cancellationToken);
    }
}
