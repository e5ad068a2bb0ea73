namespace Prisarix.ASU.Arrangement;

/// <summary>
/// A device standing in a cabinet: its project link, where that link puts it, and the
/// catalogue copy carrying its dimensions and connectors.
/// </summary>
/// <param name="Key">The device's link in the project.</param>
/// <param name="Position">Its place in the cabinet.</param>
/// <param name="Device">Its catalogue record.</param>
public readonly record struct StandingDevice(ArrangedKey Key, string? Position, Prisarix.Data.IDbObject Device);
