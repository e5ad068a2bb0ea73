namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// A sign stand: how it is turned, how tall it is and which sign it carries.
/// </summary>
public sealed record PlaceStand(double Rotation, double Height, string Sign);
