/*
 * Connects the Electrica add-in to the studio's lifecycle and project events. OnConnect stores the
 * studio in a static property and registers converters for old database field attributes.
 * OnStartUp relies on that static Studio to subscribe to license and project events, open the
 * global database and load app settings. Each project event first clears shared canal state.
 * ProjectCreated then copies a database into the project folder, ProjectOpened runs one-time
 * conversions gated on flags and branch versions, and ProjectClosing closes the active source and
 * resets wizards and settings. SetupProject, shared by create and open, sets the current project
 * and picks the active database.
 */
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
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.DbConverters;
using Prisarix.ObjectLib.ESN.Db.DbConverters.DbElAutomatConverter;
using Prisarix.ObjectLib.ESN.Db.DbConverters.DbLightConverter;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.Modul;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using DbSourceFile = Prisarix.Data.DbSourceFile;
using DbWiresControl = Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;
using Prisarix.ObjectLib.WireCommon.Module.WireConverterService;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.BetaNotifier;
using Prisarix.SCS;
using Prisarix.SCS.CableGrooming;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.IO;
using Prisarix.Electrica.Module.Grooming1;
using static Prisarix.OS;
using Prisarix.WireCommon.Reports;
using DataAddIn = Prisarix.Data.AddIn;
using Prisarix.ObjectLib.ESN.Db.Attributes;
using DbElRailMountTypeConverter = Prisarix.ObjectLib.ESN.Db.DbConverters.DbElRailMountTypeConverter;
using CanalService = Prisarix.ObjectLib.Core.Canals.CanalService;

namespace Prisarix.Electrica.AddIn
{
    /// <summary>
    /// All 27 dependencies live in readonly fields set once by the constructor, so every handler
    /// below works with the same service instances.
    /// </summary>
    [Component]
    public sealed class ElectricaAddIn : IExtension
    {
        #region Fields

        private readonly ICaeServiceSettingsManager _caeServiceSettingsManager;
        private readonly IScsCableGroomingService _scsCableGroomingService;
        private readonly IProjectSettingService _projectSettingService;
        private readonly ITechTaskServiceR2 _techTaskServiceR2;
        private readonly IGlbDbLoader _glbDbLoader;
        private readonly IElAcadSystemInstaller _elAcadSystemInstaller;
        private readonly ICommonSystemSettings _systemSettingsService;
        private readonly IRoomContourConverter _roomContourConverter;
        private readonly ICheckInternetConnectionService _checkInternetConnectionService;
        private readonly ICaeMarkableService _caeMarkableService;
        private readonly ICaeStampInfoService _caeStampInfoService;
        private readonly IDataBaseManager _dataBaseManagerSrv;
        private readonly IVerticalStructuresService _verticalStructuresService;
        private readonly INoteService _noteService;
        private readonly IShellBanR3Converter _shellBanR3Converter;
        private readonly IUserCableConverter _userCableConverter;
        private readonly IMasterDeviceConnecting _masterDeviceConnecting;
        private readonly IGroupBuilderWizard _groupBuilderWizard;
        private readonly IScsControlCableMaster _scsControlCableMaster;
        private readonly ICaeApplication _caeApplication;
        private readonly IBetaNotifierExtension _betaNotifierExtension;
        private readonly ILicenseService _licenseService;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IWoHLGraphIterator _woHLGraphIterator;
        private readonly IWireConverterFromOldFormatService _wireConverterFromOldFormatService;
        private readonly IWireTraceSegmentUtils _wireTraceSegmentUtils;
        private readonly ICrossProductSettingsService _crossProductSettingsService;
        /// <summary>
        /// The create and open handlers both pass this name with the project path to LoadSettings,
        /// so they read the same grooming settings file.
        /// </summary>
        private const string GroomingSettingsFile = "CableGroomingSettings.xml";

        #endregion

