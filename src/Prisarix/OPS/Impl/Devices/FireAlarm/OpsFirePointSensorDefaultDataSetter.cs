/*
 * Gives a new point fire sensor its default label, an empty manual zone, the first zone type
 * offered by the provider and an empty zone name.
 */
using System.Linq;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.Utils;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.OPS.Impl.Devices.FireAlarm;

[Component]
public sealed class OpsFirePointSensorDefaultDataSetter : IDefaultDataSetterT<OpsFirePointSensor>
{
    private readonly IFireProtectionZoneTypesProvider _fireProtectionZoneTypesProvider;

    public OpsFirePointSensorDefaultDataSetter(IFireProtectionZoneTypesProvider fireProtectionZoneTypesProvider)
    {
        _fireProtectionZoneTypesProvider = fireProtectionZoneTypesProvider;
    }

    public void SetupObject(OpsFirePointSensor objToSetup)
    {
        objToSetup.Label = ObjectLibOpsLocalizationDictionary.P_FPS_START.GetLocalizedString();
        objToSetup.ManualFireAlarmFireZone = string.Empty;
        var firstZoneTypeName = _fireProtectionZoneTypesProvider.GetZoneTypes().FirstOrDefault();
        // The type is set before the zone because the type setter clears the zone; with no zone
        // types available an empty string is used.
        objToSetup.FireProtectionZoneType = firstZoneTypeName ?? string.Empty;
        objToSetup.FireProtectionZone = string.Empty;
    }
}
