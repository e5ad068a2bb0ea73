/*
 * Registers heating drawing layers with the layer settings service when the component is
 * activated. Each AddLayer call pairs an internal key with a localized display name, a layer name
 * and a colour. The first two calls also pass a boolean flag and the Ldw050 line weight, while the
 * rest use the shorter form. The service keeps no state of its own apart from the layer settings
 * it was given, and the layers are registered only when Activate runs.
 */
using System;
using Prisarix.Data.Localization;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Localization;
using Prisarix.ModuleBase;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Служба управления слоями отопления
    /// </summary>
    [Component]
    public sealed class HtLayerService : CwComponent, IHtLayerService
    {
        /// <summary>
        /// This layer settings object receives every registration made in Activate. The constructor
        /// rejects null, so Activate can use it without a check.
        /// </summary>
        private readonly ILayerSettings _settingsServiceLayerSettings;

        /// <summary>
        /// Создает экземпляр <see cref="HtLayerService"/>
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// settingsServiceLayerSettings == null
        /// </exception>
        public HtLayerService(ILayerSettings settingsServiceLayerSettings)
        {
            Guard.ThrowIf.Argument.IsNull(settingsServiceLayerSettings, nameof(settingsServiceLayerSettings));

            _settingsServiceLayerSettings = settingsServiceLayerSettings;
        }

        /// <summary>
        /// Выполняет при активации компонента.
        /// </summary>
        public override void Activate()
        {
            // Heating devices and collectors are the only layers registered here with the extra
            // flag and the Ldw050 line weight.
            _settingsServiceLayerSettings.AddLayer("HeatingReDrawableDevice",
                HtNetsLocalizationDictionary
                    .ОтоплениеУстройстваОтопления.GetLocalizedString(),
                "HEATING_DEVICES", CwColors.DodgerBlue, true, LineWeigh.Ldw050);
            _settingsServiceLayerSettings.AddLayer("Collector",
                HtNetsLocalizationDictionary
                    .Collector.GetLocalizedString(),
                "COLLECTOR", CwColors.Cyan, true, LineWeigh.Ldw050);
            // The fixtures layer takes its display name from the piping database dictionary and
            // uses a fixed layer name.
            _settingsServiceLayerSettings.AddLayer("TbFixtures",
                    PipingDBLocalizationDictionary.Оборудование.GetLocalizedString(),
                    "HEATING_FIXTURES", CwColors.DarkOrange);

            // The room contour layer and its marking text layer below share the CW_ROOM_CONTOUR
            // prefix in their fixed layer names but differ in colour, gray versus white.
            _settingsServiceLayerSettings.AddLayer(
                "RoomContour",
                HtNetsLocalizationDictionary.РедактированиеИсходныхСечений.GetLocalizedString(),
                "CW_ROOM_CONTOUR_LAYER",
                CwColors.Gray);

            _settingsServiceLayerSettings.AddLayer(
                "RoomContour_CTEXT",
                HtNetsLocalizationDictionary.РедактированиеЦифровыхОформлений.GetLocalizedString(),
                "CW_ROOM_CONTOUR_MARK_LAYER",
                CwColors.White);

            // The floor contour layer gets the same gray colour as the room contour.
            _settingsServiceLayerSettings.AddLayer(
                "TbFloorContour",
                PlatformLocalizationDictionary.ПоляИОСВиВ.GetLocalizedString(),
                "HEATING_FLOOR",
                CwColors.Gray);

            // From here to the fittings layer, the layer name itself is a localized string rather
            // than a fixed name, and the colour is CwColor.None instead of a CwColors value.
            _settingsServiceLayerSettings.AddLayer(
                "Valve",
                HtAddinLocalizationDictionary.Клапаны.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Клапаны.GetLocalizedString(),
                CwColor.None);

            _settingsServiceLayerSettings.AddLayer(
                "Gate",
                HtAddinLocalizationDictionary.Задвижки.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Задвижки.GetLocalizedString(),
                CwColor.None);

            _settingsServiceLayerSettings.AddLayer(
                "Manometer",
                HtAddinLocalizationDictionary.Манометры.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Манометры.GetLocalizedString(),
                CwColor.None);

            _settingsServiceLayerSettings.AddLayer(
                "Gag",
                HtAddinLocalizationDictionary.Заглушки.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Заглушки.GetLocalizedString(),
                CwColor.None);

            _settingsServiceLayerSettings.AddLayer(
                "Reducer",
                HtAddinLocalizationDictionary.Переходы.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Переходы.GetLocalizedString(),
                CwColor.None);

            _settingsServiceLayerSettings.AddLayer(
                "Tap",
                HtAddinLocalizationDictionary.Вентили.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Вентили.GetLocalizedString(),
                CwColor.None);

            // The sump layer takes its display name from the data dictionary but its layer name
            // from the heating filters entry.
            _settingsServiceLayerSettings.AddLayer(
                "Sump",
                DataBaseLocalizationDictionary.ОтстойникСБункером.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Фильтры.GetLocalizedString(),
                CwColor.None);

            _settingsServiceLayerSettings.AddLayer(
                "HeadRegulator",
                HtAddinLocalizationDictionary.РегуляторыДавления.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Регуляторы_давления.GetLocalizedString(),
                CwColor.None);

            // Meters are registered under the key TbWaterGouge with a localized meters display and
            // layer name.
            _settingsServiceLayerSettings.AddLayer(
                "TbWaterGouge",
                HtAddinLocalizationDictionary.Счетчики.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Счетчики.GetLocalizedString(),
                CwColor.None);

            // The pump and fitting layers follow the same localized pattern with no colour.
            _settingsServiceLayerSettings.AddLayer("Pump",
                HtAddinLocalizationDictionary.Насосы.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Насосы.GetLocalizedString(),
                CwColor.None);

            _settingsServiceLayerSettings.AddLayer(
                "TbFitting",
                HtAddinLocalizationDictionary.Фитинги.GetLocalizedString(),
                HtAddinLocalizationDictionary.Отопление_Фитинги.GetLocalizedString(),
                CwColor.None);

            // The note layer closes the list with the fixed layer name HT_NOTE and a black colour.
            _settingsServiceLayerSettings.AddLayer("AcadAttributeNote",
                KitLocalizationDictionary.Пояснение,
                "HT_NOTE",
                CwColors.Black);
        }
    }
}
