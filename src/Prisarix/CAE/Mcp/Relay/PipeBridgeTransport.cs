using System.Threading;
using System.Threading.Tasks;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// The evviVel thread's local named pipe, measured against
/// <see cref="Prisarix.CAE.AiBridge.Contract.BridgeContract.ResponseTimeout"/> --
/// see <see cref="Prisarix.CAE.AiBridge.Contract.BridgePipeClient"/>.
/// </summary>
/// <remarks>
/// Lives in its own class so the relay is testable against an in-memory
/// transport.
/// </remarks>
public sealed class PipeBridgeTransport : IBridgeTransport {
    private readonly BridgePipeClient _client;

    /// <param name="product">The bridge of the product whose thread the exchange reaches.</param>
    public PipeBridgeTransport(BridgeProduct product) {
        Guard.ThrowIf.Argument.IsNull(product);
        // The pipe client is bound to the current user, so the relay only reaches a evviVel of the
        // same account.
        _client = BridgePipeClient.ForCurrentUser(product);
    }

    /// <inheritdoc />
    public Task<BridgeResponse> SendAsync(BridgeRequest request, CancellationToken cancellationToken) {
        Guard.ThrowIf.Argument.IsNull(request);
        // Failures of the exchange propagate as exceptions; the forwarder turns them into answers.
        return _client.SendAsync(request, cancellationToken);
    }
}
