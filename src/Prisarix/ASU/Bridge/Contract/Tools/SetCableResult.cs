using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Результат set_cable: кабель и итоговый набор линий.</summary>
public sealed record SetCableResult(
    string Cable,
    ImmutableArray<string> Lines);
