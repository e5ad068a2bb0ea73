/*
 * Checks voice-alarm rooms for the spacing between adjacent sound notifiers. For each room with a
 * voice-alarm sound pressure extension, it collects the sound notifiers inside the room contour
 * and turns them into 3D points. A pair finder then pairs up adjacent points, and each pair's
 * distance is rounded and compared with a maximum derived from the room's noise level. Each faulty
 * pair becomes its own error, while the room as a whole adds one to either the error count or the
 * success count.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.OpsModule;
using Prisarix.OPS.SoundService.Rules;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Utils.Point3d;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.OPS.CheckModule;

/// <summary>
///Проверка of the distance between adjacent voice notifiers in rooms.
/// </summary>
public sealed class OpsVoiceNotifierDistanceCheck : CaeBaseCheck
{
    /// <summary>
    /// All distances here are in millimetres and are converted to metres only for display.
    /// </summary>
    private const double MmInMeter = 1000d;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="net">Сеть.</param>
    public OpsVoiceNotifierDistanceCheck(IAcadNet net) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Text = OpsCoreLocalizationDictionary.VoiceNotifierDistanceCheckName.GetLocalizedString();
        // The first two values go through FormatMeters, so 6000 and 16000 appear as 6 and 16. The
        // third value is formatted as it stands, without conversion.
        NameOfCheck = string.Format(
            OpsCoreLocalizationDictionary.VoiceNotifierDistanceCheckDescription.GetLocalizedString(),
            FormatMeters(6000d),
            FormatMeters(16000d),
            DoubleParser.ToString(65d, null));
    }

    /// <inheritdoc/>
    protected override void Check()
    {
        // The localized room label is read once and reused in every error message.
        var roomKindName = WireCommonLocalizationDictionary.Помещение.GetLocalizedString();

        foreach (var roomArea in AcadNet.GetNodes<IRoomContour>())
        {
            CheckRoom(roomArea, roomKindName);
        }
    }

    private void CheckRoom(IRoomContour room, string roomKindName)
    {
        // Rooms without the extension, or whose notification method is not VoiceAlarm, are skipped
        // and counted neither way.
        if (!room.TryGetExtension(out IOpsSoundPressureLevelExtension? noiseData)
            || noiseData.FireAlarmNotificationMethod != FireAlarmNotificationMethod.VoiceAlarm)
        {
            return;
        }

        var voiceNotifiers = CollectVoiceNotifiers(room);
        // A room with no sound notifiers is also left out of both counts.
        if (voiceNotifiers.Count is 0)
        {
            return;
        }

        var maxDistanceMm = OpsNotificationRules.GetMaxAdjacentNotifierDistanceMm(noiseData.NoiseLevel);
        var hasFaultyPair = false;

        // The point list keeps the order of voiceNotifiers, so FirstIndex and SecondIndex map
        // straight back to the notifiers.
        foreach (var pair in OpsAdjacentPointPairFinder.Find(GetPositions(voiceNotifiers)))
        {
            // The distance is rounded to whole millimetres before the comparison. With a limit of
            // 6000, a distance of 6000.4 rounds to 6000 and passes, while 6000.5 rounds to 6001
            // and is reported.
            var roundedDistanceMm = RoundToMillimeters(pair.Distance);
            if (!roundedDistanceMm.LessOrEqual(maxDistanceMm))
            {
                hasFaultyPair = true;
                ReportError(roomKindName, room.RoomName, noiseData.NoiseLevel, voiceNotifiers[pair.FirstIndex],
                    voiceNotifiers[pair.SecondIndex], roundedDistanceMm, maxDistanceMm);
            }
        }

        // The room is counted once, however many of its pairs fail.
        if (hasFaultyPair)
        {
            CountErrorObject++;
        }
        else
        {
            CountSuccObject++;
        }
    }

    private List<IOpsNotifier> CollectVoiceNotifiers(IAreaContour contour)
    {
        var result = new List<IOpsNotifier>();

        foreach (var areaObject in AcadNet.ModelAreaData.GetObjectsInsideArea(
                     contour,
                     typeof(IOpsNotifier),
                     true))
        {
            // Only objects whose Db is an IDbOpsNotifier of the SoundNotifier type are kept; any
            // other notifier found in the area is ignored.
            if (areaObject is not IOpsNotifier
                {
                    Db: IDbOpsNotifier
                    {
                        NotifierType: OpsNotifierTypeEnum.SoundNotifier,
                    },
                } notifier)
            {
                continue;
            }

            result.Add(notifier);
        }

        return result;
    }

    private static List<Point3d> GetPositions(IReadOnlyList<IOpsNotifier> notifiers)
    {
        var result = new List<Point3d>(notifiers.Count);
        foreach (var notifier in notifiers)
        {
            var position = notifier.AreaPosition;
            // The height coordinate comes from MountingHeightMm rather than from the area
            // position, so distances also reflect differences in mounting height.
            result.Add(new Point3d(position.X, position.Y, notifier.MountingHeightMm));
        }

        return result;
    }

    private void ReportError(
        string contourKindName,
        string contourName,
        double noiseLevel,
        IOpsNotifier first,
        IOpsNotifier second,
        double distanceMm,
        double maxDistanceMm)
    {
        // Both notifiers of the pair are attached to a single error. Distance and limit are shown
        // in metres, and the noise level is shown unconverted.
        var errorObject = new CaeCheckErrorObj(string.Format(
            OpsCoreLocalizationDictionary.VoiceNotifierDistanceCheckError.GetLocalizedString(),
            contourKindName,
            contourName,
            first.Label,
            second.Label,
            FormatMeters(distanceMm),
            FormatMeters(maxDistanceMm),
            DoubleParser.ToString(noiseLevel, null)));
        errorObject.AddErrorObj(first);
        errorObject.AddErrorObj(second);
        ErrorList.Add(errorObject);
    }

    /// <summary>
    /// For example, 1234.5 becomes 1235 and 1234.49 becomes 1234.
    /// </summary>
    private static double RoundToMillimeters(double distanceMm)
        => Math.Round(distanceMm, MidpointRounding.AwayFromZero);

    /// <summary>
    /// For example, 16000 mm is formatted as 16.
    /// </summary>
    private static string FormatMeters(double distanceMm)
        => DoubleParser.ToString(distanceMm / MmInMeter, null);
}
