/*
 * Reports every used wire whose long-term load current in the database is zero or negative. Wires
 * come from a WireCollector built over the net. Each failing wire yields one error whose message
 * is formatted with the wire object itself, and every other wire counts as a success.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Checks;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка установки тока длительной нагрузки в используемых кабелях
/// </summary>
public sealed class ElCheckWireLongLoadCurrent : CaeBaseCheck
{
    /// <param name="net">Сеть</param>
    public ElCheckWireLongLoadCurrent(IAcadNet net) : base(net)
    {
        Text = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.УстановкаТокаДлительнойНагрузкиВБД);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПроверкаУстановкиТокаДлительнойНагрузкиВБДИспользуемыхКабелей);
    }

    protected override void Check()
    {
        foreach (var wire in new WireCollector(AcadNet).WireDic.Values)
        {
            // Only a strictly positive current passes; a value of exactly 0 is reported as unset.
            if (wire.LongLoadCurrent <= 0)
            {
                //если не установлен ток длительной нагрузки
                CaeCheckErrorObj errorCao =
                    new CaeCheckErrorObj(string.Format(
                        ElectricaCoreLocalizationDictionary.УПровода__0__НеУстановленТокДлительнойНагрузки_меньшеЛибоРавенНулю_
                            .GetLocalizedString(), wire));
                // No drawing or database object is attached here, so the error carries only its
                // message.
                ErrorList.Add(errorCao);
                CountErrorObject++;
            }
            else
                CountSuccObject++;
        }
    }
}
