namespace Evos.Api.Model.Read;

/// <summary>
/// A point as the exchange server sends it, in metres. Only the values: the conversion to the CAD
/// geometry lives beside the geometry.
/// </summary>
public sealed partial class DtoPoint3d
{
    /// <summary> The X coordinate. </summary>
    public double X { get; set; }

    /// <summary> The Y coordinate. </summary>
    public double Y { get; set; }

    /// <summary> The Z coordinate. </summary>
    public double Z { get; set; }
}
