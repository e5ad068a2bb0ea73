using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Аргументы set_cable.</summary>
public sealed record SetCableArgs(
    string Cable,
    ImmutableArray<string>? Lines = null,
    string? Element = null);
