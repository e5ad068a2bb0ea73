/*
 * Reports used wires whose insulation thickness in the database is zero or negative, giving one
 * error per such wire, and counts every other wire as a success. The wires come from a
 * WireCollector built over the net on each run.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Checks;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка установки толщины изоляции кабелей
/// </summary>
internal sealed class ElCheckWireSquare : CaeBaseCheck
{
    public ElCheckWireSquare(IAcadNet net) : base(net)
    {
        Text = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.УстановкаТолщиныИзоляцииВБД);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПроверкаУстановкиТолщиныИзоляцииВБДИспользуемыхКабелей);
    }

    protected override void Check()
    {
        foreach (var wire in new WireCollector(AcadNet).WireDic.Values)
        {
            // Only a strictly positive thickness passes; a thickness of exactly 0 is reported.
            if (wire.IsolationThickness <= 0)
            {
                CaeCheckErrorObj errorCao =
                    new CaeCheckErrorObj(string.Format(
                        ElectricaCoreLocalizationDictionary.УПровода__0__ТолщинаИзоляцииИмеетНедопустимоеЗначение_меньшеЛибоРавнаНулю_
                            .GetLocalizedString(), wire));
                // The message is formatted with the wire object itself, and no object is attached
                // to the error.
                ErrorList.Add(errorCao);
                CountErrorObject++;
            }
            else
                CountSuccObject++;
        }
    }
}
