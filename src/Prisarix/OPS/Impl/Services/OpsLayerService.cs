/*
 * Registers the OPS module's drawing layers with an injected ILayerSettings service when the
 * component is activated. The constructor stores the service, and Activate then makes a fixed
 * sequence of AddLayer calls, running AddAnnunciatorLayers partway through, right after the base
 * guard-annunciator layer. Each call passes a key, a display name, a layer name, a colour and an
 * editability flag, and some calls also pass a line weight. Most display names are resolved
 * through LocalizationManagerExtension.GetLocalizedString, but several dictionary entries are
 * passed as they stand. The stored service is the only state, so the constructor must run before
 * Activate.
 */
using Prisarix.Graphic.DrawStyles;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;
using WireColor = Prisarix.CwColor;
using Colors = Prisarix.CwColors;

namespace Prisarix.OPS.Impl.Services
{
    /// <summary>
    /// Сервис для обслуживания слоев
    /// </summary>
    [ComponentAttribute]
    public sealed class OpsLayerService : CwComponent
    {
        #region Поля и свойства
        /// <summary>
        /// Every layer registration goes through this. It is set once in the constructor and is
        /// never null after that.
        /// </summary>
        private readonly ILayerSettings _settingsServiceLayerSettings;
        #endregion

        #region Конструктор
        /// <inheritdoc/>
        public OpsLayerService(ILayerSettings settingsServiceLayerSettings)
        {
            // A null settings service fails here, at construction, rather than on the first
            // AddLayer call in Activate.
            Guard.ThrowIf.Argument.IsNull(settingsServiceLayerSettings, nameof(settingsServiceLayerSettings));
            // The rest of the class reads this field and never reassigns it, so every AddLayer
            // call in both methods goes to this one settings instance.
            _settingsServiceLayerSettings = settingsServiceLayerSettings;
        }
        #endregion

