/*
 * Registers this module's CAD layers with the settings service when the component is activated.
 * The constructor only stores the injected ISettingsService. Activate then makes one
 * LayerSettings.AddLayer call per layer, each passing a key, a display name, a CW_ layer name, a
 * color, a flag and a line weight. The layers cover room and floor contours, trace wire blockers,
 * notes, text elements, fittings, openings, and territory, zone and building contours. All of them
 * are registered once activation has run.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.Localization;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Kit.Localization;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;
// ReSharper disable StringLiteralTypo

namespace Prisarix.SCS
{
    /// <summary>
    /// CAD layer services
    /// </summary>
    [Component]
    public sealed class CadLayerService : CwComponent
    {
        /// <summary>
        /// Settings service supplied through the constructor. Activate reads its LayerSettings, so
        /// it must be set before activation.
        /// </summary>
        private readonly ISettingsService _settingsService;

        public CadLayerService(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        /// <summary>
        /// Most display names are resolved through GetLocalizedString at the moment Activate runs,
        /// so they follow the localization active at that time.
        /// </summary>
        public override void Activate()
        {
            // The room contour outline and its mark text are registered as two separate layers,
            // gray for the outline and white for the mark, both with the flag argument set to
            // true.
            _settingsService.LayerSettings.AddLayer("RoomContour",
                                                    LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary
                                                                                               .RoomContourWithoutMark),
                                                    "CW_ROOM_CONTOUR_LAYER",
                                                    CwColors.Gray,
                                                    true,
                                                    LineWeigh.Default);

            _settingsService.LayerSettings.AddLayer("RoomContour_CTEXT",
                                                    LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.RoomContourMark),
                                                    "CW_ROOM_CONTOUR_MARK_LAYER",
                                                    CwColors.White,
                                                    true,
                                                    LineWeigh.Default);

            // The display name here is passed as the dictionary entry without a GetLocalizedString
            // call, as for the text element layer below; no color is set (CwColor.None) and the
            // flag is false.
            _settingsService.LayerSettings.AddLayer("ScsFitting",
                                                    WireCommonLocalizationDictionary.Fittings,
                                                    "CW_FITTING_LAYER", CwColor.None, false, LineWeigh.Default);

            _settingsService.LayerSettings.AddLayer("AcadAttributeNote",
                                                    LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Notes),
                                                    "CW_NOTE_LAYER", CwColor.None, true, LineWeigh.Default);

            _settingsService.LayerSettings.AddLayer("AcadTextElement",
                                                    PlatformLocalizationDictionary.TextElement,
                                                    "CW_TEXT_ELEMENT", CwColor.None, true, LineWeigh.Default);

            // From here on the flag argument is written as default, which for a bool is false, so
            // these layers get the same flag value as the fitting layer.
            _settingsService.LayerSettings.AddLayer("ScsFloorContour",
                                                    LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary
                                                                                               .FloorContourWithoutMark),
                                                    "CW_FLOOR_CONTOUR_LAYER", CwColors.Gray, default, LineWeigh.Default);

            _settingsService.LayerSettings.AddLayer("ScsTraceWireBlocker",
                                                    LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary
                                                                                               .ScsTraceWireBlockerLyr),
                                                    "CW_TRACE_WIRE_BLOCK_LAYER", CwColors.Chocolate, default, LineWeigh.Default);


            // The opening layer is the only one registered with a line weight other than
            // LineWeigh.Default, namely LineWeight030; it shares the chocolate color with the
            // trace wire blocker layer.
            _settingsService.LayerSettings.AddLayer("AcadOpeningKit",
                                                    LocalizationManagerExtension.GetLocalizedString(CaeModelLocalizationDictionary
                                                                                               .Opening),
                                                    "CW_OPENING", CwColors.Chocolate, default, LineWeigh.LineWeight030);

            // The territory, zone and building contour layers are all black with the default flag
            // and line weight, and differ only in key, display name and layer name.
            _settingsService.LayerSettings.AddLayer("BimTerritoryAreaContour",
                                                    LocalizationManagerExtension.GetLocalizedString(CaeModelLocalizationDictionary
                                                                                               .Territory),
                                                    "CW_TERRITORY_CONTOUR_MARK_LAYER", CwColors.Black, default, LineWeigh.Default);

            _settingsService.LayerSettings.AddLayer("BimZoneAreaContour",
                                                    LocalizationManagerExtension.GetLocalizedString(CaeModelLocalizationDictionary
                                                                                               .Zone),
                                                    "CW_ZONE_CONTOUR_MARK_LAYER", CwColors.Black, default, LineWeigh.Default);

            _settingsService.LayerSettings.AddLayer("BimBuildingAreaContour",
                                                    LocalizationManagerExtension.GetLocalizedString(CaeModelLocalizationDictionary
                                                                                               .Building),
                                                    "CW_BUILDING_CONTOUR_MARK_LAYER", CwColors.Black, default, LineWeigh.Default);
        }
    }
}
