/*
 * Sets up the CAD and CAE services for the OPS module in one pass. A component gets its services
 * through the constructor and keeps them in readonly fields. Its only public method,
 * InstallAcadSystem, writes fixed identifiers, file names and flags onto those services. It then
 * calls SetAutoMarkingClasses, InstallReports and InstallNotes, in that order. Much of what it
 * sets is static state on report, project and list classes, so these settings outlive the
 * installer instance. Every note and report configuration path is built from the same
 * UserDataPath, under its Report folder.
 */
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using static Prisarix.Acad.UgoBase.UgoBaseComponent;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.StampInfo;
using Prisarix.CAE.UI;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Data.DataBaseMager;
using Prisarix.Kit;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.ReportGenerator.Documents;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsDeviceShells.NotifierAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Reports;
using Prisarix.OPS.Reports.GuardAnnuciatorReport;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.Studio.Utils;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Objects.Opening;

using Prisarix.OPS.AddIn.Reports.FireZoneReport;
using Prisarix.OPS.AddIn.Reports.ManualFireAlarmReport;
using Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport;
using Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport;
using Prisarix.OPS.AddIn.Reports.VideoObservation;

using Prisarix.CAE.MarkService;
using Prisarix.CAE.NoteSettings.NoteConverter;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report.Ugo;
using Prisarix.CAE.Report.UgoList;
using Prisarix.CAE.Report.RoomExplication;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Project;
using Prisarix.CAE.Db.DbDevice.Opening;

using Prisarix.OPS.Db;
using Prisarix.OPS.Module.VideoObservation;

using ColumnSizeTypeEnum = Prisarix.Studio.DocCore.DataGridDocumentControl.ColumnSizeTypeEnum;

namespace Prisarix.OPS.AddIn.Modul
{
  /// <summary>
  /// Component whose work is done by one call to InstallAcadSystem. The class stores no state of
  /// its own beyond the injected services. Nothing here guards against a second call, and a
  /// repeated call repeats every Add on the static lists in InstallReports.
  /// </summary>
  [Component]
  public sealed class OpsAcadSystemInstaller : CwComponent, IOpsAcadSystemInstaller
  {
    /// <summary>
    /// Receives the node, connection and fitting data identifiers and the list of types that get a
    /// rotation mode.
    /// </summary>
    private readonly IWoObjectFactory          _woObjectFactory;
    /// <summary>
    /// Only its DbNewFile name is set, to the base name of the empty database file.
    /// </summary>
    private readonly IDataBaseManager _dataBaseManagerSrv;
    /// <summary>
    /// Only its UgoEditorType is set here.
    /// </summary>
    private readonly IUgoBaseComponent   _ugoBaseComponent;
    /// <summary>
    /// Its Load call runs between the UGO editor setting and the fitting identifier, before any
    /// marking or report setup.
    /// </summary>
    private readonly IDbUgoFilterService _dbUgoFilterService;
    /// <summary>
    /// Receives the stamp type that InstallAcadSystem assigns.
    /// </summary>
    private readonly ICaeStampInfoService _caeStampInfoService;

    /// <summary>
    /// Only its UseCustomTemplate flag is switched on, after the reports are installed.
    /// </summary>
    private readonly IDocumentGenerator _documentGenerator;

    // Служба определения мастера прибора
    private readonly IMasterDeviceConnecting _masterDeviceConnecting;

    // Служба преобразования примечаний
    private readonly INoteConverterService _noteConverterService;

    // Служба работы с примечаниями
    private readonly INoteService _noteService;

    // Служба маркировки объектов может быть использована в контекстах надписи - добавляем тут типы объектов которые маркируются
    private readonly ICaeMarkableService _caeMarkableService;

    // ReportSchema
    private readonly ICaeReportInitializer _caeReportInitializer;

    // Глобальные переменные Acad
    private readonly IGlobVarsService _acadServicesGlobVars;

