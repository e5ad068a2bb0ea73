using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы `add_room` — добавить в план здания ASU помещение (зону).
/// </summary>
public sealed record AddRoomArgs(
    string? Plan = null,
    string? Number = null,
    string? Name = null,
    double? Width = null,
    double? Depth = null,
    double? X = null,
    double? Y = null,
    ImmutableArray<LevelPoint>? Points = null,
    double? Height = null,
    string? Territory = null);

/// <summary>
/// Вывод `add_room`.
/// </summary>
public sealed record AddRoomResult(
    string Level,
    RoomView Room);
