using System.Threading;
using System.Threading.Tasks;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

//! Передача запросов мосту. Sends requests to the bridge
public interface IBridgeTransport
{
	/// <summary>
	/// Every tool call leads to one request and one response; the token lets a caller cancel one
	/// that is waiting.
	/// </summary>
	Task<BridgeResponse> SendAsync(BridgeRequest request, CancellationToken cancellationToken);
}
