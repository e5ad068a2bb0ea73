/*
 * Supplies every zone type the zone provider reports, ordered by a StringNumberComparer. The
 * argument passed to GetValues is ignored, so every call returns the same list whatever object it
 * is given.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Collections;

namespace Prisarix.OPS.Impl.Devices.FireAlarm;

public sealed class FireProtectionZonesConverter : ValueListConverter<object, string>
{
    private readonly IExistingFireProtectionZoneProvider _fireProtectionZoneTypesProvider =
        CwPlatform.ResolveNotNull<IExistingFireProtectionZoneProvider>();

    protected override List<string> GetValues(object objects) =>
        _fireProtectionZoneTypesProvider
            .GetZoneTypes()
            .OrderBy(z => z, new StringNumberComparer())
            .ToList();
}
