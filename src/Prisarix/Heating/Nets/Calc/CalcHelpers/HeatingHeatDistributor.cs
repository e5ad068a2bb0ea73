/*
 * Splits each device's heat among the traces that feed it. A trace's share is the fraction of the
 * device's rings that also pass through that trace, so a trace shared by all of the device's rings
 * gets all of its heat. Per-ring hash sets make the many membership checks fast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers;

[Component]
internal class HeatingHeatDistributor : IHeatingHeatDistributor
{
    public void DistributeHeat(IHeatingCalcNetwork network)
    {
        var rings = network.Rings;
        var htDevices = network.ModelObjects.OfType<IHeatingCalcDeviceModelObject>();
        var htTraces = network.ModelObjects.OfType<IHeatingCalcTraceModelObject>();
        var quickRingsHash = rings.ToDictionary(ring => ring, ring => new HashSet<IHeatingCalcModelObject>(ring.Objects));

        var htTracesList = htTraces.ToList();

        foreach (var htDeviceInfo in htDevices)
        {
            var ringsWithDevice = rings.Where(ring => quickRingsHash[ring].Contains(htDeviceInfo)).ToList();

            foreach (var curTrace in htTracesList)
            {
                var ringsWithCurrentTraceCount = ringsWithDevice.Count(ring => quickRingsHash[ring].Contains(curTrace));
                // A device that lies on no ring gives a count of 0 here, so the division below is
                // never reached with an empty ring list.
                if (ringsWithCurrentTraceCount != 0)
                {
                    // For example, heat 1000 with the device on 4 rings, 3 of which contain the
                    // trace, gives a portion of 750. The portion is rounded to 2 decimals.
                    var deviceHeatPortion = Math.Round(htDeviceInfo.Heat * (ringsWithCurrentTraceCount / (double)ringsWithDevice.Count), 2);
                    curTrace.AddDeviceHeatPortion(htDeviceInfo, deviceHeatPortion);
                }
            }
        }
    }
}
