using System;
using System.Reflection;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Mcp.Relay;

/// <summary>What one relay serves: the route to evviVel, the tools and the texts for the AI, and the file with the rights of the AI.</summary>
/// <param name="Bridge">The names and the protocol parameters of the route.</param>
/// <param name="Instructions">The text about the features, told to the AI.</param>
/// <param name="Tools">The assembly that holds the tools and the prompts.</param>
/// <param name="NotRunning">The text for a call with no evviVel to answer it.</param>
/// <param name="KindOf">The kind of a tool by its name.</param>
/// <param name="AccessFile">The file with the rights of the AI.</param>
public sealed record RelayProduct(BridgeProduct Bridge, string Instructions, Assembly Tools, string NotRunning, Func<string, ToolKind> KindOf, string AccessFile);
