/*
 * Compares the phase disbalance in each main board's calculation result with an allowed limit and
 * flags boards that exceed it. Only shells that are ElBaseBoard and not sub-boards are checked;
 * other shells are skipped without being counted.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Localization;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using RadCalclib = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary;
using Lib = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;

namespace Prisarix.Electrica.CheckService;

public sealed class ElCheckPhaseDisbalance : CaeBaseCheck
{
    public ElCheckPhaseDisbalance(IAcadNet net)
        : base(net)
    {
        Text = RadCalclib.ВыборФазНаружности.GetLocalizedString<RadCalclib>();
        NameOfCheck = Lib.ДляГрупповыхЩитковРазностьЗагрузкиФазНаВводеДолжнаБытьНеБолее30__ДляВсехОстальных_НеБолее15__.GetLocalizedString<Lib>();
    }

    protected override void Check()
    {
        var shellList = AcadNet.GetNodes<IShell>();
        foreach (var shell in shellList)
        {
            if (shell is not ElBaseBoard fs || fs.IsSubBoard)
            {
                continue;
            }

            var calcResult = shell.CalculationResult;

            var maxAllowDisbalance = MaxPhaseAllowedDisbalance(fs);

            // The comparison is strict: a disbalance of exactly 15 on an ASO board passes, while
            // 15.5 fails.
            if (calcResult.PhaseDisbalance > maxAllowDisbalance)
            {
                var err = new CaeCheckErrorObj(string.Format(Lib.УШкафа__0__РазностьЗагрузкиФазБольше_1__.GetLocalizedString<Lib>(), fs.TitleName, maxAllowDisbalance.ToInvariantString()));
                err.AddErrorObj(shell);
                ErrorList.Add(err);
                CountErrorObject++;
            }
            else
            {
                CountSuccObject++;
            }
        }
    }

    /// <summary>
    /// The limit is 15 for the ASO and MHA distribution types and 30 for every other type.
    /// </summary>
    private double MaxPhaseAllowedDisbalance(IShell board) => board.BoardDistributionType switch
    {
        BoardDistributionType.ASO => 15,
        BoardDistributionType.MHA => 15,
        _ => 30,
    };
}
