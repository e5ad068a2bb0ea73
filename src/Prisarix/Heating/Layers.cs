/*
 * Provides the heating-net drawing layers. Localized layer names and category keys are computed
 * once, when the type is first used. Each layer property then looks up the current layer by its
 * category through the settings service on every read.
 */
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio.Localization;
using Prisarix.Utils;

namespace Prisarix.Heating;

public class Layers
{
    /// <summary>
    /// GetLocalizedString runs only during type initialization, so these names keep the language
    /// that was active then and do not follow later language changes.
    /// </summary>
    public static readonly string SystemName = HtNetsLocalizationDictionary.ПСОСеть.GetLocalizedString();
    public static readonly string PipesName = HtNetsLocalizationDictionary.ПСОТрубы.GetLocalizedString();
    public static readonly string DevicesName = HtNetsLocalizationDictionary.ПСОУстройства.GetLocalizedString();
    public static readonly string GraphicsName = HtNetsLocalizationDictionary.ПСОГрафика.GetLocalizedString();
    public static readonly string AscoName = HtNetsLocalizationDictionary.ПСОАксонометрия.GetLocalizedString();
    public static readonly string CarcassName = HtNetsLocalizationDictionary.ПСОКаркас.GetLocalizedString();

    /// <summary>
    /// The category strings are the keys under which NetsComponent registers the layers, and the
    /// properties below look layers up by the same keys, so the two sides must stay identical.
    /// </summary>
    public static readonly string SystemCategory = CaeProjectLocalizationDictionary.СтадииПроекта.GetLocalizedString();
    public static readonly string PipesCategory = PipingDBLocalizationDictionary.Трубы.GetLocalizedString();
    public static readonly string DevicesCategory= CaeProjectLocalizationDictionary.Устройства.GetLocalizedString();
    public static readonly string GraphicsCategory = HtNetsLocalizationDictionary.Графика.GetLocalizedString();
    public static readonly string AscoCategory = HtNetsLocalizationDictionary.Аксонометрия.GetLocalizedString();
    public static readonly string CarcassCategory = HtNetsLocalizationDictionary.Каркас.GetLocalizedString();

    /// <summary>
    /// Nothing is cached here: every read resolves the settings service and queries LayerSettings
    /// again, so the result follows the current settings at the cost of a lookup per access.
    /// </summary>
    public static AcadSystemLayer System => CwPlatform.ResolveNotNull<Settings.ISettingsService>().LayerSettings.GetLayer(SystemCategory);

    public static AcadSystemLayer Pipes => CwPlatform.ResolveNotNull<Settings.ISettingsService>().LayerSettings.GetLayer(PipesCategory);

    public static AcadSystemLayer Devices => CwPlatform.ResolveNotNull<Settings.ISettingsService>().LayerSettings.GetLayer(DevicesCategory);

    public static AcadSystemLayer Graphics => CwPlatform.ResolveNotNull<Settings.ISettingsService>().LayerSettings.GetLayer(GraphicsCategory);

    public static AcadSystemLayer Asco => CwPlatform.ResolveNotNull<Settings.ISettingsService>().LayerSettings.GetLayer(AscoCategory);

    public static AcadSystemLayer Carcass => CwPlatform.ResolveNotNull<Settings.ISettingsService>().LayerSettings.GetLayer(CarcassCategory);
}
