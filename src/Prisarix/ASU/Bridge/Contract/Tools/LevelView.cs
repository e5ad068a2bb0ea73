using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// One level of the project's level register: its name, the building it
/// belongs to, its elevation and height, the plans and rooms on it and the
/// ids of the elements placed on it. <see cref="RoomCount"/> is optional.
/// </summary>
public sealed record LevelView(
    string Name,string Building,double Elevation,double Height,
    ImmutableArray<string> Plans,ImmutableArray<RoomView> Rooms,
    ImmutableArray<string> Placed,int? RoomCount=null);
