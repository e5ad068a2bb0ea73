namespace Prisarix.ASU.Mcp;

/// <summary>
/// The arguments of a tool that takes none: they travel to the bridge as an empty JSON object.
/// </summary>
public sealed record EmptyArgs;
