/*
 * Reports current-carrying objects whose nominal current does not exceed their calculated current.
 * Nodes of the net that implement IElCurrentObject and are marked as checkable are first copied
 * into a list. Each one whose NominalCurrent is at or below the value from GetCurrent gets one
 * error attached to it.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Electrica.Checks;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка что номинальный ток ЭУИ больше расчетного
/// </summary>
public sealed class ElCheckWiringEquipCurrent : CaeBaseCheck
{
    public ElCheckWiringEquipCurrent(IAcadNet net) : base(net)
    {
        // Text is taken from the calculation localization dictionary, while NameOfCheck uses the
        // core one.
        Text = ElectricaCalcLocalizationDictionary.Выполнение_проверки_по_номинальному_току_электроустановочных_изделий.GetLocalizedString();
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary
                .НоминальныйТокЭУИДолженБытьБольшеРасчетногоТока);
    }

    /// <summary>
    /// Проверка
    /// </summary>
    protected override void Check()
    {
        foreach (var current in AcadNet.Nodes
                     .OfType<IElCurrentObject>()
                     .Where(x => x.IsNominalCurrentCheckable)
                     .ToList()
                )
        {
            if (!current.IsNominalCurrentCheckable) continue;

            // Equality also fails: a nominal current of 16 against a calculated 16 is reported,
            // while 16 against 15.9 passes. GetCurrent receives a new empty list on each call.
            if (current.NominalCurrent <= current.GetCurrent(new List<IElCurrentObject>()))
            {
                CaeCheckErrorObj errorCao = new CaeCheckErrorObj(
                    string.Format(
                        ElectricaCoreLocalizationDictionary
                            .НоминальныйТокЭУИ__0__МеньшеРасчетногоТока.GetLocalizedString(),
                        current.TitleName));
                errorCao.AddErrorObj(current);
                ErrorList.Add(errorCao);
                CountErrorObject++;
            }
        }
    }
}
