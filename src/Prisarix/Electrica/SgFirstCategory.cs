/*
 * A consumer scope for the first reliability category. Its caption comes from the localization
 * dictionary, and its demand coefficient is read from project settings instead of being derived
 * from consumer count or installed power.
 */
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SP130;

namespace Prisarix.Electrica;

/// <summary>
/// Первая категория надежности
/// </summary>
public sealed class SgFirstCategory : GxTepScope
{
    private readonly IProjectSettingService _projectSettingService;

    /// <summary>
    /// Первая категория надежности
    /// </summary>
    public SgFirstCategory()
    {
        Text = ElectricaCalcLocalizationDictionary.ПерваяГруппа.GetLocalizedString();
        _projectSettingService = Prisarix.CwPlatform.ResolveNotNull<IProjectSettingService>();
    }

    /// <summary>
    /// Коэффициент
    /// </summary>
    protected override double GetKc(int consumersCount, double pinst)
    {
        // The coefficient is looked up through the settings service on every call rather than
        // stored at construction.
        return _projectSettingService.ProjectSettings.ProjectMode.TepFirstCoef;
    }
}
