/*
 * Checks across the whole net that every control port has a cable assigned. Check visits each
 * ElControlPort node. For each port without a cable it adds a localized error that references the
 * port, and it counts the failing and passing ports.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.Electrica;

public sealed class ElControlPortHasCableCheck : CaeBaseCheck
{
    public ElControlPortHasCableCheck(IAcadNet net) : base(net)
    {
        Text = ElectricaCalcLocalizationDictionary.ПроверкаКонтрольныхСоединений.GetLocalizedString();
        NameOfCheck = ElectricaCalcLocalizationDictionary.ПроверкаЗаданияКабеляДляКонтрольныхСоединений.GetLocalizedString();
    }

    protected override void Check()
    {
        foreach (var port in AcadNet.GetNodes<ElControlPort>())
        {
            if (!HasId(port))
            {
                var error = new CaeCheckErrorObj(string.Format(ElectricaCalcLocalizationDictionary.УПроводаКонтрольногоСоединения__0__НеЗаданКабель_.GetLocalizedString(), port.TitleName));
                error.AddErrorObj(port);
                ErrorList.Add(error);
                
                CountErrorObject++;
            }
            else
            {
                CountSuccObject++;
            }
        }
    }

    private bool HasId(ElControlPort controlPort)
    {
        // A null port or null Db makes the lifted comparison false, so such ports count as having
        // no cable; a DbId of zero or more counts as set.
        return controlPort?.Db?.DbId > -1;
    }
}
