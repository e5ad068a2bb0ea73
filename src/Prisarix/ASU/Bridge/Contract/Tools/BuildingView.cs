namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Здание плана.
/// </summary>
public sealed record BuildingView(
    string Number,
    double X,
    double Y,
    double Rotation);
