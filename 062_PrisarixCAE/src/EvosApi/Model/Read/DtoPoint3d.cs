namespace Evos.Api.Model.Read;

/// <summary>
/// A point of a read result (a room's reference point), in metres.
/// </summary>
public sealed class DtoPoint3d
{
    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }
}
