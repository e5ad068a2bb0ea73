using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Состояние «черного ящика».
/// </summary>
public sealed record BlackBoxView(
    int WaitingSignals,
    ImmutableArray<PortNeedView> Needs,
    ImmutableArray<string> ControllersWithoutCabinet);
