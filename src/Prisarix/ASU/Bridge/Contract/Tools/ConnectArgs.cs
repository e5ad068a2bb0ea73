using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Вход <c>connect_circuit_to_elements</c> (§15.6). Нужно либо <see cref="Nodes"/> + <see cref="Element"/>
/// (node-driven path), либо <see cref="Cable"/> (cable-driven path, §15.4): первые <c>pole_count × 2</c>
/// core'ов на разъёмы ПУ, дальше — универсалы на устройства.
/// </summary>
public sealed record ConnectArgs(
    string Device,
    ImmutableArray<string>? Nodes = default,
    string? Element = default,
    int? Port = default,
    bool Preview = false,
    bool Move = false,
    string? Cable = default);
