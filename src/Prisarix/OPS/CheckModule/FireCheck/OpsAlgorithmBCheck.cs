/*
 * Verifies fire room zone parts set to algorithm B. A part passes with at least two non-address
 * sensors or at least one address sensor, and otherwise yields one error on its room contour.
 */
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

internal sealed class OpsAlgorithmBCheck : OpsFireZoneAlgorithmBaseCheck
{
    public OpsAlgorithmBCheck(
        IAcadNet net,
        OpsNetFireZones netFireZones)
        : base(net, netFireZones)
    {
        this.Text = OpsCoreLocalizationDictionary.AlgorithmBCheck.GetLocalizedString();
        this.NameOfCheck = OpsCoreLocalizationDictionary.AlgorithmBCheckDescription.GetLocalizedString();
    }

    protected override bool ZoneFilter(FloorFireRoomZonePart zone)
    {
        return zone.Algorithm == OpsFpInstallAlgorithms.AlgorithmB;
    }

    protected override void CheckZone(FloorFireRoomZonePart floorFireZone)
    {
        Guard.ThrowIf.Argument.IsNull(floorFireZone, nameof(floorFireZone));

        // Unlike algorithm A, a manual push button does not count here.
        if (floorFireZone.NotAddressSensors.Count >= 2)
        {
            this.CountSuccObject++;
            return;
        }

        // One non-address plus one address sensor passes through this rule. One non-address sensor
        // alone fails, because the counts are never summed.
        if (floorFireZone.AddressSensors.Count >= 1)
        {
            this.CountSuccObject++;
            return;
        }

        var caeCheckErrorObj = new CaeCheckErrorObj(
            string.Format(
                OpsCoreLocalizationDictionary.Помещение__0__1__НеЗащищеноПоАлгоритмуB.GetLocalizedString(),
                floorFireZone.Room.Contour.RoomName,
                floorFireZone.ZoneName));

        // The error points at the room contour so the unprotected room is highlighted.
        caeCheckErrorObj.AddErrorObj(floorFireZone.Room.Contour);
        this.ErrorList.Add(caeCheckErrorObj);
        this.CountErrorObject++;
    }
}
