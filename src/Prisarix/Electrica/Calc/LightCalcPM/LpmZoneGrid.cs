/*
 * Carries one zone's computed normal and emergency lighting point lists. Both are required and
 * kept as the same list objects, which LpmZoneResultWriter.Write then stores into the results.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc.LightCalcPM;

internal sealed class LpmZoneGrid
{
    public LpmZoneGrid(List<AmplitudePoint> normalPoints, List<AmplitudePoint> emergencyPoints)
    {
        Guard.ThrowIf.Argument.IsNull(normalPoints);
        Guard.ThrowIf.Argument.IsNull(emergencyPoints);

        NormalPoints = normalPoints;
        EmergencyPoints = emergencyPoints;
    }

    public List<AmplitudePoint> NormalPoints { get; }
    public List<AmplitudePoint> EmergencyPoints { get; }
}
