using System.Threading;
using System.Threading.Tasks;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Common.Guard;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Mcp;

/// <summary>
/// Reaches evviVel through the bridge's named pipe client for the current user.
/// </summary>
public sealed class PipeBridgeTransport : IBridgeTransport
{
    public Task<BridgeResponse> SendAsync(BridgeRequest request, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(request, nameof(request));

        return _client.SendAsync(request, cancellationToken);
    }

    /// <summary>
    /// One client is created per transport and reused for every call.
    /// </summary>
    private readonly BridgePipeClient _client = BridgePipeClient.ForCurrentUser(Prisarix.ASU.Bridge.Contract.Tools.AsuBridge.Product);
}
