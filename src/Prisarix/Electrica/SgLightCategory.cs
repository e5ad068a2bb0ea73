/*
 * A consumer scope for working lighting. Its caption comes from the lighting localization
 * dictionary, and its demand coefficient is read from project settings instead of being derived
 * from consumer count or installed power.
 */
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SP130;

namespace Prisarix.Electrica;

/// <summary>
/// Освещение
/// </summary>
public sealed class SgLightCategory : GxTepScope
{
    private readonly IProjectSettingService _projectSettingService;

    /// <summary>
    /// Освещение
    /// </summary>
    public SgLightCategory()
    {
        Text = ElsLocalizationDictionary.ОсвещениеРабочее.GetLocalizedString();
        _projectSettingService = Prisarix.CwPlatform.ResolveNotNull<IProjectSettingService>();
    }

    /// <summary>
    /// Коэффициент
    /// </summary>
    protected override double GetKc(int consumersCount, double pinst)
    {
        // The coefficient is looked up through the settings service on every call rather than
        // stored at construction.
        return _projectSettingService.ProjectSettings.ProjectMode.TepLightCoef;
    }
}
