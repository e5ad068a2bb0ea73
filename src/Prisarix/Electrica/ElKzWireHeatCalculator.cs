/*
 * Computes a short-circuit end temperature for every threaded cable in each feeder's group net and
 * stores the highest one on the group. CalculateKzWireHeat walks the feeders. For each feeder that
 * has a group net, it calls CalcFiderGroupNet and then the feeder's OnRebuildConnNet.
 * CalcFiderGroupNet uses GetMaxSegment to choose each cable's governing segment, derives a
 * pre-fault temperature, scales it by the fault energy and writes the result to the cable's Qk.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica;

[Component]
public sealed class ElKzWireHeatCalculator : IElKzWireHeatCalculator
{
	public void CalculateKzWireHeat(IAcadNet net, [ItemNotNull] System.Collections.Generic.IEnumerable<CaeFider> fiders)
	{
		foreach (CaeFider fider in fiders)
		{
			if (fider.FiderGroupNet != null)
			{
				CalcFiderGroupNet(fider.FiderGroupNet);
				fider.OnRebuildConnNet();
			}
		}
	}

	private void CalcFiderGroupNet([NotNull] ElGroupNet elGroupNet)
	{
		// Clears any earlier result first, so a group where no cable yields a positive temperature
		// ends with empty strings.
		elGroupNet.Group.SetTkz(string.Empty, string.Empty);
		double maxTkz = 0.0;
		double maxKzUseability = 0.0;
		bool isOnePhase = elGroupNet.Group.PhaseCount == DbFider.PhaseCountEnum.ONE;
		foreach (ElCableSummary elCableSummary in elGroupNet.CableTable.CabelSummaryList)
		{
			foreach (ElThreadedCable elThreadedCable in elCableSummary.CableList)
			{
				Prisarix.ObjectLib.WireCommon.Db.DbWires.ElWire wire = elThreadedCable.WireCable;
				if (wire != null)
				{
					if (wire.LongLoadCurrent > 0)
					{
						ElGroupCable maxSegment = GetMaxSegment(elThreadedCable, isOnePhase);
						if (maxSegment != null)
						{
							double T0 = 25.0;
							double isolationMaterialTlong = wire.WireMarkSafe.IsolationMaterialSafe.Tlong;
							// A non-positive isolation limit falls back to 70.
							double T1 = isolationMaterialTlong <= 0 ? 70.0 : isolationMaterialTlong;
							// The pre-fault temperature grows with the square of the load ratio;
							// e.g. T1 70, Icalc 50 and long-load current 100 give 25 + 45 * 0.25 =
							// 36.25.
							double T_normal = T0 + (T1 - T0) * System.Math.Pow(maxSegment.Icalc / elThreadedCable.LongLoadCurrent, 2.0);
							double Ikz_maxButton = 0.0;
							if (isOnePhase)
							{
								Ikz_maxButton = maxSegment.CalcData.Ikz_max_1.Ikz;
							}
							else
							{
								Ikz_maxButton = maxSegment.CalcData.Ikz_max_3.Ikz;
							}
							double timeOff = elGroupNet.Group.GetTimeOff(Ikz_maxButton);
							if (timeOff <= 0.0)
							{
								// A zero or negative trip time is replaced by 0.010, so the energy
								// term below is never zero.
								timeOff = 0.010;
							}
							double Iktd = System.Math.Pow(Ikz_maxButton, 2.0) * timeOff;
							int parallelCableNumber = elThreadedCable.ParallelCableNumber;
							if (parallelCableNumber <= 0)
							{
								parallelCableNumber = 1;
							}
							// Parallel cables add their cross-sections; a count of zero or less is
							// treated as one.
							double Sk = wire.SectionalAreaL * parallelCableNumber;
							double b = wire.WireMarkSafe.MaterialSafe.Bconst * Iktd / System.Math.Pow(Sk, 2.0);
							double pow = System.Math.Pow(System.Math.E, b);
							// With b = 0, pow is 1, so the result equals T_normal; e.g. 36.25
							// stays 36.25.
							double tkz_final = T_normal * pow + 228.0 * (pow - 1.0);
							elThreadedCable.Qk = tkz_final;
							// Tracks the hottest cable together with the TkzUseabilityMin of that
							// same cable's isolation.
							if (elThreadedCable.Qk > maxTkz)
							{
								maxTkz = elThreadedCable.Qk;
								maxKzUseability = elThreadedCable.WireCable.WireMarkSafe.IsolationMaterialSafe.TkzUseabilityMin;
							}
						}
					}
				}
			}
		}
		if (maxTkz > 0.0)
		{
			// The temperature is rounded to whole units; both values are formatted with the
			// current culture.
			elGroupNet.Group.SetTkz(System.Math.Round(maxTkz, 0).ToString(), maxKzUseability.ToString());
		}
	}

    /// <summary>
    /// Returns the segment with the largest Icalc, breaking ties within 0.00001 by the larger fault
    /// current; returns null when there are no segments or none beats the zero starting values.
    /// </summary>
    private ElGroupCable GetMaxSegment([NotNull] ElThreadedCable cable, bool isOnePhase)
    {
        double maxIcalc = 0.0;
        double maxIkz = 0.0;
        ElGroupCable result = null;
        foreach (ElGroupCable segment in cable.Segments)
        {
            double currentIkz = 0;
            if (isOnePhase)
            {
                currentIkz = segment.CalcData.Ikz_max_1.Ikz;
            }
            else
            {
                currentIkz = segment.CalcData.Ikz_max_3.Ikz;
            }
            // Example: segments (Icalc 10, Ikz 3) then (10, 5) select the second; (10, 5) then
            // (12, 1) also select the second.
            if (segment.Icalc.EqualsWithEpsilon(maxIcalc, 0.00001))
            {
                if (maxIkz < currentIkz)
                {
                    maxIcalc = segment.Icalc;
                    result = segment;
                    maxIkz = currentIkz;
                }               
            }
            else if (segment.Icalc > maxIcalc)
            {
                maxIcalc = segment.Icalc;
                result = segment;
                maxIkz = currentIkz;
            }
            
        }
        return result;
    }
}
