/*
 * Supplies the zone names offered for a fire point sensor. It asks the zone provider, resolved
 * once from CwPlatform when the converter is built, for the names belonging to the sensor's
 * FireProtectionZoneType, and returns them ordered by a StringNumberComparer.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Collections;

namespace Prisarix.OPS.Impl.Devices.FireAlarm;

public sealed class FireProtectionZoneNamesConverter : ValueListConverter<OpsFirePointSensor, string>
{
    private readonly IExistingFireProtectionZoneProvider _fireProtectionZoneTypesProvider =
        CwPlatform.ResolveNotNull<IExistingFireProtectionZoneProvider>();

    protected override List<string> GetValues(OpsFirePointSensor firePointSensor)
    {
        // A null sensor is rejected here, before its zone type is read below.
        ThrowIf.Variable.IsNull(firePointSensor, nameof(firePointSensor));
        return _fireProtectionZoneTypesProvider
            .GetZoneNamesByZoneType(firePointSensor.FireProtectionZoneType)
            .OrderBy(z => z, new StringNumberComparer())
            .ToList();
    }
}
