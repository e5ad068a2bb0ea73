using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.PM;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// Photometric source data for a lighting device: the KCC curve and the two
/// pre-resolved flux values (normal / emergency).
/// </summary>
internal sealed class LpmLightingPhotometry
{
    /// <summary>
    /// Shared instance with no curve and zero flux, used by skipped snapshots.
    /// </summary>
    public static readonly LpmLightingPhotometry None = new LpmLightingPhotometry(null, 0, 0);
    private readonly IKccResult _curve;
    private readonly double _fluxNormal;
    private readonly double _fluxEmergency;

    public LpmLightingPhotometry(IKccResult curve, double fluxNormal, double fluxEmergency)
    {
        _curve = curve;
        _fluxNormal = fluxNormal;
        _fluxEmergency = fluxEmergency;
    }

    /// <summary>
    /// The mode only selects which flux is used; both modes use the same curve.
    /// </summary>
    public double GetIlluminationValueAtAngles(double verticalAngle, double horizontalAngle, bool emergency)
    {
        return DbElLighting.CalculateIlluminationValue(_curve, emergency ? _fluxEmergency : _fluxNormal, verticalAngle, horizontalAngle);
    }
}
