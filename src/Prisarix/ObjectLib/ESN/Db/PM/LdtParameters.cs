/*
 * Holds the header fields of an LDT file in the order LdtLoader reads them. LdtResult keeps the
 * whole object but reads only KccSymmetryType.
 */
namespace Prisarix.ObjectLib.ESN.Db.PM;

public sealed class LdtParameters
{
    public string Manufacture { get; set; }

    public LightSourceType LightSourceType { get; set; }

    /// <summary>
    /// LdtLoader maps file code 4 to VerticalPlane | Bilaterally90270 and code 3 to
    /// Bilaterally90270, and casts any other code directly.
    /// </summary>
    public KccSymmetry KccSymmetryType { get; set; }

    /// <summary>
    /// Together with the symmetry type, this count sets how many horizontal angles and intensity
    /// planes LdtLoader reads.
    /// </summary>
    public int HorizontalAnglesCount { get; set; }

    public double HorizontalAnglesDistance { get; set; }

    /// <summary>
    /// This count is the number of intensities read per stored horizontal plane.
    /// </summary>
    public int VerticalAnglesCount { get; set; }

    public double VerticalAnglesDistance { get; set; }

    public string MeasurementReport { get; set; }

    public string LuminaireName { get; set; }

    public int LuminaireCount { get; set; }

    public string FileName { get; set; }

    public string DateUser { get; set; }

    public double LuminaireLength { get; set; }

    public double LuminaireWidth { get; set; }

    public double LuminaireHeight { get; set; }

    public double LuminousAreaLength { get; set; }

    public double LuminousAreaWidth { get; set; }

    public double LuminousAreaHeightH0Plane { get; set; }

    public double LuminousAreaHeightH90Plane { get; set; }

    public double LuminousAreaHeightH180Plane { get; set; }

    public double LuminousAreaHeightH270Plane { get; set; }

    public double DownwardFluxFraction { get; set; }

    public double LightOutputRatioLuminaire { get; set; }

    public double ConversionFactorForIntensities { get; set; }

    public double RoadLuminaires { get; set; }

    /// <summary>
    /// LdtLoader skips six lines for each lamp set.
    /// </summary>
    public int StandardSetsOfLampsCount { get; set; }

}
