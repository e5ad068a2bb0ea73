/*
 * Compares each lighting fixture's emergency operating time with the minimum emergency lighting
 * time set on its floor contour extension, and adds one error for each fixture that falls short.
 * Fixtures without database data, or with the default lighting purpose, are not examined. Fixtures
 * not lying in a floor contour that has that extension are skipped and counted neither as success
 * nor as error.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.Reports;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка соответствия продолжительность работы в аварийном режиме помещения
/// с минимальным временем работы аварийного освещения этажа.
/// </summary>
public sealed class ElFloorMinimumOperatingTimeForEmergencyLightingCheck : CaeBaseCheck
{
    public ElFloorMinimumOperatingTimeForEmergencyLightingCheck(IAcadNet net)
        : base(net)
    {
        Text = ElectricaCoreLocalizationDictionary.ВремяРаботыАварийногоОсвещения.GetLocalizedString();
        NameOfCheck = ElectricaCoreLocalizationDictionary.ВремяРаботыВАварийномРежимеМеньшеМинимальногоВремениРаботыАварийногоОсвещенияЭтажа.GetLocalizedString();
    }

    protected override void Check()
    {
        var lightings = from n in AcadNet.Nodes.OfType<ElLighting>()
                        where n.Db != null
                        && n.Db.LightingPurpouse != default
                        select n;

        foreach (var lighting in lightings)
        {
            var floorItetm = lighting.GetContour<ScsFloorContour>()?.GetExtension<ElFloorContourExtension>();

            if (floorItetm == null)
            {
                continue;
            }

            // The comparison is strict: a time of 3 against a required 3 counts as success, while
            // 2 against 3 records an error that names the fixture and the required value.
            if (lighting.Db.EmergancyWorkTime < floorItetm.MinimumOperatingTimeForEmergencyLighting)
            {
                //Добавляем ошибку
                var checkError = new CaeCheckErrorObj(
                            $"{string.Format(ElectricaCoreLocalizationDictionary.НедостаточноеВремяРаботыВАварийномРежиме_0_Требуется_1_ч.GetLocalizedString(), lighting.Name, floorItetm.MinimumOperatingTimeForEmergencyLighting)}");
                checkError.AddErrorObj(lighting);
                ErrorList.Add(checkError);
                ++CountErrorObject;
                // The continue keeps a failed fixture from also being counted as a success.
                continue;
            }
            ++CountSuccObject;
        }
    }
}