        /// <summary>
        /// Every one of the 27 parameters is null-checked before any field is assigned, so a
        /// missing service stops construction before the add-in holds any partial state.
        /// </summary>
        public ElectricaAddIn(ICaeServiceSettingsManager caeServiceSettingsManager, IScsCableGroomingService scsCableGroomingService,
            IProjectSettingService projectSettingService, ITechTaskServiceR2 techTaskServiceR2, IGlbDbLoader glbDbLoader,
            IElAcadSystemInstaller elAcadSystemInstaller, ICommonSystemSettings systemSettingsService, IRoomContourConverter roomContourConverter,
            ICheckInternetConnectionService checkInternetConnectionService, ICaeMarkableService caeMarkableService, ICaeStampInfoService caeStampInfoService,
            IDataBaseManager dataBaseManagerSrv, IVerticalStructuresService verticalStructuresService, INoteService noteService,
            IShellBanR3Converter shellBanR3Converter, IUserCableConverter userCableConverter, IMasterDeviceConnecting masterDeviceConnecting,
            IGroupBuilderWizard groupBuilderWizard, IScsControlCableMaster scsControlCableMaster, ICaeApplication caeApplication,
            IDatabaseProxyComponent databaseProxyComponent, IBetaNotifierExtension betaNotifierExtension, ILicenseService licenseService, IWoHLGraphIterator woHLGraphIterator,
            IWireConverterFromOldFormatService wireConverterFromOldFormatService,
            IWireTraceSegmentUtils wireTraceSegmentUtils, ICrossProductSettingsService crossProductSettingsService)
        {
            Guard.ThrowIf.Argument.IsNull(wireTraceSegmentUtils, nameof(wireTraceSegmentUtils));
            Guard.ThrowIf.Argument.IsNull(wireConverterFromOldFormatService, nameof(wireConverterFromOldFormatService));
            Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
            Guard.ThrowIf.Argument.IsNull(caeServiceSettingsManager, nameof(caeServiceSettingsManager));
            Guard.ThrowIf.Argument.IsNull(scsCableGroomingService, nameof(scsCableGroomingService));
            Guard.ThrowIf.Argument.IsNull(projectSettingService, nameof(projectSettingService));
            Guard.ThrowIf.Argument.IsNull(techTaskServiceR2, nameof(techTaskServiceR2));
            Guard.ThrowIf.Argument.IsNull(glbDbLoader, nameof(glbDbLoader));
            Guard.ThrowIf.Argument.IsNull(elAcadSystemInstaller, nameof(elAcadSystemInstaller));
            Guard.ThrowIf.Argument.IsNull(systemSettingsService, nameof(systemSettingsService));
            Guard.ThrowIf.Argument.IsNull(roomContourConverter, nameof(roomContourConverter));
            Guard.ThrowIf.Argument.IsNull(checkInternetConnectionService, nameof(checkInternetConnectionService));
            Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
            Guard.ThrowIf.Argument.IsNull(caeStampInfoService, nameof(caeStampInfoService));
            Guard.ThrowIf.Argument.IsNull(dataBaseManagerSrv, nameof(dataBaseManagerSrv));
            Guard.ThrowIf.Argument.IsNull(verticalStructuresService, nameof(verticalStructuresService));
            Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
            Guard.ThrowIf.Argument.IsNull(shellBanR3Converter, nameof(shellBanR3Converter));
            Guard.ThrowIf.Argument.IsNull(userCableConverter, nameof(userCableConverter));
            Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting, nameof(masterDeviceConnecting));
            Guard.ThrowIf.Argument.IsNull(groupBuilderWizard, nameof(groupBuilderWizard));
            Guard.ThrowIf.Argument.IsNull(scsControlCableMaster, nameof(scsControlCableMaster));
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            Guard.ThrowIf.Argument.IsNull(betaNotifierExtension, nameof(betaNotifierExtension));
            Guard.ThrowIf.Argument.IsNull(licenseService, nameof(licenseService));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(crossProductSettingsService, nameof(crossProductSettingsService));

