/*
 * Verifies fire room zone parts set to algorithm C. A part needs two sensors of the same kind,
 * either non-address or address. Otherwise it yields one error on its room contour.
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

internal sealed class OpsAlgorithmCCheck : OpsFireZoneAlgorithmBaseCheck
{
    public OpsAlgorithmCCheck(
        IAcadNet net,
        OpsNetFireZones netFireZones)
        : base(net, netFireZones)
    {
        this.Text = OpsCoreLocalizationDictionary.AlgorithmCCheck.GetLocalizedString();
        this.NameOfCheck = OpsCoreLocalizationDictionary.AlgorithmCCheckDescription.GetLocalizedString();
    }

    protected override bool ZoneFilter(FloorFireRoomZonePart zone)
    {
        return zone.Algorithm == OpsFpInstallAlgorithms.AlgorithmC;
    }

    protected override void CheckZone(FloorFireRoomZonePart floorFireZone)
    {
        Guard.ThrowIf.Argument.IsNull(floorFireZone, nameof(floorFireZone));

        if (floorFireZone.NotAddressSensors.Count >= 2)
        {
            this.CountSuccObject++;
            return;
        }

        // The counts are not combined. One non-address plus one address sensor meets neither
        // threshold and is reported.
        if (floorFireZone.AddressSensors.Count >= 2)
        {
            this.CountSuccObject++;
            return;
        }

        var caeCheckErrorObj = new CaeCheckErrorObj(
            string.Format(
                OpsCoreLocalizationDictionary.Помещение__0__1__НеЗащищеноПоАлгоритмуC.GetLocalizedString(),
                floorFireZone.Room.Contour.RoomName,
                floorFireZone.ZoneName));

        // The room contour is attached as the error object, as in the other algorithm checks.
        caeCheckErrorObj.AddErrorObj(floorFireZone.Room.Contour);
        this.ErrorList.Add(caeCheckErrorObj);
        this.CountErrorObject++;
    }
}
