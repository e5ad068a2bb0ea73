/*
 * Connects the SCS product to the studio host. The container builds it with its services, the host
 * then calls OnConnect and OnStartUp, and after that the project created, opened and closing
 * events drive the work. OnConnect keeps the studio in a static property that OnStartUp and
 * ScsProjectAutoTestAction read, so it must run first. The created and opened handlers both pass
 * through SetupProject, which makes the project current and its database active. The closing
 * handler undoes this and returns the shared settings objects and static options to their
 * defaults. Between projects, state lives in static singletons such as the canal options,
 * LastUsed*Options, SpecAddExtraEqpCmd.PrjPath and DataBaseDocument.NewDbName.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Settings;
using Prisarix.Acad.VerticalStructures;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Localization;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.CAE.StampInfo;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.ObjectLib.Core.Canals;
using Prisarix.ObjectLib.SCS;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.ObjectLib.SCS.DbConverters;
using Prisarix.ObjectLib.SCS.ScsContours;
using Prisarix.ObjectLib.SCS.WorkPlaces;
using Prisarix.ObjectLib.WireCommon.Module.WireConverterService;
using static Prisarix.OS;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Localization;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.SCS.AddIn.Properties;
using Prisarix.SCS.AddIn.Reports.Specification;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Solution;
using Prisarix.Studio.UI;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Drawing;
using System.IO;
using Prisarix.SCS;
using CanalService = Prisarix.ObjectLib.Core.Canals.CanalService;
using DbSourceFile = Prisarix.Data.DbSourceFile;

namespace Prisarix.SCS.AddIn {
    /// <summary>
    /// Надстройка СКС
    /// </summary>
    [Component]
    public sealed class ScsAddIn : IExtension {
        /// <summary>
        /// Every service is checked for null before any field is assigned, so a missing one makes
        /// construction throw with that parameter's name.
        /// </summary>
        public ScsAddIn(
            IScsValueSettingService scsValueSettingService,
            ICaeServiceSettingsManager caeServiceSettingsManager,
            IScAcadSystemInstaller scAcadSystemInstaller,
            IGlbDbLoader glbDbLoader,
            IRoomContourConverter roomContourConverter,
            ICheckInternetConnectionService checkInternetConnectionService,
            INoteService noteService,
            IMasterDeviceConnecting masterDeviceConnecting,
            IDataBaseManager dataBaseManagerSrv,
            IVerticalStructuresService verticalStructuresService,
            ISchemaDimensionsSettings schemaDimensionsSettings,
            ICaeMarkableService caeMarkableService,
            ICaeStampInfoService caeStampInfoService,
            ILicenseService licenseService,
            ICaeApplication caeApplication,
            IGlobVarsService acadServicesGlobVars,
            IWoHLGraphIterator woHLGraphIterator,
            IDatabaseProxyComponent databaseProxyComponent,
            IScsWorkPlaceConverterFromR6ToR7 workPlaceConverterFromR6ToR7,
            IScsWorkPlaceConverter scsWorkPlaceConverter,
            IWireConverterFromOldFormatService wireConverterFromOldFormatService,
            ICommonSystemSettings systemSettingsService,
            ICrossProductSettingsService crossProductSettingsService,
            IDbScsCommutatorPanelR35Converter commutatorPanelR35Converter
            ) {
            // The checks run in a different order from the parameter list, so when several
            // arguments are null, the first null in this order is the one reported.
            Guard.ThrowIf.Argument.IsNull(commutatorPanelR35Converter, nameof(commutatorPanelR35Converter));
            Guard.ThrowIf.Argument.IsNull(wireConverterFromOldFormatService, nameof(wireConverterFromOldFormatService));
            Guard.ThrowIf.Argument.IsNull(scsWorkPlaceConverter, nameof(scsWorkPlaceConverter));
            Guard.ThrowIf.Argument.IsNull(workPlaceConverterFromR6ToR7, nameof(workPlaceConverterFromR6ToR7));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));
            Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
            Guard.ThrowIf.Argument.IsNull(scsValueSettingService, nameof(scsValueSettingService));
            Guard.ThrowIf.Argument.IsNull(caeServiceSettingsManager, nameof(caeServiceSettingsManager));
            Guard.ThrowIf.Argument.IsNull(scAcadSystemInstaller, nameof(scAcadSystemInstaller));
            Guard.ThrowIf.Argument.IsNull(glbDbLoader, nameof(glbDbLoader));
            Guard.ThrowIf.Argument.IsNull(roomContourConverter, nameof(roomContourConverter));
            Guard.ThrowIf.Argument.IsNull(checkInternetConnectionService, nameof(checkInternetConnectionService));
            Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
            Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting, nameof(masterDeviceConnecting));
            Guard.ThrowIf.Argument.IsNull(dataBaseManagerSrv, nameof(dataBaseManagerSrv));
            Guard.ThrowIf.Argument.IsNull(verticalStructuresService, nameof(verticalStructuresService));
            Guard.ThrowIf.Argument.IsNull(schemaDimensionsSettings, nameof(schemaDimensionsSettings));
            Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
            Guard.ThrowIf.Argument.IsNull(caeStampInfoService, nameof(caeStampInfoService));
            Guard.ThrowIf.Argument.IsNull(licenseService, nameof(licenseService));
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            Guard.ThrowIf.Argument.IsNull(systemSettingsService, nameof(systemSettingsService));
            Guard.ThrowIf.Argument.IsNull(crossProductSettingsService, nameof(crossProductSettingsService));
            // These assignments are the only writes to the readonly fields, so each service stays
            // the same for the add-in's lifetime.
            _scsValueSettingService = scsValueSettingService;
            _caeServiceSettingsManager = caeServiceSettingsManager;
            _scAcadSystemInstaller = scAcadSystemInstaller;
            _glbDbLoader = glbDbLoader;
            _roomContourConverter = roomContourConverter;
            _checkInternetConnectionService = checkInternetConnectionService;
            _noteService = noteService;
            _masterDeviceConnecting = masterDeviceConnecting;
            _dataBaseManagerSrv = dataBaseManagerSrv;
            _verticalStructuresService = verticalStructuresService;
            _schemaDimensionsSettings = schemaDimensionsSettings;
            _caeMarkableService = caeMarkableService;
            _caeStampInfoService = caeStampInfoService;
            _licenseService = licenseService;
            _caeApplication = caeApplication;
            _acadServicesGlobVars = acadServicesGlobVars;
            _woHLGraphIterator = woHLGraphIterator;
            _databaseProxyComponent = databaseProxyComponent;
            _workPlaceConverterFromR6ToR7 = workPlaceConverterFromR6ToR7;
            _scsWorkPlaceConverter = scsWorkPlaceConverter;
            _wireConverterFromOldFormatService = wireConverterFromOldFormatService;
            _systemSettingsService = systemSettingsService;
            _crossProductSettingsService = crossProductSettingsService;
            _commutatorPanelR35Converter = commutatorPanelR35Converter;
        }

        /// <summary>
        /// The property is null until OnConnect assigns it, and the private setter leaves OnConnect
        /// as the only writer; any code that reads it before the host connects gets null.
        /// </summary>
        [NotNull]
        public static IStudio Studio { get; private set; }

        /// <summary>
        /// The cast hands the studio to the CAE application and throws InvalidCastException if
        /// _caeApplication does not implement IStudioProvider.
        /// </summary>
        public void OnConnect(IStudio studio) {
            Studio = studio;
            ((IStudioProvider)_caeApplication).Studio = studio;
            // The assembly holding ScsPortType becomes the device assembly;
            // ProjectEvents_ProjectClosing later looks up the active data source by this same
            // assembly.
            _databaseProxyComponent.DeviceAssembly = typeof(ScsPortType).Assembly;
        }

        public void OnStartUp(IStudio studio) {
            _licenseService.LicenseStatusChanged += OnLicenseStatusChanged;

            // The loader receives its database before OpenGlobalDataBase runs further down.
            _glbDbLoader.DataBase = Data.AddIn.DataBase;

            // These subscriptions go through the static Studio property, so OnConnect must already
            // have run or this line throws NullReferenceException.
            Studio.Events.ProjectEvents.ProjectCreated += ProjectEvents_ProjectCreated;
            Studio.Events.ProjectEvents.ProjectOpened += ProjectEvents_ProjectOpened;
            Studio.Events.ProjectEvents.ProjectClosing += ProjectEvents_ProjectClosing;

            _scAcadSystemInstaller.InstallAcadSystem();

            // установка иконки главного окна - CWSCS-3
            Icon icon = Resources.ScsIcon;
            // The icon is set through the static property, while the title uses the studio passed
            // in.
            Studio.MainForm.Icon = icon;
            studio.MainForm.Text = CaeAddin.MainFormDefaultName;

            // назначение сборки с DbKit-ом для проверки типов устройств и пр. Должно регистрироваться до открытия БД.
            _glbDbLoader.DbAssembly = typeof(ScsWorkPlaceDbKit).Assembly;

            // Opening the global database makes it the active one, which the reset two statements
            // below relies on.
            _glbDbLoader.OpenGlobalDataBase();

            // перемещено после подключения ГБД, т.к. подключение ГБД меняет активную БД на ГБД.
            _databaseProxyComponent.SetActiveDataBase(null);

            // The two Combine calls append "Report" and then "StructureSchema" to the user data
            // path, so the dimensions file is expected at
            // UserDataPath/Report/StructureSchema/scsdimensions.xml.
            string settingsPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, "Report");
            settingsPath = PathCombiner.Combine(settingsPath, "StructureSchema");
            _caeServiceSettingsManager.AddService(_schemaDimensionsSettings, settingsPath,
                "scsdimensions.xml");

            // The read result is discarded; only the property access happens here, and it comes
            // before the settings load.
            _ = _systemSettingsService.SystemSettings;
            // Stamp info is stored per user, in the studio's local user settings directory rather
            // than the user data path used above.
            _caeServiceSettingsManager.AddService(_caeStampInfoService, studio.Directories.LocalUserSettings,
                "stampInfo.xml");
            // The load comes after both services are registered with the manager.
            _caeServiceSettingsManager.LoadAppSettings();

            ScsSpecObjectTypeOverrides.Register();

            // The SCS room converter is registered once at startup, before any project event can
            // run.
            _roomContourConverter.RegisterConverter(new ScsRoomSpecialConverter());

            // Checking the internet connection starts last, after the databases and settings are
            // ready.
            _checkInternetConnectionService.StartChecking();
        }

        /// <summary>
        /// After any license status change, the title is set back to the default name; if there is
        /// no main form, nothing happens.
        /// </summary>
        private void OnLicenseStatusChanged(object sender, EventArgs e) {
            IMainForm mainForm = Studio.MainForm;
            if (mainForm != null) {
                mainForm.Text = CaeAddin.MainFormDefaultName;
            }
        }

        /// <summary>
        /// Add-in updates, shutdown and disconnect do no work, so the handlers and static state set
        /// in OnStartUp are left as they are.
        /// </summary>
        public void OnAddInsUpdate(IStudio studio, IPlugIn addin) {
        }

        public void OnShutDown(IStudio studio) {
        }

        public void OnDisconnect(IStudio studio) {
        }

        /// <summary>
        /// Runs for every new project. Shared canal and last-used options are cleared first so
        /// values from an earlier project do not carry over.
        /// </summary>
        private void ProjectEvents_ProjectCreated(IProject project) {
            CanalService.CanalOptions.Instance.ClearUsedCanals();
            LastUsedCanalOptions.Instance.ClearData();
            LastUsedWpOptions.Instance.ClearData();

            // SetupDefaultDB runs before SetupProject, so the database file is copied into the
            // project folder before the project database item is looked up and made active.
            SetupDefaultDB(project);
            SetupProject(project);

            // Default documents and the default plan are added before the SCS type check, so
            // non-SCS projects get them too.
            CaeProjectItemManager.CreateDefaultProjectDocuments(project);
            CaeProjectItemManager.AddDefaultPlan(project);

            // A project that is not an SCS project returns here: it is not saved, and its settings
            // are not created.
            ScsProject scsProject = project.Object as ScsProject;
            if (scsProject == null) {
                return;
            }

            scsProject.PrjPath = project.Path;
            SpecAddExtraEqpCmd.PrjPath = project.Path;
            _caeServiceSettingsManager.CreateProject(project.Path);
            _caeMarkableService.LoadDefaultSettingsToProject(project.Path);

            // The project is marked dirty before the value settings are reset, so the Save at the
            // end writes it.
            project.IsDirty = true;
            _scsValueSettingService.SetDefault();

            // A new project is marked as already converted, so ProjectEvents_ProjectOpened will
            // skip the work-place, far-link and commutator-panel conversions when it is opened
            // later.
            scsProject.IsWorkPlacesConverted = true;
            scsProject.IsFarLinksConverted = true;
            scsProject.IsCommutatorPanelsConverted = true;
            project.Save();
        }

        private void ProjectEvents_ProjectOpened(IProject project) {
            CanalService.CanalOptions.Instance.ClearUsedCanals();
            // The new database name sits next to the project file. For a project named "Net" in
            // folder D, it is D combined with "Net" plus ActiveDbExtension.
            string prmjDir = Path.GetDirectoryName(project.Path);
            DataBaseDocument.NewDbName =
                PathCombiner.Combine(prmjDir, project.Name + DbSourceFile.DbFileExtension.ActiveDbExtension);

            // SetupProject runs for every project, so CurProject is updated even when the SCS
            // steps below are skipped.
            SetupProject(project);

            ScsProject scsProject = project.Object as ScsProject;
            // As in the created handler, a project that is not an SCS project skips the SCS steps
            // below.
            if (scsProject == null) {
                return;
            }

            scsProject.PrjPath = project.Path;
            // The link check and loading of settings and marks come before any conversion, so the
            // converters work on a project whose settings are already loaded.
            _woHLGraphIterator.CheckWoLinks();
            _caeServiceSettingsManager.OpenProject(project.Path);
            _caeMarkableService.Load(project.Path);
            CanalService.CanalOptions.ResetCanalRouteOptions();
            LastUsedCanalOptions.Instance.ClearData();
            LastUsedWpOptions.Instance.ClearData();
            SpecAddExtraEqpCmd.PrjPath = project.Path;

            //Конвертация к 7 рабочим местам.
            if (project.LastBranchVersion < 7) {
                _workPlaceConverterFromR6ToR7.ConvertR6WpToR7();
            }

            //Конвертация устаревших объектов платформы wire
            if (_wireConverterFromOldFormatService.NeedConversion()) {
                // A failed conversion is only logged, so opening goes on. The finally block clears
                // the static converter cache whether the conversion succeeded or failed.
                try {
                    _wireConverterFromOldFormatService.Convert(project);
                } catch (Exception ex) {
                    ExceptionLogger.Log(ex, CaeProjectLocalizationDictionary.ОшибкаКонвертированияОбъектовПрокладкиПоМаршрутам.GetLocalizedString());
                } finally {
                    ObjectLib.WireCommon.Db.DbWiresControl.DbWireConverterToElWires.Clear();
                }
            }

            // The flag is set and the project saved even when Convert threw, so a failed
            // work-place conversion is not tried again on the next open.
            if (!scsProject.IsWorkPlacesConverted) {
                //перенос рабочих мест на много устройств
                try {
                    _scsWorkPlaceConverter.Convert();
                } catch (Exception ex) {
                    ExceptionLogger.Log(ex, ScsAddinLocalizationDictionary.ОшибкаПриКонвертированииРабочихМестВПроекте.GetLocalizedString());
                }
                scsProject.IsWorkPlacesConverted = true;
                project.IsDirty = true;
                project.Save();
            }

            // As with work places, the commutator-panel flag is set and saved after a logged
            // failure, so the conversion runs at most once per project.
            if (!scsProject.IsCommutatorPanelsConverted) {
                try {
                    _commutatorPanelR35Converter.Convert();
                } catch (Exception scsCommPanelConvertEx) {
                    ExceptionLogger.Log(scsCommPanelConvertEx, CaeProjectLocalizationDictionary.ОшибкаКонвертированияОбъектовПрокладкиПоМаршрутам.GetLocalizedString());
                }
                scsProject.IsCommutatorPanelsConverted = true;
                project.IsDirty = true;
                project.Save();
            }

            // The far-link flag is set before the conversion runs, and the project is not saved
            // here.
            if (!scsProject.IsFarLinksConverted) {
                scsProject.IsFarLinksConverted = true;
                _verticalStructuresService.ConvertProject(project);
            }

            // Projects last saved below branch version 11 get their note objects converted for
            // ScsDevices.
            if (project.LastBranchVersion < 11) {
                _noteService.ConvertObjects<ScsDevices>();
            }

            // The default 3D model is added only for SCS projects, after all conversions.
            CaeProjectItemManager.AddDefault3DModel(project);
        }

        /// <summary>
        /// CurProject is set for any project, but only an SCS project gets its database activated.
        /// If no ScsDbDocument item is found, the cast yields null and the active database is
        /// cleared instead.
        /// </summary>
        private void SetupProject(IProject project) {
            _caeApplication.CurProject = project;
            if (!(project.Object is ScsProject)) {
                return;
            }

            ScsDbDocument dataBase = CaeProjectItemManager.GetProjectDatabaseItem(project, typeof(ScsDbDocument), project.Name) as ScsDbDocument;
            _databaseProxyComponent.SetActiveDataBase(dataBase?.DataSource);
        }

        /// <summary>
        /// The active source is found through the device assembly set in OnConnect. It is closed
        /// and its record removed from the loader before the active database is cleared.
        /// </summary>
        private void ProjectEvents_ProjectClosing(IProject project) {
            IDataSource source = Data.AddIn.GetActiveSource(_databaseProxyComponent.DeviceAssembly);
            if (source != null) {
                source.Close();
                IDataBaseInfo info = _glbDbLoader.GetDataBaseWrapper(source);
                if (info != null) {
                    _glbDbLoader.RemoveDataBaseInfoRecord((DataBaseInfoRecord)info);
                }
            }

            _databaseProxyComponent.SetActiveDataBase(null);

            // The project path is refreshed on the SCS project before the settings and marks are
            // saved.
            if (project.Object is ScsProject closingScsProject) {
                closingScsProject.PrjPath = project.Path;
            }
            _masterDeviceConnecting.ResetWizard();

            // Service settings are closed first, and then the markable settings are saved to the
            // project's path.
            _caeServiceSettingsManager.CloseProject();
            _caeMarkableService.Save(project.Path);

            // Clearing the current project and resetting every settings object leaves the next
            // created or opened project starting from defaults.
            _caeApplication.CurProject = null;
            ScsWorkPlaceSettings.ResetSettings();
            _scsValueSettingService.SetDefault();
            _crossProductSettingsService.SetDefaults();
        }

        /// <summary>
        /// Настройка БД по умолчанию для проекта.
        /// </summary>
        /// <param name="project">Проект.</param>
        private void SetupDefaultDB(IProject project) {
            // The flag starts as the project's IsDefaultDataBase value and may be changed by
            // SelectRealDbType through ref. When it ends true, the copy source is the manager's
            // default database file. Otherwise it is the path SelectRealDbType returned. The same
            // flag is passed on to CopyDataBase.
            bool defaultDbHasChanged = project.IsDefaultDataBase;
            string dbPath = CaeAddin.SelectRealDbType(ref defaultDbHasChanged, project.DataBasePath);
            string projectFolder = Path.GetDirectoryName(project.Path);
            // For a project named "Net" whose file lies in folder D, the target is D combined with
            // "Net" plus ActiveDbExtension, the same name ProjectEvents_ProjectOpened builds.
            string projectDbFileName = PathCombiner.Combine(
                projectFolder,
                project.Name + DbSourceFile.DbFileExtension.ActiveDbExtension);
            string pathToCopyFrom = defaultDbHasChanged
                ? _dataBaseManagerSrv.DefaultDbFileName
                : dbPath;
            DataBaseDocument.NewDbName = projectDbFileName;
            DataBaseDocument.CopyDataBase(pathToCopyFrom, projectDbFileName, defaultDbHasChanged);
        }

        /// <summary>
        /// All services come from the constructor and are never reassigned.
        /// </summary>
        private readonly IScsValueSettingService _scsValueSettingService;
        private readonly ICaeServiceSettingsManager _caeServiceSettingsManager;
        private readonly IScAcadSystemInstaller _scAcadSystemInstaller;
        private readonly IGlbDbLoader _glbDbLoader;
        private readonly IRoomContourConverter _roomContourConverter;
        private readonly ICheckInternetConnectionService _checkInternetConnectionService;
        private readonly INoteService _noteService;
        private readonly IMasterDeviceConnecting _masterDeviceConnecting;
        private readonly IDataBaseManager _dataBaseManagerSrv;
        private readonly IVerticalStructuresService _verticalStructuresService;
        private readonly ISchemaDimensionsSettings _schemaDimensionsSettings;
        private readonly ICaeMarkableService _caeMarkableService;
        private readonly ICaeStampInfoService _caeStampInfoService;
        private readonly ILicenseService _licenseService;
        private readonly ICaeApplication _caeApplication;
        private readonly IGlobVarsService _acadServicesGlobVars;
        private readonly IWoHLGraphIterator _woHLGraphIterator;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IScsWorkPlaceConverterFromR6ToR7 _workPlaceConverterFromR6ToR7;
        private readonly IScsWorkPlaceConverter _scsWorkPlaceConverter;
        private readonly IWireConverterFromOldFormatService _wireConverterFromOldFormatService;
        private readonly ICommonSystemSettings _systemSettingsService;
        private readonly ICrossProductSettingsService _crossProductSettingsService;
        private readonly IDbScsCommutatorPanelR35Converter _commutatorPanelR35Converter;
    }
}
