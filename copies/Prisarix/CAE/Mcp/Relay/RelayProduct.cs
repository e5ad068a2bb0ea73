using System.Reflection;

using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>What the relay of one product is made of: its bridge, its tools, their access, and the
/// words it tells the AI when evviVel is closed.</summary>
public sealed record RelayProduct(BridgeProduct Bridge, string Instructions, Assembly Tools, string NotRunning, IToolKinds Kinds, string AccessFile);