    /// <summary>
    /// All fourteen parameters are marked NotNull, and each one is checked in the body before any
    /// field is assigned.
    /// </summary>
    public OpsAcadSystemInstaller(
        [NotNull] IWoObjectFactory woObjectFactory,
        [NotNull] IDataBaseManager dataBaseManagerSrv,
        [NotNull] IUgoBaseComponent ugoBaseComponent,
        [NotNull] IDbUgoFilterService dbUgoFilterService,
        [NotNull] ICaeStampInfoService caeStampInfoService,
        [NotNull] IDocumentGenerator documentGenerator,
        [NotNull] IMasterDeviceConnecting masterDeviceConnecting,
        [NotNull] INoteConverterService noteConverterService,
        [NotNull] INoteService noteService,
        [NotNull] ICaeMarkableService caeMarkableService,
        [NotNull] ICaeReportInitializer caeReportInitializer,
        [NotNull] IGlobVarsService acadServicesGlobVars,
        [NotNull] IBuildingMarkService buildingMarkService,
        [NotNull] IOpeningMarkIdProvider openingMarkIdProvider)
    {
      // The checks run before any assignment, so a null argument throws before the instance holds
      // any service.
      Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));
      Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
      Guard.ThrowIf.Argument.IsNull(dataBaseManagerSrv, nameof(dataBaseManagerSrv));
      Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
      Guard.ThrowIf.Argument.IsNull(dbUgoFilterService, nameof(dbUgoFilterService));
      Guard.ThrowIf.Argument.IsNull(caeStampInfoService, nameof(caeStampInfoService));
      Guard.ThrowIf.Argument.IsNull(documentGenerator, nameof(documentGenerator));
      Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting, nameof(masterDeviceConnecting));
      Guard.ThrowIf.Argument.IsNull(noteConverterService, nameof(noteConverterService));
      Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
      Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
      Guard.ThrowIf.Argument.IsNull(caeReportInitializer, nameof(caeReportInitializer));
      Guard.ThrowIf.Argument.IsNull(buildingMarkService, nameof(buildingMarkService));
      Guard.ThrowIf.Argument.IsNull(openingMarkIdProvider, nameof(openingMarkIdProvider));

      // Plain assignments; the services are kept as given and never replaced, because every field
      // is readonly.
      _woObjectFactory = woObjectFactory;
      _dataBaseManagerSrv = dataBaseManagerSrv;
      _ugoBaseComponent = ugoBaseComponent;
      _dbUgoFilterService = dbUgoFilterService;
      _caeStampInfoService = caeStampInfoService;

      _documentGenerator = documentGenerator;

      _masterDeviceConnecting = masterDeviceConnecting;

      _noteConverterService = noteConverterService;

      _noteService = noteService;

      _caeMarkableService = caeMarkableService;

      _caeReportInitializer = caeReportInitializer;

      _acadServicesGlobVars = acadServicesGlobVars;
    }

    /// <summary>
    /// Single entry point. The step order matters where later steps read state set earlier: marking
    /// types are all registered before their fields load, report schemas get their config paths
    /// right after creation, and note paths reuse the same UserDataPath as the reports.
    /// </summary>
    public void InstallAcadSystem()
    {
      // Указание данных в WoDataSettings
      _woObjectFactory.WoDataSettings.NodeDataId = 2025;
      // Both identifiers are fixed numbers passed as they are. The fitting identifier is set
      // separately, after the UGO filters load.
      _woObjectFactory.WoDataSettings.ConnDataId = 2001;

      // Rotation mode is added for exactly three device interfaces: guard annunciator, security
      // camera and notifier. Other OPS types registered later for marking do not get it from these
      // calls.
      _woObjectFactory.AddRotationModeType(typeof (IOpsGuardAnnunciator));
      _woObjectFactory.AddRotationModeType(typeof (IOpsSecurityCamera));
      _woObjectFactory.AddRotationModeType(typeof (IOpsNotifier));

      // Имя чистого файла базы
      _dataBaseManagerSrv.DbNewFile = "ops_dbnew";

      // Показывать титул при команде значок НС
      _ugoBaseComponent.UgoEditorType = UgoEditorFormView.Titled;

      // Загрузка служебных фильтров
      _dbUgoFilterService.Load();

      // Set after _dbUgoFilterService.Load(), so that call runs while FittDataId still holds
      // whatever value it had before this method.
      _woObjectFactory.WoDataSettings.FittDataId = 2060;

      // Registers every markable device type and then loads their marking fields. This has to
      // finish before reports and notes are installed below.
      SetAutoMarkingClasses();

      // Тип штампа
      _caeStampInfoService.StampType = typeof (OpsStampInfo);

      // Writes static report settings and per-report config paths, then registers the UGO report
      // codes and a trace data provider.
      InstallReports();
      
      // Runs last among the three setup methods. It sets the note config path, registers note
      // assemblies and adds the label-to-note-type conversions.
      InstallNotes();

      // Static setting, so it affects every DocReportView column sizing in the process, not only
      // OPS documents.
      DocReportView.SizeType = ColumnSizeTypeEnum.Fixed;

      // Set after InstallReports, so the flag is already true once any report document is
      // generated after installation.
      _documentGenerator.UseCustomTemplate = true;

      // Службы соединения приборов
      _masterDeviceConnecting.DefaultMasterType = typeof(IOpsControlDevice);
    }

    // Установка примечаний
    private void InstallNotes()
    {
      // Built from UserDataPath the same way InstallReports builds its paths. The notes file sits
      // at Report\Notes\Notes.config beside the report configs.
      _noteService.ConfigPath = PathCombiner.Combine(
          _acadServicesGlobVars.UserDataPath,
          @"Report\Notes\Notes.config");
      // Six assemblies are handed to the note service. The list covers the CAD net factory, layer
      // service, OPS database and interface assemblies, room contours and schema traces, so note
      // types are looked up only in these.
      var asList = new List<Assembly>
        {
          typeof (IAcadNetFactory).Assembly, 
          typeof (CadLayerService).Assembly,
          typeof(DbOpsDevice).Assembly,
          typeof (IOpsDevice).Assembly,
          typeof(RoomContour).Assembly,
          typeof(OpsSchemaTrace).Assembly
        };

      // Called after ConfigPath is set. The second argument is passed as null.
      _noteService.InstallNotes(asList, null);

      // Введены новые типы - добавляем в конвертер
      _noteConverterService.AddNoteConvertItem(
          CadToolwareLocalizationDictionary.Атрибутированный.GetLocalizedString(),
          NoteTypeEnum.Title);
      // Each conversion pairs a label string with a NoteTypeEnum value. Because GetLocalizedString
      // runs here, the label stored is the text for the language active at installation time.
      _noteConverterService.AddNoteConvertItem(
          WireCommonLocalizationDictionary.КоличествоМодулейСООТВ_КОЛ_ВО.GetLocalizedString(),
          NoteTypeEnum.CountOfModules);
      // Maps the localized slot count label to the slot count note type.
      _noteConverterService.AddNoteConvertItem(
          WireCommonLocalizationDictionary.КоличествоSlots.GetLocalizedString(),
          NoteTypeEnum.СountСlots);
      // Last mapping; the address label maps to NoteTypeEnum.Address. Four mappings are added in
      // all.
      _noteConverterService.AddNoteConvertItem(
          CadToolwareLocalizationDictionary.Адресный.GetLocalizedString(), 
          NoteTypeEnum.Address);
    }

    /// <summary>
    /// Установка классов для маркировки
    /// </summary>
    private void SetAutoMarkingClasses()
    {
      // Класс контрольный прибор
      _caeMarkableService.AddMarkableType(
        typeof (IOpsControlDevice),
        ObjectLibOpsLocalizationDictionary.ПустойПрибор.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> " +
        $"<{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>");

      // Класс извещатель пожарный точечный
      _caeMarkableService.AddMarkableType(
        typeof (IOpsFirePointSensor),
        OpsAddinLocalizationDictionary.ИзвещателиПожарныеТочечные.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> <{ObjectLibOpsLocalizationDictionary.ТипУстройства.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>",
        OpsSettingFields.MARK_POINT_SENSOR);
     
      // Класс извещатель пожарный ручной
      _caeMarkableService.AddMarkableType(
        typeof (IOpsFirePointSensor),
        OpsAddinLocalizationDictionary.ИзвещателиПожарныеРучные.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> <{ObjectLibOpsLocalizationDictionary.ТипУстройства.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>",
        OpsSettingFields.MARK_HAND_POINT_SENSOR);
      
      // Класс устройство дистанционного пуска
      _caeMarkableService.AddMarkableType(
        typeof (IOpsFirePointSensor),
        OpsAddinLocalizationDictionary.УстройстваДистанционногоПуска.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> <{ObjectLibOpsLocalizationDictionary.ТипУстройства.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>",
        OpsSettingFields.MARK_HAND_START_POINT_SENSOR);

      // Класс извещатель пожарный линейный
      _caeMarkableService.AddMarkableType(
        typeof(IOpsLinearFpsComplex),
        OpsAddinLocalizationDictionary.ИзвещательЛинейный__Излучатель_Приемник_.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>" +
        $".<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>");

      // Класс извещатель пожарный линейный - Излучатель
      _caeMarkableService.AddMarkableType(
        typeof(IOpsLinearSensorSender),
        ObjectLibOpsLocalizationDictionary.Излучатель.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>" +
        $".<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>");

      // Класс извещатель пожарный линейный - Приемник
      _caeMarkableService.AddMarkableType(
        typeof(IOpsLinearSensorReceiver),
        ObjectLibOpsLocalizationDictionary.Приемник.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>" +
        $".<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>");

      // Класс охранный оповещатель
      _caeMarkableService.AddMarkableType(
        typeof(IOpsGuardAnnunciator),
        OpsCoreLocalizationDictionary.ОхранныйОповещатель.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> <{ObjectLibOpsLocalizationDictionary.ТипУстройства.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>");

      // Класс контроллер
      _caeMarkableService.AddMarkableType(
        typeof(IOpsController),
        ObjectLibOpsLocalizationDictionary.Контроллер.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.ПУиО.GetLocalizedString()}>");

      // Устройства оконечные
      _caeMarkableService.AddMarkableType(
        typeof(IOpsExecutiveDevice),
        ObjectLibOpsLocalizationDictionary.ОконечноеУстройство.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>" +
        $".<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>");

      // Registrations share one pattern: the interface type, a localized display name, a template
      // and sometimes a fourth string. In each template, localized field names sit in angle
      // brackets joined by dots or spaces, so fields A and B give "<A>.<B>". The same type can
      // appear more than once with a different display name and fourth string. IOpsFirePointSensor
      // appears three times, split by the OpsSettingFields constants, and IOpsNotifier twice, by
      // "normal" and "pointer". This entry uses OpsSettingFields.SCA.
      _caeMarkableService.AddMarkableType(
        typeof(IOpsSystemControlAccessDevice),
        ObjectLibOpsLocalizationDictionary.СКЗД.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>",
        OpsSettingFields.SCA);

      // Резервные источники питания
      _caeMarkableService.AddMarkableType(
        typeof(IOpsReservePowerSupply),
        OpsAddinLocalizationDictionary.РезервныеИсточникиПитания.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.ПУиО.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>");

      // Класс оповещатель
      _caeMarkableService.AddMarkableType(
        typeof(IOpsNotifier),
        ObjectLibOpsLocalizationDictionary.ОповещательО.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> <{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>",
        "normal");

      // Класс указатели
      _caeMarkableService.AddMarkableType(
        typeof(IOpsNotifier),
        OpsAddinLocalizationDictionary.Указатели.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> <{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>",
        "pointer");

      //Класс устройство оконечное шлейфовое
      _caeMarkableService.AddMarkableType(
        typeof(IOpsBusEndDevice),
        ObjectLibOpsLocalizationDictionary.ОконечноеШлейфовое.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> <{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>");

      // Класс видеокамера наблюдения
      _caeMarkableService.AddMarkableType(
        typeof(IOpsSecurityCamera),
        ObjectLibOpsLocalizationDictionary.ВидеокамераНаблюдения.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> <{ObjectLibOpsLocalizationDictionary.ВидеоНаблюдение.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>");

      // Класс устройства видеонаблюдения
      _caeMarkableService.AddMarkableType(
        typeof(IOpsVideoDevice),
        ObjectLibOpsLocalizationDictionary.УстройствоВидеонаблюдения.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}>.<{CaeProjectLocalizationDictionary.Устройство.GetLocalizedString()}>");

      //Класс Контрольно-индикаторная панель
      _caeMarkableService.AddMarkableType(
        typeof(IOpsControlAndOperationDevice),
        ObjectLibOpsLocalizationDictionary.КонтрольноИндикаторная.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> <{ObjectLibOpsLocalizationDictionary.Устройство.GetLocalizedString()}>." +
        $"<{ObjectLibOpsLocalizationDictionary.ИзвещательПожарный.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Извещатели.GetLocalizedString()}>");

      //Класс адресный шкаф
      _caeMarkableService.AddMarkableType(
        typeof(IOpsBusBox),
        ObjectLibOpsLocalizationDictionary.ШкафадресныйШПС.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}>.<{CaeProjectLocalizationDictionary.Устройство.GetLocalizedString()}>");

      //Класс адресно-модульная панель
      _caeMarkableService.AddMarkableType(
        typeof(IOpsStarBox),
        ObjectLibOpsLocalizationDictionary.ПанельАдресномодульная.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}>.<{CaeProjectLocalizationDictionary.Устройство.GetLocalizedString()}>");

      //Класс слот
      _caeMarkableService.AddMarkableType(
        typeof(IOpsStarBoxSlotSocketHub),
        ObjectLibOpsLocalizationDictionary.Слот.GetLocalizedString(),
        "<" + ObjectLibOpsLocalizationDictionary.СхемаНабора.GetLocalizedString() + ">");

      // Класс автоматов защиты
      _caeMarkableService.AddMarkableType(
        typeof(IOpsShortCircuitProtectionDevice),
        ObjectLibOpsLocalizationDictionary.АвтоматыЗащиты.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}>.<{CaeProjectLocalizationDictionary.Устройство.GetLocalizedString()}>");

      // Класс звуковой усилитель
      _caeMarkableService.AddMarkableType(
        typeof(IOpsSoundAmplifier),
        OpsAddinLocalizationDictionary.УсилительЗвуковой_Панель_.GetLocalizedString(),
        "<" + PlatformLocalizationDictionary.Панель.GetLocalizedString() + ">");

      // Класс оборудование систем ОПС
      _caeMarkableService.AddMarkableType(
        typeof(IOpsShell),
        WireCommonLocalizationDictionary.ШкафШПС.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> " +
        $"<{WireCommonLocalizationDictionary.Ugo.GetLocalizedString()}>");

      // Класс шкаф распределительный
      _caeMarkableService.AddMarkableType(
        typeof(IScsShellDistr),
        WireCommonLocalizationDictionary.ШкафРаспределительный.GetLocalizedString(),
        $"<{ObjectLibOpsLocalizationDictionary.Пустой.GetLocalizedString()}> " +
        $"<{WireCommonLocalizationDictionary.Ugo.GetLocalizedString()}>");

      // Opening kits are registered twice, told apart by "SMALL" and "LARGE". Unlike the entries
      // above, these pass dictionary entries straight into LocalizationManager.Format instead of
      // calling GetLocalizedString.
      _caeMarkableService.AddMarkableType(
        typeof(AcadOpeningKit),
        CaeModelLocalizationDictionary.SmallTypeElement,
        LocalizationManager.Format("{0}", CaeProjectLocalizationDictionary.TypeElement),
        "SMALL");

      // The large variant wraps its field in angle brackets ("<{0}>") and uses the TYPEELEMENT
      // entry. The small variant above uses "{0}" with TypeElement.
      _caeMarkableService.AddMarkableType(
        typeof(AcadOpeningKit),
        CaeModelLocalizationDictionary.BigTypeElement,
        LocalizationManager.Format("<{0}>", CaeProjectLocalizationDictionary.TYPEELEMENT),
        "LARGE");

      // Загрузка конфигурационного файла
      _caeMarkableService.LoadMarkableFields();
    }

    // Установка параметров отчетов
    private void InstallReports()
    {
      // Тип класса, возвращающего данные штампа OPS
      ReportDocument.ReportStampDataProvider = typeof(ScsOpsReportStampData);

      // Шаблон кода документа
      CaeProject.DefaultDocumentCode =
          $"<{CaeProjectLocalizationDictionary.СОКРАЩЕННОЕ_НАИМЕНОВАНИЕ_ОРГАНИЗАЦИИ.GetLocalizedString()}>-" +
          $"<{CaeProjectLocalizationDictionary.ID_ОРГАНИЗАЦИИ.GetLocalizedString()}>-" +
          $"<{CaeProjectLocalizationDictionary.ID_ОБЪЕКТА.GetLocalizedString()}>-" +
          $"<{CaeProjectLocalizationDictionary.ДЕСИГНАЦИЯ_СИСТЕМЫ.GetLocalizedString()}>-" +
          $"<{CaeProjectLocalizationDictionary.ДЕСИГНАЦИЯ_ПОДСИСТЕМЫ.GetLocalizedString()}>-" +
          $"<{CaeProjectLocalizationDictionary.ДЕСИГНАЦИЯ_ОБЪЕКТА_СТРОИТЕЛЬСТВА.GetLocalizedString()}>-" +
          $"<{PlatformLocalizationDictionary.Внутренние_месторасположения.GetLocalizedString()}>-" +
          $"<{PlatformLocalizationDictionary.Внешние_месторасположения.GetLocalizedString()}>";

      //Путь до конфигурации
      var userPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report");

      //Спецификация
      Specification.CreateSchema(
        new List<Assembly>
        {
          typeof(DbOpeningElement).Assembly, typeof(AcadOpeningKit).Assembly,
          typeof (IAcadNetFactory).Assembly, typeof (CadLayerService).Assembly, typeof(DbOpsDevice).Assembly, typeof(IOpsDevice).Assembly, 
        }, 
        typeof(SpecTableRootAttribute));
      // Each report follows the same two steps: CreateSchema with the assemblies that hold its
      // record types, then ConfigPath under userPath. The specification alone gets six assemblies
      // plus SpecTableRootAttribute as a second argument. If UserDataPath were D:\U, this path
      // would be D:\U\Report\Equip\Specification.config.
      Specification.ConfigPath = PathCombiner.Combine(userPath, "Equip\\Specification.config");

      // SignalCableReport
      OpsCableDicSignalReport.CreateSchema(new List<Assembly> { typeof(OpsCableRecordRec).Assembly });
      // The signal, interface and supply cable reports all build their schema from the assembly of
      // OpsCableRecordRec and differ only in their config folder.
      OpsCableDicSignalReport.ConfigPath = PathCombiner.Combine(userPath, @"SignalCableReport\SignalCableReport.config");

      // InterfaceCableReport
      OpsCableDicInterfaceReport.CreateSchema(new List<Assembly> {typeof (OpsCableRecordRec).Assembly});
      // The config path is split over two lines, but the pattern is the same as the two cable
      // reports beside it.
      OpsCableDicInterfaceReport.ConfigPath = PathCombiner.Combine(userPath,
        @"InterfaceCableReport\InterfaceCableReport.config");

      // SupplyCableReport
      OpsCableDicSupplyReport.CreateSchema(new List<Assembly> {typeof (OpsCableRecordRec).Assembly});
      // Third cable report; its config is in SupplyCableReport under the shared Report folder.
      OpsCableDicSupplyReport.ConfigPath = PathCombiner.Combine(userPath, @"SupplyCableReport\SupplyCableReport.config");

      // RoomExplication
      RoomExplication.CreateSchema(new List<Assembly> { typeof(RoomExplication).Assembly, typeof(RoomExplicationRecord).Assembly });
      // Two assemblies are passed: one from RoomExplication and one from RoomExplicationRecord.
      RoomExplication.ConfigPath = PathCombiner.Combine(userPath, @"RoomExpl\RoomExpl.config");

      // Report Schema
      _caeReportInitializer.InitAppliedDocsList();
      // These initializer calls run on the injected service, not on static report classes, and
      // take no path from userPath.
      _caeReportInitializer.InitWorkingDrawingList();
      // Runs after the working drawing list and before the penetration report.
      _caeReportInitializer.InitWorksScopeList();
      // Last initializer call. The static OPS reports below follow it.
      _caeReportInitializer.InitPenetrationReport();


      // Таблица прокладки кабелей
      OpsTrainTableReport.CreateSchema(new List<Assembly> { typeof(OpsTrainTableRecord).Assembly });
      // Cable routing table; its schema comes from the assembly of OpsTrainTableRecord.
      OpsTrainTableReport.ConfigPath = PathCombiner.Combine(userPath, @"TrainTableReport\TrainTableReport.config");

      // Отчет по пожарным зонам
      OpsFireZoneReport.CreateSchema(new List<Assembly> { typeof(OpsFireZoneTableRecord).Assembly });
      // Fire zone report config sits in FireZoneReport under the shared Report folder.
      OpsFireZoneReport.ConfigPath = PathCombiner.Combine(userPath, @"FireZoneReport\FireZoneReport.config");

      // Извещатели пожарные ручные
      OpsManualFireAlarmReport.CreateSchema(new List<Assembly> { typeof(OpsManualFireAlarmTableRecord).Assembly });
      // Manual fire alarm report; its schema comes from the assembly of
      // OpsManualFireAlarmTableRecord.
      OpsManualFireAlarmReport.ConfigPath = PathCombiner.Combine(userPath, @"ManualFireAlarmReport\ManualFireAlarmReport.config");
   
      // Устройство дистанционного пуска
      RemoteStartDeviceReport.CreateSchema(new List<Assembly> { typeof(RemoteStartDeviceTableRecord).Assembly });
      // Config folder RemoteStartDevice, with a file of the same base name.
      RemoteStartDeviceReport.ConfigPath = PathCombiner.Combine(userPath, @"RemoteStartDevice\RemoteStartDevice.config");

      // Оповещатели по пожарным зонам
      OpsNotifierFireZoneReport.CreateSchema(new List<Assembly> { typeof(OpsNotifierFireZoneTableRecord).Assembly });
      // Schema comes from the assembly of OpsNotifierFireZoneTableRecord.
      OpsNotifierFireZoneReport.ConfigPath = PathCombiner.Combine(userPath, @"NotifierFireZoneReport\NotifierFireZoneReport.config");

      // адресная таблица
      OpsAddressTableReport.CreateSchema(new List<Assembly> { typeof(OpsAddressTableRecord).Assembly });
      // Address table report config sits in AddressTableReport.
      OpsAddressTableReport.ConfigPath = PathCombiner.Combine(userPath, @"AddressTableReport\AddressTableReport.config");

      // сводная таблица кабельных связей
      OpsTableCablingReport.CreateSchema(new List<Assembly> { typeof(OpsTableCablingRecord).Assembly });
      // The folder here is TableCabling, while the file is TableCablingReport.config.
      OpsTableCablingReport.ConfigPath = PathCombiner.Combine(userPath, @"TableCabling\TableCablingReport.config");

      // звуковое оповещение
      OpsSoundAlarmReport.CreateSchema(new List<Assembly> { typeof(OpsSoundAlarmRoomRecord).Assembly });
      // Sound alarm report; its records come from the assembly of OpsSoundAlarmRoomRecord.
      OpsSoundAlarmReport.ConfigPath = PathCombiner.Combine(userPath, @"SoundAlarm\SoundAlarmReport.config");

      // ведомость питания PoE
      OpsPoePowerReport.CreateSchema(new List<Assembly> { typeof(OpsPoePowerRecord).Assembly });
      // PoE power report config sits in PoePowerReport.
      OpsPoePowerReport.ConfigPath = PathCombiner.Combine(userPath, @"PoePowerReport\PoePowerReport.config");

      // Video observation report; its schema comes from the assembly of OpsVideoObservationRecord,
      // and it follows the same CreateSchema-then-ConfigPath order.
      OpsVideoObservationReport.CreateSchema(new List<Assembly> { typeof(OpsVideoObservationRecord).Assembly });
      // Config sits in the VideoObservation folder as VideoObservationReport.config.
      OpsVideoObservationReport.ConfigPath = PathCombiner.Combine(userPath, @"VideoObservation\VideoObservationReport.config");

      // ведемость токов
      OpsCurrentReport.CreateSchema(new List<Assembly> { typeof(OpsCurrentRecord).Assembly });
      // Uses an ordinary string with an escaped backslash. This gives the same text as the
      // verbatim @"..." form used by the other reports.
      OpsCurrentReport.ConfigPath = PathCombiner.Combine(userPath, "Current\\CurrentReport.config");

      // ведемость соединений
      OpsBoxConnectionReport.CreateSchema(new List<Assembly> { typeof(OpsBoxConnectionRecord).Assembly });
      // Box connection report config sits in BoxConnection.
      OpsBoxConnectionReport.ConfigPath = PathCombiner.Combine(userPath, @"BoxConnection\BoxConnectionReport.config");

      //охранный оповещатель
      OpsGuardAnnuciatorReport.CreateSchema(new List<Assembly> { typeof(GuardAnnunciatorReportRecord).Assembly });
      // Guard annunciator report; the last of the static report schemas before the UGO list.
      OpsGuardAnnuciatorReport.ConfigPath = PathCombiner.Combine(userPath, @"GuardAnnunciatorReport\GuardAnnunciatorReport.config");

      // Регистрация отчетов по УГО с типом отчета
      UgoList.ReportTypes.Add(5002);
      // Integer report type codes are appended one at a time. They are used as they are, and only
      // some carry an inline label.
      UgoList.ReportTypes.Add(5007); //Контроллер
      // Codes are added in this fixed order, without sorting or a duplicate check in this method.
      UgoList.ReportTypes.Add(5022);
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5008);
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5015);
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5037);
      // Labelled inline as smart home.
      UgoList.ReportTypes.Add(5033);// умный дом
      // Same fixed sequence, continuing after the labelled codes.
      UgoList.ReportTypes.Add(5023); //Извещатели пожарные ручные
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5004); 
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5043);
      // Labelled inline as remote start device.
      UgoList.ReportTypes.Add(5044); //Устройство дистанционного пуска
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5026);
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5031);
      // Labelled inline as the control and indicator panel.
      UgoList.ReportTypes.Add(5032); //Контрольно-индикаторная панель 
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5009);
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5010);
      // Codes from here on fall outside the 5000 range used above.
      UgoList.ReportTypes.Add(2016); //Устройство оконечное
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(5047);
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(2004);
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(2100);
      // Another code in the fixed sequence.
      UgoList.ReportTypes.Add(2101);
      // Labelled inline as cabinets.
      UgoList.ReportTypes.Add(2001); // Шкафы
      // Last code added; labelled inline as other.
      UgoList.ReportTypes.Add(127); // Прочее
      // The schema is created only after all 23 codes are added, and it is built from the assembly
      // of CaeComponent.
      UgoList.CreateSchema(new List<Assembly> { typeof(CaeComponent).Assembly });
      // UgoList config sits in UgoList under the shared Report folder.
      UgoList.ConfigPath = PathCombiner.Combine(userPath, @"UgoList\UgoList.config");
      // A new provider instance is appended to a static list on every call, so each call to
      // InstallAcadSystem adds one more.
      UgoListDataProvider.CustomProviderList.Add(new ScsUgoListTraceDataProvider());
    }
  }
}
