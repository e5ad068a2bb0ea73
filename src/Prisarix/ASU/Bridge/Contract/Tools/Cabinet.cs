using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Устройство шкафа.
/// </summary>
public sealed record CabinetDeviceView(
    string Address,
    string Device,
    string Host);

/// <summary>
/// Шкаф.
/// </summary>
public sealed record CabinetView(
    string Position,
    ImmutableArray<CabinetDeviceView> Devices);
