using System.Reflection;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// What changes between the relays of two products: which app to find and
/// start, what the AI reads about it, the list of tools, and what to say when
/// the user has not opened the app.
/// </summary>
/// <param name="Bridge">The evviVel AI bridge of the product this relay serves.</param>
/// <param name="Instructions">What the AI reads about the product at the start.</param>
/// <param name="Tools">The assembly whose visible static tool methods build the list.</param>
/// <param name="NotRunning">What the AI is told when the user has not opened the product.</param>
/// <param name="Kinds">The kinds of the product's tools.</param>
/// <param name="AccessFile">The product's readable rights file, or <see langword="null"/>.</param>
public sealed record RelayProduct(
    BridgeProduct Bridge,
    string Instructions,
    Assembly Tools,
    string NotRunning,
    IToolKinds Kinds,
    string? AccessFile
);
