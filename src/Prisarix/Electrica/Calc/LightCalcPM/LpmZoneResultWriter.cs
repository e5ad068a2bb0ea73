/*
 * Moves a zone's computed grid into the input data's two result sets and switches the completion
 * flag around that move.
 */
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc.LightCalcPM;

internal static class LpmZoneResultWriter
{
    public static void Reset(LpmInputData data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        // Completion is cleared first, then both result lists are replaced by empty ones.
        data.LpmArea.LpmCalcData.PmCalcComplete = false;
        data.ResultData.ResultPoints = new List<AmplitudePoint>();
        data.ResultDataEmergency.ResultPoints = new List<AmplitudePoint>();
    }

    public static void Write(LpmInputData data, LpmZoneGrid grid)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        Guard.ThrowIf.Argument.IsNull(grid);

        data.ResultData.ResultPoints = grid.NormalPoints;
        data.ResultDataEmergency.ResultPoints = grid.EmergencyPoints;
        // Set only after both point lists are stored; the grid's lists are assigned by reference.
        data.LpmArea.LpmCalcData.PmCalcComplete = true;
    }
}
