/*
 * Connects the heating module to the studio host: it receives its services through the
 * constructor, then in OnStartUp wires the global device database, the object factory and the main
 * window, and subscribes to the project created, opened and closing events. Both the created and
 * the opened handlers call SetupProject, which makes an HtProject current and points the database
 * proxy at its database document. Each handler then loads per-project state into the water system,
 * heating settings, markable and service-settings services. Closing saves those services and
 * clears the active database, the current project and shared device state. OnStartUp reads the
 * static Studio, so it relies on OnConnect having run first.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Settings;
using Prisarix.CAE;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Module;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.AddIn.Properties;
using Prisarix.Heating.Nets;
using Prisarix.Heating.Nets.Module;
using Prisarix.Kit;
using static Prisarix.OS;
using Prisarix.Platform.Licensing;
using Prisarix.Studio.Core;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.WS;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.AddIn
{
    [Component]
    public sealed class HeatingAddIn : IExtension
    {
        private readonly Prisarix.Piping.Common.Module.IHtSettingService _htSettingService;
        private readonly Prisarix.Piping.Common.Ifaces.IWaterSystemConfigurationService _waterSystemConfigurationService;
        private readonly Prisarix.Piping.Common.Ifaces.IWaterSystemService _waterSystemService;
        private readonly ICaeServiceSettingsManager _caeServiceSettingsManager;
        private readonly Prisarix.Heating.Nets.Module.IHtTubeSystemsConverter _htTubeSystemsConverter;
        private readonly Prisarix.Acad.Ifaces.INoteService _noteService;
        private readonly IHtDeviceReportConverter _htDeviceReportConverter;
        private readonly Prisarix.Data.DataBaseMager.IGlbDbLoader _glbDbLoader;
        private readonly Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IHtAcadSystemInstaller _htAcadSystemInstaller;
        private readonly IDataBaseManager _dataBaseManagerSrv;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly ICaeMarkableService _caeMarkableService;
        private readonly Prisarix.Acad.VerticalStructures.IVerticalStructuresService _verticalStructuresService;
        private readonly ILicenseService _licenseService;
        private readonly ICaeApplication _caeApplication;
        private readonly IWoHLGraphIterator _woHLGraphIterator;
        private readonly Prisarix.Piping.Common.Pipes.ITbTraceThreadConverter _tbTraceThreadConverter;
        private readonly ICommonSystemSettings _systemSettingsService;
        private readonly ICrossProductSettingsService _crossProductSettingsService;
        /// <summary>
        /// Name of the heating settings file, passed together with the project path to the setting
        /// service in both the created and the opened handlers, so both read the same file.
        /// </summary>
        private const string HeatingSettingsFile = "HeatingSettings.xml";
        /// <summary>
        /// Guard checks cover tbTraceThreadConverter, systemSettingsService and
        /// crossProductSettingsService only; the other services are stored as given.
        /// </summary>
        public HeatingAddIn(Prisarix.Piping.Common.Ifaces.IWaterSystemConfigurationService waterSystemConfigurationService, Prisarix.Piping.Common.Module.IHtSettingService htSettingService, Prisarix.Piping.Common.Ifaces.IWaterSystemService waterSystemService, ICaeServiceSettingsManager caeServiceSettingsManager, Prisarix.Heating.Nets.Module.IHtTubeSystemsConverter htTubeSystemsConverter, Prisarix.Acad.Ifaces.INoteService noteService, IHtDeviceReportConverter htDeviceReportConverter, Prisarix.Data.DataBaseMager.IGlbDbLoader glbDbLoader, Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent databaseProxyComponent, IHtAcadSystemInstaller htAcadSystemInstaller, IDataBaseManager dataBaseManagerSrv, IWoObjectFactory woObjectFactory, ICaeMarkableService caeMarkableService, Prisarix.Acad.VerticalStructures.IVerticalStructuresService verticalStructuresService, ILicenseService licenseService, ICaeApplication caeApplication, IWoHLGraphIterator woHLGraphIterator, Prisarix.Piping.Common.Pipes.ITbTraceThreadConverter tbTraceThreadConverter, ICommonSystemSettings systemSettingsService, ICrossProductSettingsService crossProductSettingsService)
        {
            Guard.ThrowIf.Argument.IsNull(tbTraceThreadConverter, nameof(tbTraceThreadConverter));
            Guard.ThrowIf.Argument.IsNull(systemSettingsService, nameof(systemSettingsService));
            Guard.ThrowIf.Argument.IsNull(crossProductSettingsService, nameof(crossProductSettingsService));

            _waterSystemConfigurationService = waterSystemConfigurationService;
            _htSettingService = htSettingService;
            _waterSystemService = waterSystemService;
            _caeServiceSettingsManager = caeServiceSettingsManager;
            _htTubeSystemsConverter = htTubeSystemsConverter;
            _noteService = noteService;
            _htDeviceReportConverter = htDeviceReportConverter;
            _glbDbLoader = glbDbLoader;
            _databaseProxyComponent = databaseProxyComponent;
            _htAcadSystemInstaller = htAcadSystemInstaller;
            _dataBaseManagerSrv = dataBaseManagerSrv;
            _woObjectFactory = woObjectFactory;
            _caeMarkableService = caeMarkableService;
            _verticalStructuresService = verticalStructuresService;
            _licenseService = licenseService;
            _caeApplication = caeApplication;
            _woHLGraphIterator = woHLGraphIterator;
            _tbTraceThreadConverter = tbTraceThreadConverter;
            _systemSettingsService = systemSettingsService;
            _crossProductSettingsService = crossProductSettingsService;
        }

        /// <summary>
        /// Assembly that holds the heating DB types; OnStartUp hands it to the proxy component and
        /// the global loader, and the closing handler uses the proxy's copy to find the active
        /// source.
        /// </summary>
        public static Assembly DB => typeof(Prisarix.Heating.DB.Images).Assembly;

        /// <summary>
        /// Static so that code without an instance can reach the host; it is set in OnConnect, and
        /// OnStartUp, OnLicenseStatusChanged and the event subscriptions dereference it.
        /// </summary>
        public static IStudio Studio { get; private set; }
        /// <summary>
        /// Copied from the data add-in in OnStartUp and null before that.
        /// </summary>
        public static IDataBase DataBase { get; private set; }

        /// <summary>
        /// The same studio goes to the static property and to the CAE application so both see one
        /// host.
        /// </summary>
        public void OnConnect(IStudio studio)
        {
            Studio = studio;
            _caeApplication.Studio = studio;
        }

        /// <summary>
        /// The studio argument is not read; everything goes through the static Studio set by
        /// OnConnect. The loader gets its DataBase and DbAssembly here, before OpenGlobalDataBase
        /// further down uses them.
        /// </summary>
        public void OnStartUp(IStudio studio)
        {
			_licenseService.LicenseStatusChanged += OnLicenseStatusChanged;
			 DataBase = Prisarix.Data.AddIn.DataBase;
            _glbDbLoader.DataBase = DataBase;
            _databaseProxyComponent.DeviceAssembly = DB;
            _glbDbLoader.DbAssembly = DB;
            _woObjectFactory.WoDataSettings.ConnDataId = 6006;
            _woObjectFactory.WoDataSettings.ConnType = typeof(Prisarix.WS.DbObjects.DbPipe);
            // No code in this class unsubscribes these handlers; OnShutDown and OnDisconnect are
            // empty.
            Studio.Events.ProjectEvents.ProjectCreated += ProjectEvents_ProjectCreated;
            Studio.Events.ProjectEvents.ProjectOpened += ProjectEvents_ProjectOpened;
            Studio.Events.ProjectEvents.ProjectClosing += ProjectEvents_ProjectClosing;
            _htAcadSystemInstaller.InstallAcadSystem();

            var icon = Resources.ElIcon;
            // Icon and title are set only when the host's main window is a WinForms Form;
            // otherwise this step is skipped.
            if (Studio.MainForm is Form mainForm)
            {
                mainForm.Icon = icon;
                mainForm.Text = CaeAddin.MainFormDefaultName;
            }
            _glbDbLoader.OpenGlobalDataBase(false);
            // Clears the active database after opening the global one, so no project database is
            // active until SetupProject picks one.
            _databaseProxyComponent.SetActiveDataBase(null);
            var setttings = _systemSettingsService.SystemSettings;
            _caeServiceSettingsManager.LoadAppSettings();
            _verticalStructuresService.RegisterViewWrapperFactory(new Prisarix.Piping.Common.Module.TbStandPipeModelViewWrapperFactory());
            _waterSystemService.Init();         
        }

        /// <summary>
        /// Puts the default window title back whenever the license status changes, the same text
        /// OnStartUp sets.
        /// </summary>
        private void OnLicenseStatusChanged(object sender, EventArgs e)
        {
            if (Studio.MainForm is Form mainForm )
            {
                mainForm.Text = CaeAddin.MainFormDefaultName;
            }
        }

        public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
        {

        }

        public void OnShutDown(IStudio studio)
        {

        }


        public void OnDisconnect(IStudio studio)
        {

        }
        /// <summary>
        /// SelectRealDbType can rewrite prjIsDefault through ref. The source database is the
        /// manager's DefaultDbFileName when the flag ends up true, and otherwise the file that call
        /// returns. The target sits beside the project: a project named House in folder D gets D
        /// combined with House plus ActiveDbExtension.
        /// </summary>
        private void ProjectEvents_ProjectCreated(IProject project)
        {
            var prjIsDefault = project.IsDefaultDataBase;
            var defaultDbFileName = CaeAddin.SelectRealDbType(ref prjIsDefault, project.DataBasePath);
            var dirName = Path.GetDirectoryName(project.Path);
            var projectDbFileName =
                PathCombiner.Combine(dirName, project.Name + Prisarix.Data.DbSourceFile.DbFileExtension.ActiveDbExtension);
            var dbFileName = prjIsDefault ? _dataBaseManagerSrv.DefaultDbFileName : defaultDbFileName;

            // NewDbName is set to the target name before the copy.
            Prisarix.Data.DataBaseDocument.NewDbName = projectDbFileName;
            Prisarix.Data.DataBaseDocument.CopyDataBase(dbFileName, projectDbFileName, true);

            // SetupProject runs after the copy. Default documents and a default plan are added
            // next, and then the settings services create or load state for the new project.
            SetupProject(project);
            Prisarix.CAE.CaeProjectItemManager.CreateDefaultProjectDocuments(project);
            CaeProjectItemManager.AddDefaultPlan(project);
            _caeServiceSettingsManager.CreateProject(project.Path);
            // A new project receives the markable service's default settings; opened projects call
            // Load instead.
            _caeMarkableService.LoadDefaultSettingsToProject(project.Path);
            // The water system services take the project folder, while the heating setting service
            // takes the full project path plus the file name.
            _waterSystemService.Load(dirName);
            _htSettingService.LoadSettings(project.Path, HeatingSettingsFile);
            _waterSystemConfigurationService.Load(dirName);
            SpecAddExtraEqpCmd.PrjPath = project.Path;
            // The project is marked dirty and saved right away.
            project.IsDirty = true;
            project.Save();
        }

        /// <summary>
        /// Conversions run on every open. The two version checks are independent, so with
        /// LastBranchVersion 10 both the note conversion and the device report conversion run. With
        /// 11 only the device report conversion runs, and with 12 or higher neither runs.
        /// </summary>
        private void ProjectEvents_ProjectOpened(IProject project)
        {
            SetupProject(project);            
            var prjDir = Path.GetDirectoryName(project.Path);
            _woHLGraphIterator.CheckWoLinks();
            _caeServiceSettingsManager.OpenProject(project.Path);
            _caeMarkableService.Load(project.Path);
            _waterSystemService.Load(prjDir);
            _htSettingService.LoadSettings(project.Path, HeatingSettingsFile);
            _waterSystemConfigurationService.Load(prjDir);
            _htTubeSystemsConverter.Convert();
            SpecAddExtraEqpCmd.PrjPath = project.Path;
            _tbTraceThreadConverter.Convert();
            if (project.LastBranchVersion < 11)
            {
                _noteService.ConvertObjects<Prisarix.Piping.Common.TbDevices>();
            }

            if (project.LastBranchVersion < 12)
            {
                _htDeviceReportConverter.Convert(project);
            }
            // An opened project receives a default 3D model, whereas a created one receives a
            // default plan.
            CaeProjectItemManager.AddDefault3DModel(project);                       
        }

        /// <summary>
        /// The active source is found through the device assembly; it is closed, and its info
        /// record is removed from the loader when a wrapper exists. The explicit cast throws
        /// InvalidCastException if the wrapper is not a DataBaseInfoRecord. After that the active
        /// database is cleared and each service saves its state.
        /// </summary>
        private void ProjectEvents_ProjectClosing(IProject project)
        {
            var srcTmp = Prisarix.Data.AddIn.GetActiveSource(_databaseProxyComponent.DeviceAssembly);
            if (srcTmp != null)
            {
                srcTmp.Close();
                var wrapper = _glbDbLoader.GetDataBaseWrapper(srcTmp);
                if (wrapper != null)
                {
                    _glbDbLoader.RemoveDataBaseInfoRecord((DataBaseInfoRecord)wrapper);
                }
            }
            _databaseProxyComponent.SetActiveDataBase(null);
            _caeServiceSettingsManager.CloseProject();
            _caeMarkableService.Save(project.Path);
            _waterSystemService.Save();
            _htSettingService.Save();
            _waterSystemConfigurationService.Save();
            Prisarix.Piping.Common.CommonDeviceCreator.Clear();
			// CurProject is cleared and cross-product settings are reset so the next project
			// starts from defaults.
			_caeApplication.CurProject = null;
            _crossProductSettingsService.SetDefaults();
        }

        /// <summary>
        /// Projects whose Object is not an HtProject leave CurProject and the active database
        /// unchanged, while the calling handler still goes on loading settings. The `as` cast gives
        /// null if no matching database item exists, and the active database is then set to null.
        /// </summary>
        private void SetupProject(IProject project)
        {
            if (!(project.Object is HtProject))
            {
                return;
            }
			_caeApplication.CurProject = project;
            var dbDoc = CaeProjectItemManager.GetProjectDatabaseItem(project, typeof(HtDbDocument), project.Name) as HtDbDocument;           
            _databaseProxyComponent.SetActiveDataBase(dbDoc?.DataSource);
        }
    }
}
