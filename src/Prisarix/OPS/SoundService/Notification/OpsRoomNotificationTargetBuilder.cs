/*
 * Turns the net's room contours into notification targets for one alarm method. A room is kept
 * only if it has an acoustic extension whose method matches the requested one and the warning zone
 * provider returns a zone for it. Any other room is skipped silently. Each kept room becomes a
 * Room-kind target whose location text comes from its building index, with -1 meaning the location
 * is undefined.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.OPS.SoundService.Notification;

/// <summary>
/// Составляет записи для помещений.
/// </summary>
[Component]
public sealed class OpsRoomNotificationTargetBuilder
    : IOpsNotificationTargetBuilder
{
    /// <summary>
    /// This sentinel is tested by both the undefined-location flag and GetLocationName, so the two
    /// always agree.
    /// </summary>
    private const int UndefinedBuildingIndex = -1;

    private readonly IOpsWarningZoneProvider _warningZoneProvider;

    public OpsRoomNotificationTargetBuilder(
        IOpsWarningZoneProvider warningZoneProvider)
    {
        Guard.ThrowIf.Argument.IsNull(warningZoneProvider);

        _warningZoneProvider = warningZoneProvider;
    }

    /// <inheritdoc />
    public IReadOnlyList<OpsNotificationTarget> CollectTargets(
        IAcadNet net,
        FireAlarmNotificationMethod method)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        var result = new List<OpsNotificationTarget>();

        foreach (var room in net.GetNodes<IRoomContour>())
        {
            // The checks short-circuit: acoustics are read only after the extension is found, and
            // the warning zone provider is queried only for rooms whose method already matches.
            if (room.TryGetExtension(
                    out IOpsSoundPressureLevelExtension? acoustics) == false
                || acoustics.FireAlarmNotificationMethod != method
                || _warningZoneProvider.TryGetWarningZone(
                    room,
                    out var warningZone) == false)
            {
                continue;
            }

            // In the record service this flag is the second sort key, which places undefined rooms
            // after defined rooms of the same kind.
            var hasUndefinedLocation =
                room.BuildingIndex == UndefinedBuildingIndex;

            // The NotificationMethod passed here always equals the requested method, because the
            // filter above required them to match.
            result.Add(new OpsNotificationTarget(
                SourceContour: room,
                AcousticCharacteristics: acoustics,
                ContourKind: ContourKind.Room,
                LocationName: GetLocationName(room),
                HasUndefinedLocation: hasUndefinedLocation,
                ObjectName: room.RoomName,
                WarningZoneName: warningZone.ZoneName,
                NotificationMethod:
                    acoustics.FireAlarmNotificationMethod));
        }

        return result;
    }

    private static string GetLocationName(IRoomContour room)
    {
        if (room.BuildingIndex == UndefinedBuildingIndex)
        {
            return CaeProjectLocalizationDictionary
                .UndefinedBuildingIndex
                .GetLocalizedString();
        }

        // The localized floor template receives the building index as its single format argument;
        // for example, index 3 fills that template with 3.
        return string.Format(
            WireCommonLocalizationDictionary.FloorIndex.GetLocalizedString(),
            room.BuildingIndex);
    }
}
