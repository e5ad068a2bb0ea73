using ModelContextProtocol.Server;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>A tool collection that the server reads on every request, so a tool that appears later
/// can be told to the client through <see cref="NotifyListChanged"/>.</summary>
internal sealed class RelayToolCollection : McpServerPrimitiveCollection<McpServerTool>
{
        /// <summary>Tells the client that the tools list has changed.</summary>
        public void NotifyListChanged() => RaiseChanged();
}
