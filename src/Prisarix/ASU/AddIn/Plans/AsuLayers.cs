/*
 * Registers the automation add-in's drawing layers with the graphics editor's layer settings. It
 * adds one layer per sensor, switching device and actuator sign type, plus layers for cabinets,
 * rooms, 3D room bodies, base points, instrument callouts and cable traces, and then lets the
 * automation scheme install its own layers. Each group method picks a colour and calls Add, which
 * turns a sign type into a key from its short class name. Add then hands the key, display text,
 * localized layer name and colour to ILayerSettings.AddLayer. No state is kept between calls;
 * AsuPlanLifetime calls Install from Started.
 */
using System;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Plans.Signs;
using static Prisarix.ASU.AddIn.Plans.Signs.ActuatorSigns;
using static Prisarix.ASU.AddIn.Plans.Signs.SensorSigns;
using static Prisarix.ASU.AddIn.Plans.Signs.SwitchingSigns;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.Spatial.Cad;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.Spatial.Cad.Localization;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans
{
  /// <summary>
  /// Both dependencies are required and checked in the constructor, so an instance never holds a
  /// null settings or scheme reference.
  /// </summary>
  [Component]
  public sealed class AsuLayers : IAsuLayers
  {
    /// <summary>
    /// Every AddLayer call goes to this object; the layers are registered there and are not stored
    /// in this class.
    /// </summary>
    readonly ILayerSettings _settings;
    /// <summary>
    /// Installs the automation scheme's own layers as the final step of Install.
    /// </summary>
    readonly IAutomationSchemeLayers _scheme;

    /// <summary>Конструктор.</summary>
    /// <param name="settings">Слои графического редактора.</param>
    /// <param name="scheme">Схема автоматизации.</param>
    public AsuLayers(ILayerSettings settings, IAutomationSchemeLayers scheme)
    {
      // A null argument throws at construction, not later inside Install.
      Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
      Guard.ThrowIf.Argument.IsNull(scheme, nameof(scheme));

      _settings = settings;
      _scheme = scheme;
    }

    /// <summary>
    /// Fixed RGB colour used only for the cabinet layer; every other group takes a named CwColors
    /// value or CwColor.None.
    /// </summary>
    static readonly CwColor Cabinets = new CwColor( 12, 175, 168);

    /// <summary>
    /// Runs the groups in a fixed order: sensors, switching devices, actuators, plan objects, and
    /// the scheme layers last. Each step calls the layer settings directly, so calling Install
    /// twice calls AddLayer again with the same keys, and what happens to those duplicates is up to
    /// ILayerSettings.
    /// </summary>
    public void Install()
    {
      AddSensors();
      AddSwitchingDevices();
      AddActuators();
      AddPlanObjects();
      _scheme.Install();
    }

    #region Добавление типов слоёв

    /// <summary>Добавляет слои изображающие типы датчиков.</summary>
    void AddSensors()
    {
      // All nine sensor layers share one colour, so sensors are told apart only by layer; their
      // display texts come from the add-in's own dictionary.
      var color = CwColors.DodgerBlue;
      Add(typeof(AsuTemperatureSensorSign), AsuAddinLocalizationDictionary.ДатчикТемпературы.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ДАТЧИКИ_ТЕМПЕРАТУРЫ, color);
      Add(typeof(AsuPressureSensorSign), AsuAddinLocalizationDictionary.ДатчикДавления.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ДАТЧИКИ_ДАВЛЕНИЯ, color);
      Add(typeof(AsuFlowSensorSign), AsuAddinLocalizationDictionary.ДатчикРасхода.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ДАТЧИКИ_РАСХОДА, color);
      Add(typeof(AsuLevelSensorSign), AsuAddinLocalizationDictionary.ДатчикУровня.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ДАТЧИКИ_УРОВНЯ, color);
      Add(typeof(AsuDisplacementSensorSign), AsuAddinLocalizationDictionary.ДатчикПеремещения.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ДАТЧИКИ_ПЕРЕМЕЩЕНИЯ, color);
      Add(typeof(AsuPositionSensorSign), AsuAddinLocalizationDictionary.ДатчикПоложения.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ДАТЧИКИ_ПОЛОЖЕНИЯ, color);
      Add(typeof(AsuWeightSensorSign), AsuAddinLocalizationDictionary.ДатчикВеса.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ДАТЧИКИ_ВЕСА, color);
      Add(typeof(AsuAnalyzerSign), AsuAddinLocalizationDictionary.Анализатор.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_АНАЛИЗАТОРЫ, color);
      Add(typeof(AsuOtherSensorSign), AsuAddinLocalizationDictionary.ДатчикПрочий.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ДАТЧИКИ_ПРОЧИЕ, color);
    }

    /// <summary>Добавляет слои изображающие типы коммутационных устройств.</summary>
    void AddSwitchingDevices()
    {
      // Switching device display texts come from the database localization dictionary, while the
      // layer names still come from the add-in dictionary.
      var color = CwColors.YellowGreen;
      Add(typeof(AsuIntermediateRelaySign), AsuDbLocalizationDictionary.RelayIntermediate.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_РЕЛЕ_ПРОМЕЖУТОЧНЫЕ, color);
      Add(typeof(AsuTimeRelaySign), AsuDbLocalizationDictionary.RelayTime.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_РЕЛЕ_ВРЕМЕНИ, color);
      Add(typeof(AsuContactorSign), AsuDbLocalizationDictionary.Contactor.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_КОНТАКТОРЫ, color);
      Add(typeof(AsuPressureSwitchSign), AsuDbLocalizationDictionary.SwitchPressure.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_РЕЛЕ_ДАВЛЕНИЯ, color);
      Add(typeof(AsuDifferentialPressureSwitchSign), AsuDbLocalizationDictionary.SwitchPressureDifferential.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_РЕЛЕ_ПЕРЕПАДА_ДАВЛЕНИЯ, color);
      Add(typeof(AsuLevelSwitchSign), AsuDbLocalizationDictionary.SwitchLevel.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_РЕЛЕ_УРОВНЯ, color);
      Add(typeof(AsuTemperatureSwitchSign), AsuDbLocalizationDictionary.SwitchTemperature.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_РЕЛЕ_ТЕМПЕРАТУРЫ, color);
      Add(typeof(AsuFlowSwitchSign), AsuDbLocalizationDictionary.SwitchFlow.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_РЕЛЕ_РАСХОДА, color);
      Add(typeof(AsuOtherSwitchingSign), AsuAddinLocalizationDictionary.КоммутационноеУстройствоПрочее.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_КОММУТАЦИОННЫЕ_ПРОЧИЕ, color);
    }

    /// <summary>Добавляет слои изображающие типы исполнительных устройств.</summary>
    void AddActuators()
    {
      // Actuator display texts are taken from the OPS object library dictionary, except the
      // "other" actuator, which uses the add-in dictionary.
      var color = CwColors.DarkOrange;
      Add(typeof(AsuTurnstileSign), ObjectLibOpsLocalizationDictionary.Турникет.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ТУРНИКЕТЫ, color);
      Add(typeof(AsuBarrierSign), ObjectLibOpsLocalizationDictionary.Шлагбаум.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ШЛАГБАУМЫ, color);
      Add(typeof(AsuLockSign), ObjectLibOpsLocalizationDictionary.Замок.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ЗАМКИ, color); 
      Add(typeof(AsuLiftSinkingSign), ObjectLibOpsLocalizationDictionary.ОпусканиеЛифтов.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ОПУСКАНИЕ_ЛИФТОВ, color);
      Add(typeof(AsuWaterOrGasSupplySign), ObjectLibOpsLocalizationDictionary.ПодачаВодыИГаза.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ПОДАЧА_ВОДЫ_И_ГАЗА, color);
      Add(typeof(AsuOtherActuatorSign), AsuAddinLocalizationDictionary.ИсполнительноеУстройствоПрочее.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ИСПОЛНИТЕЛЬНЫЕ_ПРОЧИЕ, color);
      Add(typeof(AsuSmokeValveSign), ObjectLibOpsLocalizationDictionary.КлапанДымоудаления.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_КЛАПАНЫ_ДЫМОУДАЛЕНИЯ, color);
      Add(typeof(AsuFireValveSign), ObjectLibOpsLocalizationDictionary.КлапанОгнезадерживающий.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_КЛАПАНЫ_ОГНЕЗАДЕРЖИВАЮЩИЕ, color);
      Add(typeof(AsuCheckValveSign), ObjectLibOpsLocalizationDictionary.КлапанОбратный.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_КЛАПАНЫ_ОБРАТНЫЕ, color);
      Add(typeof(AsuDriveSign), ObjectLibOpsLocalizationDictionary.Привод.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ПРИВОДЫ, color);
      Add(typeof(AsuDoorCloserSign), ObjectLibOpsLocalizationDictionary.Доводчик.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ДОВОДЧИКИ, color);
    }

    /// <summary>Добавляет слои планов проекта.</summary>
    void AddPlanObjects()
    {
      // Unlike the device groups, plan objects each get their own colour; base points and callouts
      // get CwColor.None.
      Add(typeof(AsuCabinetSign), AsuAddinLocalizationDictionary.Шкаф.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ШКАФЫ, Cabinets);
      Add(typeof(PlanRoomNode), AsuAddinLocalizationDictionary.Помещение.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ПОМЕЩЕНИЯ, CwColors.Gray);
      // The 3D room body gets a separate key from PlanKindLayers.BodyKeyOf, so it forms a layer
      // distinct from the flat room layer above even though both come from PlanRoomNode.
      Add(PlanKindLayers.BodyKeyOf(typeof(PlanRoomNode)), AsuAddinLocalizationDictionary.Помещение_3D.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ПОМЕЩЕНИЯ_3D, CwColors.Gray);
      Add(typeof(PlanBaseNode), SpatialCadLocalizationDictionary.Точка.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_БАЗОВЫЕ_ТОЧКИ, CwColor.None);
      // Callouts are keyed by the string PlanSignNotes.Pattern rather than a type name, which is
      // why the string overload of Add exists.
      Add(PlanSignNotes.Pattern, AsuAddinLocalizationDictionary.ВыноскаПрибора.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ВЫНОСКИ, CwColor.None);
      Add(typeof(ScsTrace), WireCommonLocalizationDictionary.Трасса.GetLocalizedString(), AsuAddinLocalizationDictionary.АСУ_ТРАССЫ, CwColors.Yellow);
    }
    /// <summary>
    /// Keys a layer by Type.Name, the short class name without its namespace; for example,
    /// typeof(AsuLockSign) gives the key "AsuLockSign". Two sign types with the same short name in
    /// different namespaces would share one key, and renaming a sign class changes its layer key.
    /// </summary>
    void Add(Type kind, string text, AsuAddinLocalizationDictionary layer, CwColor colour) 
    {
      Add(kind.Name, text, layer, colour);
    }
    void Add(string key, string text, AsuAddinLocalizationDictionary layer, CwColor colour) 
    {
      // Passes the key, the already localized display text and the layer name localized here from
      // the enum, followed by the colour and a constant true.
      _settings.AddLayer(key, text, layer.GetLocalizedString(), colour, true);
    }

    #endregion
  }
}
