/*
 * Verifies fire room zone parts set to algorithm A. ZoneFilter picks those parts, and CheckZone
 * passes a part that has any manual push button, at least two non-address sensors, or at least one
 * address sensor. Otherwise it adds one error tied to the room contour. Each part produces either
 * one success or one error.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.OPS.CheckModule.FireCheck;

internal sealed class OpsAlgorithmACheck : OpsFireZoneAlgorithmBaseCheck
{
    public OpsAlgorithmACheck(
        IAcadNet net,
        OpsNetFireZones netFireZones)
        : base(net, netFireZones)
    {
        this.Text = OpsCoreLocalizationDictionary.AlgorithmACheck.GetLocalizedString();
        this.NameOfCheck = OpsCoreLocalizationDictionary.AlgorithmACheckDescription.GetLocalizedString();
    }

    protected override bool ZoneFilter(FloorFireRoomZonePart zone)
    {
        return zone.Algorithm == OpsFpInstallAlgorithms.AlgorithmA;
    }

    protected override void CheckZone(FloorFireRoomZonePart floorFireZone)
    {
        Guard.ThrowIf.Argument.IsNull(floorFireZone, nameof(floorFireZone));

        // A manual push button satisfies the rule on its own, before the sensor counts are looked
        // at.
        if (floorFireZone.Sensors.Any(x => x.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.ManualPushButton))
        {
            this.CountSuccObject++;
            return;
        }

        // The two counts are tested separately, not summed. One non-address sensor with no address
        // sensor fails, while a single address sensor passes.
        if (floorFireZone.NotAddressSensors.Count >= 2)
        {
            this.CountSuccObject++;
            return;
        }

        if (floorFireZone.AddressSensors.Count >= 1)
        {
            this.CountSuccObject++;
            return;
        }

        var caeCheckErrorObj = new CaeCheckErrorObj(
            string.Format(
                OpsCoreLocalizationDictionary.Помещение__0__1__НеЗащищеноПоАлгоритмуА.GetLocalizedString(),
                floorFireZone.Room.Contour.RoomName,
                floorFireZone.ZoneName));

        // The room contour, not a sensor, is attached, because the problem is an unprotected room.
        caeCheckErrorObj.AddErrorObj(floorFireZone.Room.Contour);
        this.ErrorList.Add(caeCheckErrorObj);
        this.CountErrorObject++;
    }
}
