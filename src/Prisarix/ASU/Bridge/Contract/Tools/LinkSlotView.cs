using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// One slot of a device, for the linkDevice design tool.
/// </summary>
/// <param name="Name">The slot name.</param>
/// <param name="Kind">The link kind.</param>
/// <param name="Links">The peer links.</param>
public sealed record LinkSlotView(string Name, string Kind, ImmutableArray<string> Links);
