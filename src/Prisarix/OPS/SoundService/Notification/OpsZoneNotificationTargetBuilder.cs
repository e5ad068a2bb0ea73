/*
 * Collects notification targets for a net. An area model is built from the net, each of its zones
 * is turned into at most one target, and only targets whose notification method equals the
 * requested one are kept. A zone's target comes from its first contour that lies in a warning
 * zone, and that contour must also carry a sound-pressure extension. Zones that fail either test
 * give no target. The two injected services are null-checked once in the constructor.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.OPS.SoundService.Notification
{
    [Component]
    public sealed class OpsZoneNotificationTargetBuilder : IOpsNotificationTargetBuilder
    {
        private readonly IOpsWarningZoneProvider _warningZoneProvider;
        private readonly IOpsZoneAreaModelBuilder _areaModelBuilder;

        public OpsZoneNotificationTargetBuilder(IOpsWarningZoneProvider warningZoneProvider, IOpsZoneAreaModelBuilder areaModelBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(warningZoneProvider, nameof(warningZoneProvider));
            Guard.ThrowIf.Argument.IsNull(areaModelBuilder, nameof(areaModelBuilder));
            _warningZoneProvider = warningZoneProvider;
            _areaModelBuilder = areaModelBuilder;
        }

        /// <summary>
        /// Returns a new list, which is empty when no zone qualifies. Only the net is checked for
        /// null.
        /// </summary>
        public IReadOnlyList<OpsNotificationTarget> CollectTargets(IAcadNet net, FireAlarmNotificationMethod method)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            // Looked up once per call and then compared with each zone's territory name to flag
            // territories that are not defined.
            var undefinedName = LocalizationManagerExtension.GetLocalizedString<OpsCoreLocalizationDictionary>(OpsCoreLocalizationDictionary.TerritoryNotDefined);
            var result = new List<OpsNotificationTarget>();
            // Builds the area model once per call and walks all of its zones in order.
            foreach (var area in _areaModelBuilder.Build(net).Zones)
            {
                var target = CreateTarget(area, undefinedName);
                // Null results, meaning no warning-zone contour or no extension, are skipped
                // before the method is compared.
                if (target != null && target.NotificationMethod == method)
                {
                    result.Add(target);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the target for the zone, or null.
        /// </summary>
        private OpsNotificationTarget CreateTarget(OpsZoneArea area, string undefinedTerritoryName)
        {
            foreach (var contour in area.Contours)
            {
                // The first contour that has a warning zone decides the outcome. Later contours
                // are never examined, even if this one fails the next check.
                if(_warningZoneProvider.TryGetWarningZone(contour, out var warningZone))
                {
                    // If that deciding contour has no sound-pressure extension, the whole zone
                    // gives no target.
                    if(!contour.TryGetExtension<IOpsSoundPressureLevelExtension>(out var acousticCharacteristics))
                    {
                        return null;
                    }

                    // Passes the zone kind, the area's territory name and a flag for whether it
                    // equals the undefined name (string.Equals compares ordinally, so case
                    // matters). It also passes the area's zone name and the warning zone's name,
                    // and the notification method read from the extension, which CollectTargets
                    // filters on.
                    return new OpsNotificationTarget(contour, acousticCharacteristics, ContourKind.Zone, area.TerritoryName,
                        string.Equals(area.TerritoryName, undefinedTerritoryName), area.ZoneName, warningZone.ZoneName, acousticCharacteristics.FireAlarmNotificationMethod);
                }
            }

            // Reached when no contour of the zone lies in a warning zone, including when the zone
            // has no contours.
            return null;
        }
    }
}
