/*
 * Checks every lighting fixture with the Outbound purpose against the minimum light-pointer
 * luminance required by the room contour it lies in, and records one error for each fixture whose
 * emergency minimum value is lower. Fixtures with no database data or another purpose are filtered
 * out. Fixtures with no room contour or no room luminance data are skipped and not counted.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка минимальной яркости световых указателей.
/// </summary>
public sealed class ElRoomMinLuminanceOfLightPointerCheck : CaeBaseCheck
{
    /// <summary>
    /// Конструктор 
    /// </summary>
    public ElRoomMinLuminanceOfLightPointerCheck(IAcadNet net)
        : base(net)
    {
        Text = ElectricaCoreLocalizationDictionary.МинимальнаяЯркостьСветовыхУказателей.GetLocalizedString();
        NameOfCheck = ElectricaCoreLocalizationDictionary.МинимальнаяЯркостьСветовыхУказателейМеньшеТребуемойМинимальнойЯркостиУказателейВПомещении.GetLocalizedString();
    }

    protected override void Check()
    {
        var lightings = from n in AcadNet.Nodes.OfType<ElLighting>()
                        where n.Db != null
                        && n.Db.LightingPurpouse == ElLightingPurpouse.Outbound
                        select n;

        foreach (var lighting in lightings)
        {
            var lumItem = lighting.GetContour<Prisarix.CAE.RoomsAndFloors.RoomContour>()?.LumRoomData();

            if (lumItem == null)
            {
                continue;
            }

            // The comparison is strict: with a room minimum of 5, a value of 5 passes, while 4.5
            // produces an error whose message carries the fixture name and the required 5.
            if (lighting.Db.EmergancyMinLux < lumItem.MinLuminanceOfLightPointer)
            {
                //Добавляем ошибку
                var checkError = new CaeCheckErrorObj(
                $"{string.Format(ElectricaCoreLocalizationDictionary.НедостаточнаяМинимальнаяЯркостьСветовогоУказателя_0_Требуется_1_кд_м2.GetLocalizedString(), lighting.Name, lumItem.MinLuminanceOfLightPointer)}");
                checkError.AddErrorObj(lighting);
                ErrorList.Add(checkError);
                ++CountErrorObject;
                // Skipping the success increment keeps a failing fixture out of the success count.
                continue;
            }
            ++CountSuccObject;
        }
    }
}