        #region Методы
        /// <summary>
        /// Registers the guard-annunciator sub-layers. Every one of them is black and editable, and
        /// each uses its own layer name, so none of them shares a layer with the base guard layer.
        /// Call this only from Activate, after the "OpsGuardAnnunciator" layer is added, so the
        /// sub-layers are registered after their parent.
        /// </summary>
        private void AddAnnunciatorLayers()
        {
            // Each sub-layer name is built from its key: the part after "OpsGuardAnnunciator_" is
            // appended to "EQUIPMENT_GUARD_". Here the key "OpsGuardAnnunciator_BGC" gives the
            // layer "EQUIPMENT_GUARD_BGC". A new sub-layer should follow the same pattern.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGC",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_электропитания_БГТ),
                    "EQUIPMENT_GUARD_BGC",
                    Colors.Black,
                    true);
            // The suffix keeps its inner underscore in both strings, so the key
            // "OpsGuardAnnunciator_BG_SOUND" maps to the layer "EQUIPMENT_GUARD_BG_SOUND".
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BG_SOUND",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_БГС_по_звуку),
                    "EQUIPMENT_GUARD_BG_SOUND",
                    Colors.Black,
                    true);
            // This suffix does not start with "BG", but it still follows the key-to-layer rule:
            // "OpsGuardAnnunciator_B_COMBINED" becomes "EQUIPMENT_GUARD_B_COMBINED".
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_B_COMBINED",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_БГС),
                    "EQUIPMENT_GUARD_B_COMBINED",
                    Colors.Black,
                    true);
            // Like every sub-layer, this one has the fixed colour Colors.Black. The parent
            // "OpsGuardAnnunciator" layer uses CwColor.None instead.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGS",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_ИО_и_ВО),
                    "EQUIPMENT_GUARD_BGS",
                    Colors.Black,
                    true);
            // The display name comes from its own dictionary entry, resolved through
            // GetLocalizedString like the other sub-layers.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGB",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_связь_с_ЩСД_1_2_19_дюйма),
                    "EQUIPMENT_GUARD_BGB",
                    Colors.Black,
                    true);
            // BGLI and the BGLR entry that follows are separate keys with separate layer names,
            // even though the suffixes differ by only one letter.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGLI",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_линий_извещения_о_пожаре),
                    "EQUIPMENT_GUARD_BGLI",
                    Colors.Black,
                    true);
            // The suffix is copied unchanged from key to layer name, so "OpsGuardAnnunciator_BGLR"
            // maps to "EQUIPMENT_GUARD_BGLR".
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGLR",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_относительное_изменение_температуры),
                    "EQUIPMENT_GUARD_BGLR",
                    Colors.Black,
                    true);
            // This call and the next two share the "BGL_" prefix in both key and layer name, and
            // each gets its own layer: BGL_LINEAR, BGL_VOLUME and BGL_SURFACE.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGL_LINEAR",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_линейных_дыммейкеров),
                    "EQUIPMENT_GUARD_BGL_LINEAR",
                    Colors.Black,
                    true);
            // The second of the three BGL_ entries. It uses the same black colour and the same
            // editable flag as its neighbours.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGL_VOLUME",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_объемный_огнетушащий_аэрозоль),
                    "EQUIPMENT_GUARD_BGL_VOLUME",
                    Colors.Black,
                    true);
            // The last of the BGL_ group. Its dictionary entry name is cut short, and it is used
            // exactly as written.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGL_SURFACE",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_системы_пожарной_сигнализации_аспирационные_из_де),
                    "EQUIPMENT_GUARD_BGL_SURFACE",
                    Colors.Black,
                    true);
            // Unlike the names above, this dictionary entry is all that separates it from the
            // others. The layer name "EQUIPMENT_GUARD_BGQ" is still unique.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGQ",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_исправности),
                    "EQUIPMENT_GUARD_BGQ",
                    Colors.Black,
                    true);
            // BGOI uses the dictionary entry ending in "1", and BGOR in the next call uses the
            // entry without it. The two are separate entries and should not be swapped.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGOI",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_ОТСУТСТВУЕТ_КОНТРОЛЬ_ВЫХОДА1),
                    "EQUIPMENT_GUARD_BGOI",
                    Colors.Black,
                    true);
            // BGOR is paired with BGOI above. Both keys register their own layer names,
            // EQUIPMENT_GUARD_BGOR and EQUIPMENT_GUARD_BGOI.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGOR",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_ОТСУТСТВУЕТ_КОНТРОЛЬ_ВЫХОДА),
                    "EQUIPMENT_GUARD_BGOR",
                    Colors.Black,
                    true);
            // BGM and the following BGMF are different keys. BGMF is not a sub-layer of BGM, and
            // both register flat under the guard naming pattern.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGM",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_работоспособности_ИЭМС),
                    "EQUIPMENT_GUARD_BGM",
                    Colors.Black,
                    true);
            // BGMF takes the entry ending in "1". The BGF call at the end of this method takes the
            // entry with the same stem but no "1".
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGMF",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_состояния_исполнительных_элементов1),
                    "EQUIPMENT_GUARD_BGMF",
                    Colors.Black,
                    true);
            // Like all the other sub-layers, this one stays editable (true). Only its key, name
            // and dictionary entry differ from its neighbours.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGA",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_работоспособности_автоматики),
                    "EQUIPMENT_GUARD_BGA",
                    Colors.Black,
                    true);
            // This is the last sub-layer. Once it returns, Activate continues with the
            // access-control device layer.
            _settingsServiceLayerSettings
                .AddLayer(
                    "OpsGuardAnnunciator_BGF",
                    LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_состояния_исполнительных_элементов),
                    "EQUIPMENT_GUARD_BGF",
                    Colors.Black,
                    true);
        }
        /// <inheritdoc/>
        public override void Activate()
        {
            // Registers every layer of the module. The first argument is the key and is unique
            // across this method. The third argument is the layer name, and several keys share
            // one: EQUIPMENT_COMMON, EQUIPMENT_FIRE, EQUIPMENT_FIRE_CEIL and
            // EQUIPMENT_DISTRIBUTION_BOX are each used more than once. Changing one of those
            // strings moves every key that uses it. The final positional bool is the same
            // editability flag that some calls below pass as isEditable.
            _settingsServiceLayerSettings.AddLayer(
                "ScsTrace",
                WireCommonLocalizationDictionary.OpsLayerService_Activate_Маршрут_трассировки,
                "CW_OPS_TRACE_LAYER",
                CwColor.None,
                true);
            // Equipment layers pass CwColor.None instead of a fixed colour and stay editable.
            _settingsServiceLayerSettings.AddLayer(
                "OpsBusEndDevice",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Внешние_устройства_подключенные_к_шлейфам),
                "EQUIPMENT_END_DEVICE",
                CwColor.None,
                true);
            // Shares the EQUIPMENT_COMMON layer name with OpsController and OpsNotifier.
            _settingsServiceLayerSettings.AddLayer(
                "OpsControlDevice",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Активный_оконечный_элемент),
                "EQUIPMENT_COMMON",
                CwColor.None,
                true);
            // The shell layer, like ScsShellDistr below, takes its display name from
            // WireCommonLocalizationDictionary rather than the OPS dictionary. Its text therefore
            // comes from the wire-common entries.
            _settingsServiceLayerSettings.AddLayer(
                "OpsShell",
                LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.WireMove_Ok_Щит_транзит),
                "EQUIPMENT_SHELL",
                CwColor.None,
                true);
            // The key starts with "Scs" rather than "Ops", like "ScsTrace" above, and is used
            // exactly as written. Its layer name "EQUIPMENT_SHELL_19_INCH" is separate from the
            // "EQUIPMENT_SHELL" used by OpsShell.
            _settingsServiceLayerSettings.AddLayer(
                "ScsShellDistr",
                LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.WireMove_Ok_Щит_19_дюйм),
                "EQUIPMENT_SHELL_19_INCH",
                CwColor.None,
                true);
            // The second key on EQUIPMENT_COMMON. Its display name differs from OpsControlDevice,
            // while both use the same layer name.
            _settingsServiceLayerSettings.AddLayer(
                "OpsController",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Управляющий_контроллер),
                "EQUIPMENT_COMMON",
                CwColor.None,
                true);
            // The plain notifier key also goes on EQUIPMENT_COMMON. Its typed variants below each
            // get a dedicated layer instead.
            _settingsServiceLayerSettings.AddLayer(
                "OpsNotifier",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Оповещатель),
                "EQUIPMENT_COMMON",
                CwColor.None,
                true);
            // Notifier variants map key suffix to layer suffix: "OpsNotifier_SOUND" becomes
            // "EQUIPMENT_NOTIFIER_SOUND". The LIGHT, DISCUSSION, COMBINED and POINTER calls that
            // follow use the same rule.
            _settingsServiceLayerSettings.AddLayer(
                "OpsNotifier_SOUND",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Оповещатель_звуковой),
                "EQUIPMENT_NOTIFIER_SOUND",
                CwColor.None,
                true);
            // Follows the notifier pattern, so the key "OpsNotifier_LIGHT" maps to
            // "EQUIPMENT_NOTIFIER_LIGHT".
            _settingsServiceLayerSettings.AddLayer(
                "OpsNotifier_LIGHT",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Оповещатель_световой),
                "EQUIPMENT_NOTIFIER_LIGHT",
                CwColor.None,
                true);
            // Follows the notifier pattern, so the key "OpsNotifier_DISCUSSION" maps to
            // "EQUIPMENT_NOTIFIER_DISCUSSION".
            _settingsServiceLayerSettings.AddLayer(
                "OpsNotifier_DISCUSSION",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Оповещатель_речевой),
                "EQUIPMENT_NOTIFIER_DISCUSSION",
                CwColor.None,
                true);
            // Follows the notifier pattern, so the key "OpsNotifier_COMBINED" maps to
            // "EQUIPMENT_NOTIFIER_COMBINED".
            _settingsServiceLayerSettings.AddLayer(
                "OpsNotifier_COMBINED",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Оповещатель_комбинированный),
                "EQUIPMENT_NOTIFIER_COMBINED",
                CwColor.None,
                true);
            // The last notifier layer to follow the literal "EQUIPMENT_NOTIFIER_" pattern. The
            // AXE, CONE and SUPPORTING_VECTOR keys after it take their layer names from
            // OpsSettingFields.
            _settingsServiceLayerSettings.AddLayer(
                "OpsNotifier_POINTER",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Оповещатель_указательный),
                "EQUIPMENT_NOTIFIER_POINTER",
                CwColor.None,
                true);
            // The axe, cone, supporting-vector and virtual-notifier layers take their names from
            // OpsSettingFields constants rather than literals, so code that looks these layers up
            // uses the same names. Each has a fixed colour and is not editable, unlike the
            // equipment layers around it.
            _settingsServiceLayerSettings.AddLayer(
                "OpsNotifier_AXE",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Оповещатель_ось),
                OpsSettingFields.AxeLayerName,
                Colors.LightPink,
                false);
            // The cone layer uses HotPink, which differs from the LightPink of the axe layer, so
            // the two overlays can be told apart.
            _settingsServiceLayerSettings.AddLayer(
                "OpsNotifier_CONE",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Оповещатель_конус),
                OpsSettingFields.ConeLayerName,
                Colors.HotPink,
                false);
            // The supporting-vector layer is Red, the same fixed colour used later for the camera
            // observation lines.
            _settingsServiceLayerSettings.AddLayer(
                "OpsNotifier_SUPPORTING_VECTOR",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Оповещатель_вектор),
                OpsSettingFields.SupportingVectorLayerName,
                Colors.Red,
                false);
            // This key has no "OpsNotifier_" prefix, but its layer name comes from
            // OpsSettingFields like the three notifier overlays above. It is also locked (false)
            // with a fixed colour, Brown.
            _settingsServiceLayerSettings.AddLayer(
                "OpsVirtualNotifier",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Виртуальный_оповещатель),
                OpsSettingFields.VirtualNotifierLayerName,
                Colors.Brown,
                false);
            // EQUIPMENT_FIRE is also the layer name of OpsLinearSensor further down. Renaming it
            // here alone would split point and linear sensors onto different layers.
            _settingsServiceLayerSettings.AddLayer(
                "OpsFirePointSensor",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Извещатель_пожарный_точечный),
                "EQUIPMENT_FIRE",
                CwColor.None,
                true);
            // EQUIPMENT_FIRE_CEIL is shared with OpsLinearSensor_CEIL in the same way.
            _settingsServiceLayerSettings.AddLayer(
                "OpsFirePointSensor_CEIL",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Извещатель_пожарный_потолочный),
                "EQUIPMENT_FIRE_CEIL",
                CwColor.None,
                true);
            // The manual and manual-start keys use the FireSensor naming rule:
            // "OpsFirePointSensor_MANUAL" maps to "EQUIPMENT_FIRE_MANUAL". No other key shares
            // these layers.
            _settingsServiceLayerSettings.AddLayer(
                "OpsFirePointSensor_MANUAL",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Извещатель_пожарный_ручной),
                "EQUIPMENT_FIRE_MANUAL",
                CwColor.None,
                true);
            // Follows the same rule, so "OpsFirePointSensor_MANUAL_START" becomes
            // "EQUIPMENT_FIRE_MANUAL_START".
            _settingsServiceLayerSettings.AddLayer(
                "OpsFirePointSensor_MANUAL_START",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Извещатель_пожарный_ручной_пуска),
                "EQUIPMENT_FIRE_MANUAL_START",
                CwColor.None,
                true);
            // Linear sensors reuse the layer names of the point sensors, EQUIPMENT_FIRE and
            // EQUIPMENT_FIRE_CEIL, under their own keys.
            _settingsServiceLayerSettings.AddLayer(
                "OpsLinearSensor",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Извещатель_пожарный_линейный),
                "EQUIPMENT_FIRE",
                CwColor.None,
                true);
            // Its display name comes from its own dictionary entry, but the layer name is the
            // ceiling point-sensor one.
            _settingsServiceLayerSettings.AddLayer(
                "OpsLinearSensor_CEIL",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Извещатель_пожарный_линейный_потолоч),
                "EQUIPMENT_FIRE_CEIL",
                CwColor.None,
                true);
            // Its layer name "EQUIPMENT_GUARD" is the prefix that every annunciator sub-layer name
            // extends. Sub-layer "BGC", for example, becomes "EQUIPMENT_GUARD_BGC".
            _settingsServiceLayerSettings.AddLayer(
                "OpsGuardAnnunciator",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Извещатель_охраны_трёхсостоянный),
                "EQUIPMENT_GUARD",
                CwColor.None,
                true);
            // The annunciator sub-layers are registered here, directly after the base
            // "OpsGuardAnnunciator" layer. If this call is moved, that parent-then-children order
            // is lost.
            AddAnnunciatorLayers();
            // EQUIPMENT_SCA is used only by this key. Executive devices at the end of the method
            // go to EQUIPMENT_SCA_DOOR_CLOSER instead.
            _settingsServiceLayerSettings.AddLayer(
                "OpsSystemControlAccessDevice",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Система_контроля_и_управления_доступом),
                "EQUIPMENT_SCA",
                CwColor.None,
                true);
            // The camera device layer stays editable with no fixed colour. Its observation
            // overlays below each get a distinct layer name ending in "_LAYER".
            _settingsServiceLayerSettings.AddLayer(
                "OpsSecurityCamera",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Системы_охранного_видеонаблюдения),
                "EQUIPMENT_SECURITY_CAMERA",
                CwColor.None,
                true);
            // The video-equipment set gets its own layer name, "EQUIPMENT_VIDEO_DEVICES", separate
            // from the camera layer above.
            _settingsServiceLayerSettings.AddLayer(
                "OpsVideoDevice",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Система_охранного_видеонаблюдения_комплект_оборудования),
                "EQUIPMENT_VIDEO_DEVICES",
                CwColor.None,
                true);
            // The camera observation layers and the coverage-zone layers below are registered as
            // non-editable, while the device layers keep editing enabled.
            _settingsServiceLayerSettings.AddLayer(
                "OpsSecurityCamera_OBSERVATION_LINES",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Линии_обзора_охранного_видеонаблюдения,
                "OPS_SECURITY_CAMERA_OBSERVATION_LINES_LAYER",
                Colors.Red,
                false);
            // This is the only layer here with an explicit line weight. All others use the
            // AddLayer default.
            _settingsServiceLayerSettings.AddLayer(
                "OpsSecurityCamera_OBSERVATION_TRAPEZIUM",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Обзор_трапеция_охранного_видеонаблюдения,
                "OPS_SECURITY_CAMERA_OBSERVATION_TRAPEZIUM_LAYER",
                Colors.Blue,
                false,
                lineWeigh: LineWeigh.LineWeight040);
            // This colour is built from three explicit components rather than a named Colors
            // value. The display name is again passed as the dictionary entry itself, without
            // GetLocalizedString.
            _settingsServiceLayerSettings.AddLayer(
                "OpsSecurityCamera_OBSERVATION_ZONE",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Зона_обзора_охранного_видеонаблюдения,
                "OPS_SECURITY_CAMERA_OBSERVATION_ZONE_LAYER",
                new WireColor(31, 183, 193),
                false);
            // The three fire-sensor zone layers share the same four-component colour, so the
            // general, ceiling and floor zones look alike. Change all three together to keep them
            // consistent.
            _settingsServiceLayerSettings.AddLayer(
                "OPS_FIRE_SENSOR_ZONE",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Зона_обзора_пожарных_извещателей,
                "OPS_FIRE_SENSOR_ZONE",
                new WireColor(77, 255, 127, 0),
                false);
            // The ceiling zone key and layer name are the same string, as with the general and
            // floor zone layers.
            _settingsServiceLayerSettings.AddLayer(
                "OPS_CEIL_FIRE_SENSOR_ZONE",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Зона_обзора_потолочного_пожарного_извещателя,
                "OPS_CEIL_FIRE_SENSOR_ZONE",
                new WireColor(77, 255, 127, 0),
                false);
            // The floor zone uses the same four-argument colour as the other two zones. Its key
            // and layer name are also identical.
            _settingsServiceLayerSettings.AddLayer(
                "OPS_FLOOR_FIRE_SENSOR_ZONE",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Зона_обзора_защищаемого_от_возгорания_пола,
                "OPS_FLOOR_FIRE_SENSOR_ZONE",
                new WireColor(77, 255, 127, 0),
                false);
            // The control-and-operation device layer returns to the equipment defaults: a
            // localized name, CwColor.None and editable.
            _settingsServiceLayerSettings.AddLayer(
                "OpsControlAndOperationDevice",
                LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Прибор_приёмно_контрольный),
                "EQUIPMENT_CONTROL_AND_OPERATION_DEVICE",
                CwColor.None,
                true);
            // This layer holds the speech-notifier coverage zone. It has no fixed colour and is
            // not editable.
            _settingsServiceLayerSettings.AddLayer(
                "OpsSoundDotField",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Зона_покрытия_оповещателей_речевых,
                "SOUND_MAP_FIELD",
                CwColor.None,
                false);
            // From here to the end of the method, display names are passed as dictionary entries
            // directly rather than through GetLocalizedString, while the layers stay editable with
            // no fixed colour.
            _settingsServiceLayerSettings.AddLayer(
                "OpsShortCircuitProtectionDevice",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Контейнер_изолятора_кз,
                "EQUIPMENT_INSULATOR_BOX",
                CwColor.None,
                true);
            // The first of two keys on EQUIPMENT_DISTRIBUTION_BOX. OpsStarBox right after it uses
            // the same layer name.
            _settingsServiceLayerSettings.AddLayer(
                "OpsBox",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Распределительная_коробка,
                "EQUIPMENT_DISTRIBUTION_BOX",
                CwColor.None,
                true);
            // Star boxes go on the same EQUIPMENT_DISTRIBUTION_BOX layer name as ordinary
            // distribution boxes.
            _settingsServiceLayerSettings.AddLayer(
                "OpsStarBox",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Звездообразующая_коробка,
                "EQUIPMENT_DISTRIBUTION_BOX",
                CwColor.None,
                true);
            // Executive devices are registered on the EQUIPMENT_SCA_DOOR_CLOSER layer name. That
            // name differs from the EQUIPMENT_SCA layer used by the access-control devices.
            _settingsServiceLayerSettings.AddLayer(
                "OpsExecutiveDevice",
                ObjectLibOpsLocalizationDictionary.OpsLayerService_Activate_Исполнительное_устройство,
                "EQUIPMENT_SCA_DOOR_CLOSER",
                CwColor.None,
                true);
        }
        #endregion
    }
}
