using Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// Immutable per-lighting snapshot: position, axes, reflection coefficient, the
/// modes it contributes to and the embedded <see cref="LpmLightingPhotometry"/>.
/// </summary>
internal sealed class LpmLightingSnapshot
{
    /// <summary>Snapshot for a lighting that contributes to neither mode.</summary>
    public static readonly LpmLightingSnapshot Skipped = new LpmLightingSnapshot();
    private readonly LpmLightingModes _modes;

    /// <summary>
    /// Only builds Skipped: its modes are None and its position and axes are left at their
    /// defaults.
    /// </summary>
    private LpmLightingSnapshot()
    {
        Photometry = LpmLightingPhotometry.None;
    }

    public LpmLightingSnapshot(Point3d position, Point3d opticAxe, Point3d longAxe, LpmLightingModes modes, double reflectionCoefficient, LpmLightingPhotometry photometry)
    {
        ThrowIf.Argument.IsNull(photometry, nameof(photometry));
        Position = position;
        OpticAxe = opticAxe;
        LongAxe = longAxe;
        ReflectionCoefficient = reflectionCoefficient;
        Photometry = photometry;
        _modes = modes;
    }

    public Point3d Position { get; }
    public Point3d OpticAxe { get; }
    public Point3d LongAxe { get; }
    public double ReflectionCoefficient { get; }

    public LpmLightingPhotometry Photometry { get; }

    /// <summary>Contributes to the normal (work-lighting) accumulation.</summary>
    public bool ActiveNormal => (_modes & LpmLightingModes.Normal) != 0;

    /// <summary>Contributes to the emergency accumulation.</summary>
    public bool ActiveEmergency => (_modes & LpmLightingModes.Emergency) != 0;

    /// <summary>True when it contributes to at least one of the two modes.</summary>
    public bool Contributes => _modes != LpmLightingModes.None;
}
