namespace Evos.Api.Model.Read;

/// <summary>
/// A transformation matrix as the exchange server sends it: twelve values, the translation (in
/// metres) and then the X, Y and Z axes. Only the values: the conversions to the CAD geometry
/// live beside the geometry, so that this class compiles where that geometry does not (the CDS
/// HTTP server).
/// </summary>
public sealed partial class DtoTransformationMatrix
{
    /// <summary> The number of values of a matrix. </summary>
    public const int ValueCount = 12;

    /// <summary>
    /// The values: translation X, Y, Z, then the X axis, the Y axis and the Z axis, three values each.
    /// </summary>
    public double[]? MatrixValues { get; set; }
}
