/*
 * Turns a battery compartment into specification entries. It yields at most one OpsStorageBattery,
 * which carries the battery's DbId and the compartment's BatteryCount.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.OPS.Interfaces.OpsSubjectArea;

namespace Prisarix.OPS.Impl.Devices.FireAlarm;

public static class OpsBatteryCompartmentExtension
{
    public static IEnumerable<IDbSpecificationObject> GetBatteries(this IBatteryCompartment batteryCompartment)
    {
        if (!batteryCompartment.HasBatteries)
        {
            yield break;
        }
        // If HasBatteries is true but Battery is null, the sequence is still empty.
        if (batteryCompartment.Battery is { } battery)
        {
            // The cast requires the compartment to also be an INetObject, and the new entry is
            // created on that same net.
            yield return new OpsStorageBattery(((INetObject)batteryCompartment).Net)
            {
                DbId = battery.DbId,
                SpecCount = batteryCompartment.BatteryCount
            };
        }
    }
}
