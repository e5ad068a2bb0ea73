/*
 * Gives the shared water-system settings service its heating-specific values: the settings file
 * name, the default system id, the project-version threshold and the two default systems. The base
 * class gets the creator, layer service and settings storage. This class adds the application
 * service, which it uses only to read the current project's branch version. A version below 6
 * counts as out of date. GetDefaultSystemId returns 1, which matches the id of the supply entry
 * built in CreateDefaultSettings.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn;

/// <summary>
/// Компонент службы настроек систем отопления и особенности их выбора.
/// </summary>
[Component]
internal sealed class HtSystemSettingsService : WaterSystemSettingsService
{
    /// <summary>
    /// Основной сервис КАД-приложений.
    /// </summary>
    private readonly ICaeApplication _caeApplication;

    /// <summary>
    /// Инициализирует экземпляр класса <see cref="HtSystemSettingsService"/>.
    /// </summary>
    /// <param name="creator">Службы для создания настроек.</param>
    /// <param name="acadLayerService">Сервис для работы со слоями.</param>
    /// <param name="settingsService">Данные в файле.</param>
    /// <param name="caeApplication">Основной сервис КАД-приложений.</param>
    public HtSystemSettingsService(
        ISystemSettingsCreator creator,
        IAcadLayerService acadLayerService,
        ISettingsService settingsService,
        ICaeApplication caeApplication)
        : base(creator, acadLayerService, settingsService)
    {
        // A null application service fails here at construction, not later when the version check
        // reads the current project.
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        _caeApplication = caeApplication;
    }

    /// <inheritdoc />
    public override int GetDefaultSystemId() => 1;

    /// <inheritdoc />
    protected override string SystemSettingsFileName => "systemSettings_v1.xml";

    /// <inheritdoc />
    protected override bool ProjectVersionIsOutOfDate
        => _caeApplication.CurProject.LastBranchVersion < 6;

    /// <inheritdoc />
    protected override void CreateDefaultSettings()
    {
        // Clearing first makes this a full reset, so afterwards the list holds exactly the two
        // systems built below, whatever it held before.
        this.SettingsList.Clear();

        // Supply system: id 1, red layer, heat-supply net type, line weight Weigh050, with
        // FeadSystem set to true.
        IWsSystemBaseSettings set1 = this.Creator.CreateSystemSettings();
        set1.Name = PipingCommonLocalizationDictionary.ОтоплениеПодача.GetLocalizedString();
        set1.FeadSystem = true;
        set1.Id = 1;
        set1.Layer = PipingCommonLocalizationDictionary.ОС_Подача.GetLocalizedString();
        set1.LayerColor = CwColors.Red;
        set1.WaterSystemType = TbNetType.HeatFead;
        set1.ShortSystemName = PipingCommonLocalizationDictionary.П.GetLocalizedString();
        set1.LineWeigh = LineWeigh.Weigh050;
        // Entries are keyed by their Id, so Id must be assigned before Add, and the two defaults
        // must keep distinct ids.
        this.SettingsList.Add(set1.Id, set1);

        // Return system, built the same way as the supply: id 2, blue layer, heat-return net type,
        // with FeadSystem false.
        IWsSystemBaseSettings set2 = this.Creator.CreateSystemSettings();
        set2.Name = PipingCommonLocalizationDictionary.ОтоплениеОбратка.GetLocalizedString();
        set2.FeadSystem = false;
        set2.Id = 2;
        set2.Layer = PipingCommonLocalizationDictionary.ОС_Обратка.GetLocalizedString();
        set2.LayerColor = CwColors.Blue;
        set2.WaterSystemType = TbNetType.HeatReturn;
        set2.ShortSystemName = PipingCommonLocalizationDictionary.О.GetLocalizedString();
        set2.LineWeigh = LineWeigh.Weigh050;
        this.SettingsList.Add(set2.Id, set2);
    }
}
