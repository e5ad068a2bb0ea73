namespace Evos.Api.Model.Read;

/// <summary>
/// A placement as it travels in read results: the translation X, Y, Z (in metres) first, then the
/// rows of the rotation, so <c>MatrixValues[2]</c> is the elevation.
/// </summary>
public sealed class DtoTransformationMatrix
{
    /// <summary>
    /// The values of the matrix: translation X, Y, Z, then the rotation rows.
    /// </summary>
    public double[] MatrixValues { get; set; }
}
