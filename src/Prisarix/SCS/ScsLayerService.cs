/*
 * When activated, registers six SCS equipment layers in the layer settings. Each AddLayer call
 * passes an SCS object type name as the key, then a localized display name, an upper-case
 * EQUIPMENT_ layer name, and CwColor.None. The calls run in a fixed order on every activation.
 */
using Prisarix.CAE;
using Prisarix.CAE.AiTools;
using Prisarix.Graphic;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS.AddIn;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    public sealed class ScsLayerService : CwComponent
    {
        private readonly ISettingsService _settingsService;

        public ScsLayerService(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public override void Activate()
        {
            // The first argument repeats an SCS type name such as ScsShellDistr, which links these
            // layers to those object classes by name.
            _settingsService.LayerSettings.AddLayer("ScsShellDistr", ScsAddinLocalizationDictionary.Монтаж_Шкаф.GetLocalizedString(), "EQUIPMENT_RM", CwColor.None);
            _settingsService.LayerSettings.AddLayer("ScsPhoneCross", ScsAddinLocalizationDictionary.Кросс.GetLocalizedString(), "EQUIPMENT_CROSS", CwColor.None);
            _settingsService.LayerSettings.AddLayer("ScsPhoneCrossWp", ScsAddinLocalizationDictionary.КроссРМ.GetLocalizedString(), "EQUIPMENT_CROSS_WA", CwColor.None);
            _settingsService.LayerSettings.AddLayer("ScsAtc", ObjectLibScsLocalizationDictionary.Айха.GetLocalizedString(), "EQUIPMENT_ATS", CwColor.None);
            _settingsService.LayerSettings.AddLayer("ScsHatch", ObjectLibScsLocalizationDictionary.Buck_Hodv_ni.GetLocalizedString(), "EQUIPMENT_SERVICE_H", CwColor.None);
            _settingsService.LayerSettings.AddLayer("ScsServiceColumn", ScsAddinLocalizationDictionary.Серв_Колонна.GetLocalizedString(), "EQUIPMENT_SERVICE_C", CwColor.None);

        }
    }

}
