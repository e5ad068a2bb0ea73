/*
 * Unplace arguments: an optional nullable names array and an optional element.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record UnplaceArgs(ImmutableArray<string>? Names = null, string? Element = null);