            _caeServiceSettingsManager = caeServiceSettingsManager;
            _scsCableGroomingService = scsCableGroomingService;
            _projectSettingService = projectSettingService;
            _techTaskServiceR2 = techTaskServiceR2;
            _glbDbLoader = glbDbLoader;
            _elAcadSystemInstaller = elAcadSystemInstaller;
            _systemSettingsService = systemSettingsService;
            _roomContourConverter = roomContourConverter;
            _checkInternetConnectionService = checkInternetConnectionService;
            _caeMarkableService = caeMarkableService;
            _caeStampInfoService = caeStampInfoService;
            _dataBaseManagerSrv = dataBaseManagerSrv;
            _verticalStructuresService = verticalStructuresService;
            _noteService = noteService;
            _shellBanR3Converter = shellBanR3Converter;
            _userCableConverter = userCableConverter;
            _masterDeviceConnecting = masterDeviceConnecting;
            _groupBuilderWizard = groupBuilderWizard;
            _scsControlCableMaster = scsControlCableMaster;
            _caeApplication = caeApplication;
            _betaNotifierExtension = betaNotifierExtension;
            _licenseService = licenseService;
            _woHLGraphIterator = woHLGraphIterator;
            _wireConverterFromOldFormatService = wireConverterFromOldFormatService;
            _databaseProxyComponent = databaseProxyComponent;
            _wireTraceSegmentUtils = wireTraceSegmentUtils;
            _crossProductSettingsService = crossProductSettingsService;
        }

        /// <summary>
        /// Static, so it holds the studio from the most recent OnConnect call and is null until
        /// then; OnStartUp and the license handler read it instead of their own parameter.
        /// </summary>
        public static IStudio Studio { get; private set; }

        #region IExtension

