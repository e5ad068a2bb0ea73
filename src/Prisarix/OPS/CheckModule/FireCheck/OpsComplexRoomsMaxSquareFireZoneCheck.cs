/*
 * Limits fire zones that span several rooms. A zone with zero or one room part is skipped without
 * counting. A zone with more than five parts gets a count error and no area test. Otherwise the
 * zone passes when CalculateArea returns at most 500.0, and a larger area gives an area error.
 * Both errors attach the contour of every room in the zone.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule.FireCheck;

internal sealed class OpsComplexRoomsMaxSquareFireZoneCheck : OpsFireZoneBaseCheck
{
    public OpsComplexRoomsMaxSquareFireZoneCheck(
        IAcadNet net,
        OpsNetFireZones netFireZones)
        : base(net, netFireZones)
    {
        this.Text = OpsCoreLocalizationDictionary.FireProtectAreaMaxSquareOfSeveralRoomsCheck.GetLocalizedString();
        this.NameOfCheck = OpsCoreLocalizationDictionary.FireProtectAreaMaxSquareOfSeveralRoomsCheck.GetLocalizedString();
    }

    protected override void CheckZone(
        FloorFireZone floorFireZone)
    {
        Guard.ThrowIf.Argument.IsNull(floorFireZone, nameof(floorFireZone));

        var roomParts = floorFireZone.RoomZoneParts.ToList();
        // Single-room zones are outside this check and add neither success nor error.
        if (roomParts.Count <= 1)
        {
            return;
        }

        // Six parts fail here. The area test is then skipped, so a zone never gets both errors.
        if (roomParts.Count > 5)
        {
            var caeCheckErrorObj1 =
                new CaeCheckErrorObj(
                    string.Format(
                        OpsCoreLocalizationDictionary.Помещения__0__ЗКСПС__1__Больше_5_помещений.GetLocalizedString(),
                        floorFireZone.RoomNumbers,
                        floorFireZone.ZoneName));

            this.AddContoursToErrorObjects(floorFireZone, caeCheckErrorObj1);
            this.ErrorList.Add(caeCheckErrorObj1);
            this.CountErrorObject++;
            return;
        }

        // The limit is inclusive: an area of exactly 500.0 passes.
        if (floorFireZone.CalculateArea() <= 500.0d)
        {
            this.CountSuccObject++;
            return;
        }

        var caeCheckErrorObj2 =
            new CaeCheckErrorObj(
                string.Format(
                    OpsCoreLocalizationDictionary.Помещения__0__ЗКСПС__1__Больше_500м2.GetLocalizedString(),
                    floorFireZone.RoomNumbers,
                    floorFireZone.ZoneName));

        this.AddContoursToErrorObjects(floorFireZone, caeCheckErrorObj2);
        this.ErrorList.Add(caeCheckErrorObj2);
        this.CountErrorObject++;
    }

    /// <summary>
    /// RoomZoneParts is enumerated again here, and every room contour is attached so the error
    /// highlights all the rooms of the zone.
    /// </summary>
    private void AddContoursToErrorObjects(FloorFireZone floorFireZone, CaeCheckErrorObj error)
    {
        foreach (IRoomContour roomContour in floorFireZone.RoomZoneParts.Select(r => r.Room.Contour))
        {
            error.AddErrorObj(roomContour);
        }
    }
}
