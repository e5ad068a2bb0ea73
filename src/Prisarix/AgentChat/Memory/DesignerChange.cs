namespace Prisarix.AgentChat.Memory;

/// <summary>
/// What happened to memory between two model round trips.
/// </summary>
/// <param name="Product">The product part's change, <c>null</c> when it was untouched or never read.</param>
/// <param name="Project">The project part's change, <c>null</c> when it was untouched or never read.</param>
internal sealed record DesignerChange(MemoryText? Product, MemoryText? Project);