        public void OnConnect(IStudio studio)
        {
            // It is assigned here, in OnConnect, because OnStartUp uses the static Studio for its
            // event subscriptions and main form.
            Studio = studio;
            _caeApplication.Studio = studio;
            _betaNotifierExtension.ShowBetaWnd = false;
            // Each call pairs a legacy field attribute type with the delegate the data model uses
            // for fields marked by it; all are registered here, before OnStartUp opens the global
            // database.
            DataAddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldKccFieldNameAttribute), DbKccLightConverter.Convert);
            DataAddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldAutomatFieldNameAttribute), new DbElAutomatEnumReleasesConverter().Convert);
            DataAddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldAutomatTypeFieldNameAttribute), new DbElAutomatEnumReleaseTypeConverter().Convert);
            DataAddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldAutomatUnlinkTimeFieldNameAttribute), DbElAutomatUnlinkTimeConverter.Convert);
            DataAddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldCommutationDataFieldAttribute), DbElAutomatCommutationCharactersConverter.Convert);
            // The fake commutation attribute gets an entry with a null delegate, so it is
            // registered but has no converter.
            DataAddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldCommutationDataFakeFieldAttribute), null);
            DataAddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldMountRailFieldAttribute), DbElRailMountTypeConverter.DbElRailMountTypeConverter.Convert);
            DataAddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldLighingEmergencyPowerBlockFieldAttribute), DbElLightingEmergencyPowerBlockConverter.Convert);
            // ProjectClosing later reads this assembly back to find the active data source, so it
            // has to be set before any project closes.
            _databaseProxyComponent.DeviceAssembly = typeof(DbElAutomat).Assembly;
        }

        public void OnStartUp(IStudio studio)
        {
            // The license handler only refreshes the main form title; see OnLicenseStatusChanged.
            _licenseService.LicenseStatusChanged += OnLicenseStatusChanged;
            // The data base is handed to the loader before OpenGlobalDataBase runs further down.
            _glbDbLoader.DataBase = DataAddIn.DataBase;
            // These lines dereference the static Studio, so OnConnect must have run first or they
            // throw on a null reference.
            Studio.Events.ProjectEvents.ProjectCreated += ProjectEvents_ProjectCreated;
            Studio.Events.ProjectEvents.ProjectOpened += ProjectEvents_ProjectOpened;
            Studio.Events.ProjectEvents.ProjectClosing += ProjectEvents_ProjectClosing;
            _elAcadSystemInstaller.InstallAcadSystem();

            var resIcon = Properties.Resources.ElIcon;

            var mainForm = Studio.MainForm;
            // Studio may have no main form; icon and title are then skipped and the rest of
            // startup continues.
            if (mainForm != null)
            {
                mainForm.Icon = resIcon;
                mainForm.Text = CaeAddin.MainFormDefaultName;
            }

            // The loader gets the same assembly that OnConnect gave the proxy as DeviceAssembly,
            // set just before the global database is opened.
            _glbDbLoader.DbAssembly = typeof(DbElAutomat).Assembly;
            _glbDbLoader.OpenGlobalDataBase(false);
            // After the global database opens, the active database is cleared, so none is active
            // until SetupProject picks one for a project.
            _databaseProxyComponent.SetActiveDataBase(null);
            
            // These system settings are overwritten on every start, whatever value they held
            // before.
            _systemSettingsService.SystemSettings.FittingLength = 1;
            _systemSettingsService.SystemSettings.IsShowPropPageOnCreateRoomContour = true;

            // The stamp info service is registered with the file stampInfo.xml in the local user
            // settings folder just before LoadAppSettings, so that load runs with the service
            // already registered.
            _caeServiceSettingsManager.AddService(_caeStampInfoService, studio.Directories.LocalUserSettings, "stampInfo.xml", false);
            _caeServiceSettingsManager.LoadAppSettings();

            _roomContourConverter.RegisterConverter(new ElRoomSpecialConverter());

            // Marks both wire types for forced caching by the extra data collector.
            ExtraDataCollector.ForceCachedTypes.Add(typeof(ElWire), typeof(ElThreadedCable));

            _checkInternetConnectionService.StartChecking();
        }

        /// <summary>
        /// Only resets the title to its default name; the null-conditional keeps it from throwing
        /// if a license event fires before OnConnect has set Studio.
        /// </summary>
        private void OnLicenseStatusChanged(object sender, EventArgs e)
        {
            var mainForm = Studio?.MainForm;
            if (mainForm != null)
            {
                mainForm.Text = CaeAddin.MainFormDefaultName;
            }
        }

        /// <summary>
        /// The add-in does no work on add-in updates, shutdown or disconnect.
        /// </summary>
        public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
        {
        }

        public void OnShutDown(IStudio studio)
        {
        }

        public void OnDisconnect(IStudio studio)
        {
        }

        #endregion


        #region Studio-Events

        /// <summary>
        /// Builds a new project. It copies a source database into the project folder, sets up the
        /// project and creates default documents and plan. For an ElProject it also creates
        /// settings, marks conversions done and saves.
        /// </summary>
        private void ProjectEvents_ProjectCreated(IProject project)
        {
            // All three project handlers start with these two calls, so canal choices from the
            // previous project do not carry over.
            CanalService.CanalOptions.Instance.ClearUsedCanals();
            LastUsedCanalOptions.Instance.ClearData();
            // The flag starts as the project's default-database state and is passed by ref, so
            // SelectRealDbType may change it; its final value picks the copy source two lines
            // down.
            var dbIsAbsentInUserConfig = project.IsDefaultDataBase;
            var dbFile = CaeAddin.SelectRealDbType(ref dbIsAbsentInUserConfig, project.DataBasePath);
            var projectDir = Path.GetDirectoryName((project as IPersistent)?.Path);
            // A project named House in folder Work gives Work\House plus the active database
            // extension; the open handler derives the same name in the same way.
            var projectDbFile = PathCombiner.Combine(projectDir, $"{project.Name}{DbSourceFile.DbFileExtension.ActiveDbExtension}");
            // If the flag ends true, the manager's default database file is copied; otherwise the
            // file chosen by SelectRealDbType is copied.
            var path = dbIsAbsentInUserConfig ? _dataBaseManagerSrv.DefaultDbFileName : dbFile;
            DataBaseDocument.NewDbName = projectDbFile;
            DataBaseDocument.CopyDataBase(path, projectDbFile, dbIsAbsentInUserConfig);
            // SetupProject runs after the copy and before the default documents and plan are
            // created.
            SetupProject(project);
            CaeProjectItemManager.CreateDefaultProjectDocuments(project);
            CaeProjectItemManager.AddDefaultPlan(project);
            // A project whose Object is not ElProject keeps its documents and plan but returns
            // here, so no settings are created and nothing is saved.
            var elProject = project.Object as ElProject;
            if (elProject == null)
            {
                return;
            }

            elProject.PrjPath = project.Path;
            elProject.CreateProjectSettings();
            _techTaskServiceR2.Load(project.Path);
            _projectSettingService.GxlContainer.AddDefaultGxlGroups();

            _caeServiceSettingsManager.CreateProject(project.Path);
            _caeMarkableService.LoadDefaultSettingsToProject(project.Path);
            SpecAddExtraEqpCmd.PrjPath = project.Path;
            _scsCableGroomingService.LoadSettings(project.Path, GroomingSettingsFile);
            // New projects are marked as already converted, so ProjectOpened never runs the shell
            // or far-link conversion on them.
            elProject.IsShellsConverted = true;
            elProject.IsFarLinksConverted = true;
            // Marking the project dirty before Save makes the flags and settings above part of
            // what gets saved.
            project.IsDirty = true;
            project.Save();
        }

        /// <summary>
        /// Opens an existing project. It points the database name at the project folder, sets up
        /// the project, loads settings and checks groups and links. It then runs whichever one-time
        /// conversions the project still needs, based on its flags and branch version.
        /// </summary>
        private void ProjectEvents_ProjectOpened(IProject project)
        {
            CanalService.CanalOptions.Instance.ClearUsedCanals();
            LastUsedCanalOptions.Instance.ClearData();
            var projectDir = Path.GetDirectoryName((project as IPersistent)?.Path);
            // Uses the same name rule as the create handler but copies nothing, so it relies on
            // the database already sitting in the project folder.
            DataBaseDocument.NewDbName = PathCombiner.Combine(projectDir, $"{project.Name}{DbSourceFile.DbFileExtension.ActiveDbExtension}");
            SetupProject(project);
            var projectElProject = project.Object as ElProject;
            // As in ProjectCreated, a project whose Object is not ElProject skips the electrical
            // settings.
            if (projectElProject != null)
            {
                projectElProject.PrjPath = project.Path;
                projectElProject.OpenProjectSettings();
            }
            _techTaskServiceR2.Load(project.Path);
            _projectSettingService.GxlContainer.CheckDefaultGxlGroups();
            _projectSettingService.GxlContainer.CheckMaxGxlIndex();
            _woHLGraphIterator.CheckWoLinks();
            SpecAddExtraEqpCmd.PrjPath = project.Path;
            _caeServiceSettingsManager.OpenProject(project.Path);
            _caeMarkableService.Load(project.Path);
            // Route options are reset only on open, after the markable settings have loaded.
            CanalService.CanalOptions.ResetCanalRouteOptions();
            _scsCableGroomingService.LoadSettings(project.Path, GroomingSettingsFile);
            CaeProjectItemManager.AddDefault3DModel(project);
            // The wire conversion runs only when NeedConversion says so. A failure is logged and
            // swallowed, and the finally block clears the static converter cache whether or not it
            // succeeded.
            if (_wireConverterFromOldFormatService.NeedConversion())
                try
                {
                    _wireConverterFromOldFormatService.Convert(project);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex, CaeProjectLocalizationDictionary.WireOldConvertingErrorMsg.GetLocalizedString());
                }
                finally
                {
                    DbWiresControl.DbWireConverterToElWires.Clear();
                }
            // A null ElProject makes the left side null, and null == false is false, so only a
            // real ElProject with the flag false is converted. If Convert throws, the cache is
            // still cleared but the flag stays false, so the conversion runs again on the next
            // open.
            if (projectElProject?.IsShellsConverted == false)
            {
                try
                {
                    _shellBanR3Converter.Convert();
                }
                finally
                {
                    ShellBanR3Converter.Clear();
                }
                projectElProject.IsShellsConverted = true;
                project.IsDirty = true;
                project.Save();
            }

            // A project last saved on branch 19 converts and 20 does not. Conversion errors are
            // logged and the project is saved either way.
            if (project.LastBranchVersion < 20)
            {
                try
                {
                    _userCableConverter.Convert();
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex, CaeProjectLocalizationDictionary.CableConvertingErrorMsg.GetLocalizedString());
                }
                project.IsDirty = true;
                project.Save();
            }

            // The flag is set before ConvertProject, and this branch does not save, so the flag
            // persists only with a later save.
            if (projectElProject?.IsFarLinksConverted == false)
            {
                projectElProject.IsFarLinksConverted = true;
                _verticalStructuresService.ConvertProject(project);
            }

            // Any project below 11 is also below 20, so it gets the cable conversion above before
            // this note conversion; no save follows.
            if (project.LastBranchVersion < 11)
                _noteService.ConvertObjects<ElDevices>();
        }

        /// <summary>
        /// Makes the project current for every project type. For a non-ElProject it returns without
        /// touching the active database, which startup and closing leave as null.
        /// </summary>
        private void SetupProject(IProject project)
        {
            _caeApplication.CurProject = project;
            if (!(project.Object is ElProject))
            {
                return;
            }
            var dbItem = CaeProjectItemManager.GetProjectDatabaseItem(project, typeof(ElDbDocument),
                project.Name);
            // If the item is not an ElDbDocument, the cast gives null and the active database is
            // set to null.
            var dbDoc = dbItem as ElDbDocument;
            _databaseProxyComponent.SetActiveDataBase(dbDoc?.DataSource);
        }

        private void ProjectEvents_ProjectClosing(IProject project)
        {
            CanalService.CanalOptions.Instance.ClearUsedCanals();
            LastUsedCanalOptions.Instance.ClearData();
            // The active source is found through the DeviceAssembly that OnConnect set on the
            // proxy.
            var activeSource = DataAddIn.GetActiveSource(_databaseProxyComponent.DeviceAssembly);
            if (activeSource != null)
            {
                activeSource.Close();
                var dataBaseWrapper = _glbDbLoader.GetDataBaseWrapper(activeSource);
                if (dataBaseWrapper != null)
                {
                    // The wrapper is cast to DataBaseInfoRecord, which throws if it is some other
                    // type.
                    _glbDbLoader.RemoveDataBaseInfoRecord((DataBaseInfoRecord)dataBaseWrapper);
                }
            }
            // Cleared whether or not a source was found, so no database stays active between
            // projects.
            _databaseProxyComponent.SetActiveDataBase(null);
            // As in ProjectOpened, a project that is not ElProject skips its electrical settings.
            var elProject = project.Object as ElProject;
            if (elProject != null)
            {
                elProject.PrjPath = project.Path;
                elProject.CloseProjectSettings();
            }
            // Wizards and the current trace are reset so no state from this project carries into
            // the next one.
            _techTaskServiceR2.Close();
            _masterDeviceConnecting.ResetWizard();
            _groupBuilderWizard.ResetWizard();
            _scsControlCableMaster.ResetWizard();
            _wireTraceSegmentUtils.ResetCurrentTrace();
            _caeServiceSettingsManager.CloseProject();
            // Markable settings are saved to the project path after the settings manager closes
            // its project.
            _caeMarkableService.Save(project.Path);
            _caeApplication.CurProject = null;
            // Cross-product settings return to their defaults only after the current project has
            // been cleared.
            _crossProductSettingsService.SetDefaults();
        }

        #endregion
    }
}
