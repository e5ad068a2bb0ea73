/*
 * Connects the OPS add-in to the studio's startup and to project create, open and close events.
 * The constructor only checks and stores injected services. OnConnect publishes the studio through
 * the static Studio property. OnStartUp wires handlers, opens the global database and registers
 * and loads settings files. It reads Studio rather than its own parameter, so OnConnect must run
 * first. Each project handler resets remembered canal options and binds the project database
 * through SetupProject. Only for OpsProject objects does it then create or load per-project
 * settings and run format conversions. Closing releases the active data source and saves or resets
 * per-project state.
 */
using System;
using Microsoft.Win32;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.CAE.StampInfo;
using Prisarix.Data.DataBaseMager;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Licensing;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using ICommonSystemSettings = Prisarix.CAE.ICommonSystemSettings;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Prisarix.Data;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Module;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.VerticalStructures;
using Prisarix.OPS.OpsContours;
using Prisarix.SCS;
using System.Drawing;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.ObjectLib.Core.Canals;
using Prisarix.ObjectLib.WireCommon.Module.WireConverterService;
using System.IO;
using Prisarix.Acad.Settings;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.WireCommon.Reports;
using Prisarix.CAE.Localization;
using Prisarix.Acad.Objects;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.Acad.Net;
using Prisarix.Studio.Tree;
using Prisarix.Electrica;
using static Prisarix.OS;
using Prisarix.Utils;
using System.Windows.Forms;
using Prisarix.OPS.AddIn.Modul;
using Prisarix.OPS.AddIn.Properties;
using DbSourceFile = Prisarix.Data.DbSourceFile;
using CanalService = Prisarix.ObjectLib.Core.Canals.CanalService;
using DbWiresControl = Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;

namespace Prisarix.OPS.AddIn.Modul
{
/// <summary>
/// Receives every collaborator through its constructor and keeps no state besides the static Studio
/// and the readonly service fields.
/// </summary>
[Component]
public sealed class OpsAddIn : IExtension
{
    /// <summary>
    /// Readonly service references, set once in the constructor and used by the startup and
    /// project-event handlers below.
    /// </summary>
    private readonly IGlbDbLoader _glbDbLoader;
    private readonly IOpsAcadSystemInstaller _opsAcadSystemInstaller;
    private readonly ICaeServiceSettingsManager _caeServiceSettingsManager;
    private readonly IRoomContourConverter _roomContourConverter;
    private readonly ICheckInternetConnectionService _checkInternetConnectionService;
    private readonly IOpsAppSettingService _opsAppSettingService;
	private readonly ICaeStampInfoService _caeStampInfoService;
	private readonly ICaeMarkableService _caeMarkableService;
    private readonly INoteService _noteService;
	private readonly IVerticalStructuresService _verticalStructuresService;
    private readonly IMasterDeviceConnecting _masterDeviceConnecting;
    private readonly IOpsCreateEquipOrder _opsCreateEquipOrder;
    private readonly IOpsSchemaConfigSettings _opsSchemaConfigSettings;
    private readonly IDataBaseManager _dataBaseManagerSrv;
    private readonly ILicenseService _licenseService;
    private readonly ICaeApplication _caeApplication;
    private readonly IGlobVarsService _acadServicesGlobVars;
    private readonly IDatabaseProxyComponent _databaseProxyComponent;
    private readonly IWireConverterFromOldFormatService _wireConverterFromOldFormatService;
    private readonly IOpsNotifierConvertService _opsNotifierConvertService;
    private readonly IWoHLGraphIterator _woHLGraphIterator;
    private readonly ICommonSystemSettings _systemSettingsService;
    private readonly ICrossProductSettingsService _crossProductSettingsService;

