/*
 * Argument and result records for editing a location; only Level is required.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record EditLocationArgs(
        string Level,
        string? Building = null,
        string? Room = null,
        string? Name = null,
        string? Number = null,
        double? Elevation = null,
        double? Height = null,
        string? Territory = null);

/// <summary>
/// Unlike the arguments, Building, Elevation and Height are non-nullable here, and a RoomView is
/// added.
/// </summary>
public sealed record EditLocationResult(string Level, string Building, double Elevation, double Height, RoomView Room);
