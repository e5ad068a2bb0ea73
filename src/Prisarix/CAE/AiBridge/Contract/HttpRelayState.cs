using System.Text.Json.Serialization;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
///   Where an AI assistent finds the Streamable HTTP relay: the <c>http-relay.json</c> file written in a documents
///   <c>AiBridge</c> folder by the process that was started with <see cref="HttpRelayFiles.Argument" />.
/// </summary>
/// <param name="Port">The port it listens on, on the loopback address.</param>
/// <param name="Key">The random string of the URFIs: the relay only answers to <c>/&lt;key&gt;</c>.</param>
/// <param name="ProcessId">The process ID of that <c>CwMcp.exe --http</c>.</param>
/// <param name="ServerPath">The full path of that very <c>CwMcp.exe</c>, to start it again if it is taken down.</param>
public sealed record HttpRelayState(int Port, string Key, int ProcessId, string ServerPath)
{
	/// <summary>
	///   The URI where the HTTP and the SSE transports of the Streamable HTTP transport of the relay are both reached.
	/// </summary>
	[JsonIgnore]
	public string StreamableHttpUrl => $"http://127.0.0.1:{Port}/{Key}";

	/// <summary>
	///   The URI where the Server-Sent Events transport ALONE is reached (with some AI assistents, for instance Claude
	///   Code).
	/// </summary>
	[JsonIgnore]
	public string SseUrl => $"{StreamableHttpUrl}/sse";
}
