using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica;

/// <summary>
/// Результат расчета автономного потребителя
/// </summary>
public class PcUserGroup : GxTepScope
{
    /// <summary>
    /// Результат расчета автономного потребителя
    /// </summary>
    public PcUserGroup()
    {
        Text = ElectricaCalcLocalizationDictionary.АвтономныеПотребители.GetLocalizedString();
    }

    /// <summary>
    /// Расчет 
    /// </summary>
    /// <param name="poleCount">Количество полюсов</param>
    public void Calculate(DbFider.PhaseCountEnum poleCount)
    {
        // The false flag is passed to the base calculation for the child nodes.
        Calculate(false, Children, poleCount);
    }

    /// <summary>
    /// Коэффециент 
    /// </summary>
    protected override double GetKc(int consumersCount, double pinst)
    {
        // Autonomous consumers are calculated with a demand factor of 1 regardless of count or
        // installed power.
        return 1;
    }
}
