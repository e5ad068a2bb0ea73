using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Выход <c>connect_circuit_to_elements</c>. При <c>Preview=true</c> — ничего не меняется,
/// <c>Signals</c> — каким стал бы план.
/// </summary>
public sealed record ConnectResult(
    int Placed,
    ImmutableArray<PlacedSignalView> Signals,
    ImmutableArray<string> NotPlaced,
    bool Preview,
    ImmutableArray<string> Notes,
    int NewLines,
    string? Cable);