    /// <summary>
    /// Each of the 23 services is checked with Guard before any field is assigned, so a null
    /// argument throws and no instance is created.
    /// </summary>
    public OpsAddIn(IGlbDbLoader glbDbLoader,
                    IOpsAcadSystemInstaller opsAcadSystemInstaller,
                    ICaeServiceSettingsManager caeServiceSettingsManager,
                    IRoomContourConverter roomContourConverter,
                    ICheckInternetConnectionService checkInternetConnectionService,
                    IOpsAppSettingService opsAppSettingService,
                    ICaeStampInfoService caeStampInfoService,
                    ICaeMarkableService caeMarkableService,
                    INoteService noteService,
                    IVerticalStructuresService verticalStructuresService,
                    IMasterDeviceConnecting masterDeviceConnecting,
                    IOpsCreateEquipOrder opsCreateEquipOrder,
                    IOpsSchemaConfigSettings opsSchemaConfigSettings,
                    IDataBaseManager dataBaseManagerSrv,
                    ILicenseService licenseService,
                    ICaeApplication caeApplication,
                    IWoHLGraphIterator woHLGraphIterator,
                    IGlobVarsService acadServicesGlobVars,
                    IDatabaseProxyComponent databaseProxyComponent,
                    IWireConverterFromOldFormatService wireConverterFromOldFormatService,
                    IOpsNotifierConvertService opsNotifierConvertService,
                    ICommonSystemSettings systemSettingsService,
                    ICrossProductSettingsService crossProductSettingsService)
    {
        Guard.ThrowIf.Argument.IsNull(opsNotifierConvertService, "opsNotifierConvertService");
        Guard.ThrowIf.Argument.IsNull(wireConverterFromOldFormatService, "wireConverterFromOldFormatService");
        Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, "databaseProxyComponent");
        Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, "woHLGraphIterator");
        Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, "acadServicesGlobVars");
        Guard.ThrowIf.Argument.IsNull(glbDbLoader, "glbDbLoader");
        Guard.ThrowIf.Argument.IsNull(opsAcadSystemInstaller, "opsAcadSystemInstaller");
        Guard.ThrowIf.Argument.IsNull(caeServiceSettingsManager, "caeServiceSettingsManager");
        Guard.ThrowIf.Argument.IsNull(roomContourConverter, "roomContourConverter");
        Guard.ThrowIf.Argument.IsNull(checkInternetConnectionService, "checkInternetConnectionService");
        Guard.ThrowIf.Argument.IsNull(opsAppSettingService, "opsAppSettingService");
        Guard.ThrowIf.Argument.IsNull(caeStampInfoService, "caeStampInfoService");
        Guard.ThrowIf.Argument.IsNull(caeMarkableService, "caeMarkableService");
        Guard.ThrowIf.Argument.IsNull(noteService, "noteService");
        Guard.ThrowIf.Argument.IsNull(verticalStructuresService, "verticalStructuresService");
        Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting, "masterDeviceConnecting");
        Guard.ThrowIf.Argument.IsNull(opsCreateEquipOrder, "opsCreateEquipOrder");
        Guard.ThrowIf.Argument.IsNull(opsSchemaConfigSettings, "opsSchemaConfigSettings");
        Guard.ThrowIf.Argument.IsNull(dataBaseManagerSrv, "dataBaseManagerSrv");
        Guard.ThrowIf.Argument.IsNull(licenseService, "licenseService");
        Guard.ThrowIf.Argument.IsNull(caeApplication, "caeApplication");
        Guard.ThrowIf.Argument.IsNull(systemSettingsService, "systemSettingsService");
        Guard.ThrowIf.Argument.IsNull(crossProductSettingsService, "crossProductSettingsService");

        _glbDbLoader = glbDbLoader;
        _opsAcadSystemInstaller = opsAcadSystemInstaller;
        _caeServiceSettingsManager = caeServiceSettingsManager;
        _roomContourConverter = roomContourConverter;
        _checkInternetConnectionService = checkInternetConnectionService;
        _opsAppSettingService = opsAppSettingService;
        _caeStampInfoService = caeStampInfoService;
        _caeMarkableService = caeMarkableService;
        _noteService = noteService;
        _verticalStructuresService = verticalStructuresService;
        _masterDeviceConnecting = masterDeviceConnecting;
        _opsCreateEquipOrder = opsCreateEquipOrder;
        _opsSchemaConfigSettings = opsSchemaConfigSettings;
        _dataBaseManagerSrv = dataBaseManagerSrv;
        _licenseService = licenseService;
        _caeApplication = caeApplication;
        _woHLGraphIterator = woHLGraphIterator;
        _acadServicesGlobVars = acadServicesGlobVars;
        _databaseProxyComponent = databaseProxyComponent;
        _wireConverterFromOldFormatService = wireConverterFromOldFormatService;
        _opsNotifierConvertService = opsNotifierConvertService;
        _systemSettingsService = systemSettingsService;
        _crossProductSettingsService = crossProductSettingsService;
    }

    /// <summary>
    /// Static, so it is shared across instances and readable by other code as OpsAddIn.Studio; it
    /// stays null until OnConnect runs, and the handlers below dereference it.
    /// </summary>
    public static IStudio Studio { get; private set; }

    /// <summary>
    /// The DeviceAssembly set here is what ProjectEvents_ProjectClosing later passes to
    /// GetActiveSource to find the data source it closes.
    /// </summary>
    public void OnConnect(IStudio studio)
    {
        Studio = studio;
        _caeApplication.Studio = studio;
        _databaseProxyComponent.DeviceAssembly = typeof(DbOpsDevice).Assembly;
    }

    /// <summary>
    /// The order matters: the loader gets its DataBase before the assembly is looked up, DbAssembly
    /// is set before OpenGlobalDataBase, and the settings services are all registered before
    /// LoadAppSettings reads them.
    /// </summary>
    public void OnStartUp(IStudio studio)
    {
        // Whenever licensing changes, the main-form caption is rewritten to the same default name
        // set further down.
        _licenseService.LicenseStatusChanged += OnLicenseStatusChanged;

        // Инициализация BD

        _glbDbLoader.DataBase = Prisarix.Data.AddIn.DataBase;

        // Subscribed through the static Studio, not the studio parameter; no shown code detaches
        // these handlers, and the shutdown and disconnect hooks are empty.
        Studio.Events.ProjectEvents.ProjectCreated += ProjectEvents_ProjectCreated;
        Studio.Events.ProjectEvents.ProjectOpened += ProjectEvents_ProjectOpened;
        Studio.Events.ProjectEvents.ProjectClosing += ProjectEvents_ProjectClosing;

        _opsAcadSystemInstaller.InstallAcadSystem();

        //Установка иконок

        Icon icon = Resources.ScsIcon;
        // The icon and caption are applied only when the main form is a WinForms Form; otherwise,
        // including when it is null, this step is skipped.
        if (Studio.MainForm is Form mainForm)
        {
            mainForm.Icon = icon;
            mainForm.Text = CaeAddin.MainFormDefaultName;
        }

        // The same assembly that OnConnect gave the proxy as DeviceAssembly, so the loader and the
        // proxy look at one set of device tables.
        _glbDbLoader.DbAssembly = typeof(DbOpsDevice).Assembly;
        _glbDbLoader.OpenGlobalDataBase();

        // No project is open yet, so no database is active; SetupProject binds a project's own
        // database later.
        _databaseProxyComponent.SetActiveDataBase(null);

        // Разделение пространств имен OpsDb и Db
        IDataAssembly opsAssembly = _glbDbLoader.DataBase.DataModel.DataAssemblies["OPS.Db"];
        // The OPS.Db assembly is hidden. Its domain is removed and added again so that it sits
        // last in the domain list, which separates the OpsDb and Db namespaces. Built into one
        // library with the other parts, the OPS tables stand in its one data assembly: no OPS.Db
        // assembly is there to set apart.
        if (opsAssembly != null)
        {
            opsAssembly.IsVisible = false;
            // The domain is looked up by the assembly's name, so removing and re-adding it works
            // only while both share that name.
            IDataDomain opsDomain = Prisarix.Data.AddIn.DataBase.DataDomains[opsAssembly.Name];
            Prisarix.Data.AddIn.DataBase.DataDomains.Remove(opsDomain);
            Prisarix.Data.AddIn.DataBase.DataDomains.Add(opsDomain);
        }

        // Stamp info and OPS UGO settings are kept in the user's local settings folder, one XML
        // file per service.
        _caeServiceSettingsManager.AddService(_caeStampInfoService, studio.Directories.LocalUserSettings,
                                              "stampInfo.xml", false);

        _caeServiceSettingsManager.AddService(_opsAppSettingService, studio.Directories.LocalUserSettings,
                                              "OpsUgoSettings.xml", false);

        // The cast requires the globals service to also implement IApplicationUserDataPath, or
        // startup throws InvalidCastException. The dimensions file then lives at UserDataPath,
        // then Report, then StructureSchema.
        string directory = ((IApplicationUserDataPath)_acadServicesGlobVars).UserDataPath;
        directory = PathCombiner.Combine(directory, "Report");
        directory = PathCombiner.Combine(directory, "StructureSchema");

#pragma warning disable CS0219 // Переменной "systemSettings" присвоено значение, но оно ни разу не использовано.
        var systemSettings = _systemSettingsService.SystemSettings;
#pragma warning restore CS0219 // Переменной "systemSettings" присвоено значение, но оно ни разу не использовано.

#pragma warning disable CS0618 // Тип или член устарел
        _caeServiceSettingsManager.AddService(_opsSchemaConfigSettings, directory, "opsdimensions.xml", false);
#pragma warning restore CS0618 // Тип или член устарел

        // Runs after all three AddService calls, so each registered service is present when the
        // application settings load.
        _caeServiceSettingsManager.LoadAppSettings();

        // Adds the OPS-specific converter to the room-contour converter list.
        _roomContourConverter.RegisterConverter(new OpsRoomSpecialConverter());

        ExtraDataCollector.ForceCachedTypes.Add(typeof(ElWire), typeof(ScsCord));

        // The internet check starts last, after settings are loaded and the databases are open.
        _checkInternetConnectionService.StartChecking();
    }


    /// <summary>
    /// Uses the static Studio, so it depends on OnConnect having run before the license status
    /// first changes.
    /// </summary>
    private void OnLicenseStatusChanged(object sender, EventArgs e)
    {
        if (Studio.MainForm is Form mainForm)
        {
            mainForm.Text = CaeAddin.MainFormDefaultName;
        }
    }

    /// <summary>
    /// The remaining lifecycle hooks do nothing; the handlers subscribed in OnStartUp stay
    /// attached.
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


    /// <summary>
    /// Copies a database into the project folder and names it after the project. For example, a
    /// project named Alpha in folder Work\Alpha gets Work\Alpha\Alpha plus the active database
    /// extension. The copy must come before SetupProject, which looks for the project's database
    /// item. Projects that are not OpsProject stop after the default documents and plan are added.
    /// </summary>
    private void ProjectEvents_ProjectCreated(IProject project)
    {
        //Сброс последних используемых настроек трассы
        CanalService.CanalOptions.Instance.ClearUsedCanals();
        LastUsedCanalOptions.Instance.ClearData();

        bool isDefaultDb = project.IsDefaultDataBase;
        // SelectRealDbType can change isDefaultDb through ref. The source path is chosen from the
        // updated flag: the manager's default database file when true, otherwise the returned
        // dbPath.
        string dbPath = CaeAddin.SelectRealDbType(ref isDefaultDb, project.DataBasePath);
        var prjPath = Path.GetDirectoryName(project.Path);
        string newPath = PathCombiner.Combine(prjPath, project.Name + DbSourceFile.DbFileExtension.ActiveDbExtension);
        string path = isDefaultDb ? _dataBaseManagerSrv.DefaultDbFileName : dbPath;
        DataBaseDocument.NewDbName = newPath;
        DataBaseDocument.CopyDataBase(path, newPath, isDefaultDb);

        SetupProject(project);
        CaeProjectItemManager.CreateDefaultProjectDocuments(project);
        CaeProjectItemManager.AddDefaultPlan(project);

        OpsProject prj = project.Object as OpsProject;

        if (prj == null)
        {
            return;
        }

        // PrjPath is set first because CreateProjectSettings passes it on to the settings service.
        prj.PrjPath = project.Path;

        prj.CreateProjectSettings();

        SpecAddExtraEqpCmd.PrjPath = project.Path;

        _caeServiceSettingsManager.CreateProject(project.Path);
			// Per-project service settings are created under the project path, and markable
			// settings start from their defaults.
			_caeMarkableService.LoadDefaultSettingsToProject(project.Path);

        // Конвертация ESN-шин в проекте

        prj.IsNotifierEsnConverted = true;

        // Пересчет зон валидности далей шлейфов

        prj.IsFarLinksConverted = true;
        // A new project starts with both conversion flags set to true. This way
        // OpsNotifierConvertService and the far-link step in ProjectEvents_ProjectOpened skip it.
        // The project is marked changed before the save below.
        project.IsDirty = true;

        // Trace fire-proof mode is switched on for the new project and switched off again in
        // ProjectEvents_ProjectClosing.
        OpsBusBuilder.IsTraceFireProofMode = true;

        // Project settings are saved before the project itself.
        prj.SaveProjectSettings();
        project.Save();
    }

    /// <summary>
    /// Binds the database and loads settings first, then runs the conversions in order: notifiers,
    /// old wire format, far links, then notes for older branch versions. The default 3D model is
    /// added only for OpsProject projects, because the others return early.
    /// </summary>
    private void ProjectEvents_ProjectOpened(IProject project)
    {
        //Сброс последних используемых настроек трассы
        CanalService.CanalOptions.Instance.ClearUsedCanals();
        LastUsedCanalOptions.Instance.ClearData();

        SetupProject(project);

        OpsProject prj = project.Object as OpsProject;

        if (prj == null)
        {
            return;
        }

        prj.PrjPath = project.Path;

        prj.OpenProjectSettings();

        _woHLGraphIterator.CheckWoLinks();

        // The same path is shared through the static PrjPath of SpecAddExtraEqpCmd.
        SpecAddExtraEqpCmd.PrjPath = project.Path;

        _caeServiceSettingsManager.OpenProject(project.Path);
	   _caeMarkableService.Load(project.Path);
        // Canal route options are reset after the project's service settings are opened.
        CanalService.CanalOptions.ResetCanalRouteOptions();

        // Returns immediately for projects already flagged as converted, including every project
        // created by ProjectEvents_ProjectCreated.
        _opsNotifierConvertService.Convert(project);

        // A failing wire conversion is logged with a user message and does not stop the open. The
        // finally clears the static converter map either way, so none of its entries carry over to
        // the next project.
        if (_wireConverterFromOldFormatService.NeedConversion())
        {
            try
            {
                _wireConverterFromOldFormatService.Convert(project);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, CaeProjectLocalizationDictionary.СообщениеКлинентуОбошибкеПриЧтенииПроекта.GetLocalizedString());
            }
            finally
            {
                DbWiresControl.DbWireConverterToElWires.Clear();
            }
        }

        // Конвертация дальних линков

        if (!prj.IsFarLinksConverted)
        {
            // The flag is set before ConvertProject runs, so it stays true even if the conversion
            // throws.
            prj.IsFarLinksConverted = true;
            _verticalStructuresService.ConvertProject(project);
        }

        // Перевести примечания из дочерних объектов в родительские

        if (project.LastBranchVersion < 11)
        {
            // Runs only for projects whose last branch version is below 11. For example, a project
            // at version 10 is converted, while one at 11 or above is not.
            _noteService.ConvertObjects<OpsDevices>();
        }

			CaeProjectItemManager.AddDefault3DModel(project);
    }

    /// <summary>
    /// Every project becomes the current project. Only an OpsProject gets its database bound: the
    /// DataSource of the OpsDbDocument item named after the project. If no such item is found,
    /// dbDoc is null and no database is active.
    /// </summary>
    private void SetupProject(IProject project)
    {
        _caeApplication.CurProject = project;

        if (!(project.Object is OpsProject))
        {
            return;
        }

        OpsDbDocument dbDoc = CaeProjectItemManager.GetProjectDatabaseItem(project, typeof(OpsDbDocument), project.Name) as OpsDbDocument;

        _databaseProxyComponent.SetActiveDataBase(dbDoc?.DataSource);
    }

    /// <summary>
    /// The first part runs for every project type. It closes the data source tied to
    /// DeviceAssembly, drops its record from the global loader and clears the active database.
    /// Settings, wizard and markable steps run only for OpsProject. The cast expects the loader's
    /// wrapper to be a DataBaseInfoRecord and throws if it is another type.
    /// </summary>
    private void ProjectEvents_ProjectClosing(IProject project)
    {
        IDataSource src = Prisarix.Data.AddIn.GetActiveSource(_databaseProxyComponent.DeviceAssembly);

        if (src != null)
        {
            src.Close();

            IDataBaseInfo dbInfo = _glbDbLoader.GetDataBaseWrapper(src);

            if (dbInfo != null)
            {
                _glbDbLoader.RemoveDataBaseInfoRecord((DataBaseInfoRecord)dbInfo);
            }
        }

        _databaseProxyComponent.SetActiveDataBase(null);

        OpsProject prj = project.Object as OpsProject;

        if (prj == null)
        {
            return;
        }

        prj.PrjPath = project.Path;

        // Saves the project settings under PrjPath and marks the settings service as no longer
        // having an open project.
        prj.CloseProjectSettings();

        // Both wizards are reset so their state does not carry over into the next project.
        _masterDeviceConnecting.ResetWizard();
				_opsCreateEquipOrder.ResetWizard();

        _caeServiceSettingsManager.CloseProject();
			// Markable settings are written to the project path after the settings manager has
			// closed the project.
			_caeMarkableService.Save(project.Path);

        OpsBusBuilder.IsTraceFireProofMode = false;

        // Clearing the current project and restoring cross-product defaults leaves the services
        // ready for the next project.
        _caeApplication.CurProject = null;
        _crossProductSettingsService.SetDefaults();
    }
}
}
