/*
 * Connects the CAE add-in to the studio host and keeps engineering-project state in step with the
 * studio's project and document events. OnConnect stores the studio in a static property and sends
 * .dwg files to the CAD host. OnStartUp then relies on that property to subscribe the project and
 * document handlers, install plug-in assemblies, load the symbol files and start the API service,
 * so OnConnect must run first. While a project is open, the handlers register drawing papers,
 * reset the per-project caches, load and save markers, and open and close a per-project lifetime
 * scope. SelectRealDbType checks a database path separately.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.Data;
using Prisarix.Data.DbSourceFile;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.AutoTest;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Platform.Project;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Evos.ModelsRepository;
using Prisarix.Studio.UITests.API;
using Evos.ModelsRepository.DataProvider;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Prisarix.CAE.Project
{
    [Component]
    public sealed class CaeAddin : IExtension
    {
        /// <summary>
        /// Every dependency is supplied by the component container and checked for null in the
        /// constructor, so the handlers below can use these fields without null checks.
        /// </summary>
        private readonly IScopeComponentManager _scopeComponentManager;
        private readonly ICommonSystemSettings _systemSettingsService;
        private readonly IVerticalStructureNamesCache _verticalStructureNamesCache;
        private readonly ICategoriesCache _categoriesCache;
        private readonly ITraceBreaksNamesCache _traceBreaksNamesCache;
        private readonly IAcadAssemblyInstallerManager _acadAssemblyInstallerManager;
        private readonly IUgoFileService _ugoFileService;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUserExperienceServiceSessionStarterService _userExperienceServiceSessionStarterService;
        private readonly IMarkerManager _markerManager;
        private readonly ICwCadDocService _cwCadDocService;
        private readonly IGlobVarsService _acadServicesGlobVars;
        private readonly IEngProjectService _engProjectService;
        private readonly IAutoTestPathService _autoTestPathService;
        private readonly IApiService _apiService;
        private readonly IBuildingIdsCache _buildingIdsCache;
        private readonly IBuildingDescriptionsCache _buildingDescriptionsCache;

        /// <summary>
        /// Static property, so it can be read before any instance exists.
        /// </summary>
        public static string MainFormDefaultName
        {
            get
            {
                // A non-empty license value is put into the localized editor-title format string;
                // an empty or null value returns a different localized string instead.
                return !string.IsNullOrEmpty(ProjectInfoService.LicenseValue) ? string.Format(LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.КомпаснаЗаголовокРедактора), ProjectInfoService.LicenseValue) : LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.НастройкиНетПуть);
            }
        }

        public CaeAddin(IScopeComponentManager scopeComponentManager, ICommonSystemSettings systemSettingsService, IVerticalStructureNamesCache verticalStructureNamesCache, ICategoriesCache categoriesCache, ITraceBreaksNamesCache traceBreaksNamesCache, IAcadAssemblyInstallerManager acadAssemblyInstallerManager, IUgoFileService ugoFileService, IUgoBaseComponent ugoBaseComponent, IUserExperienceServiceSessionStarterService userExperienceServiceSessionStarterService, IMarkerManager markerManager, ICwCadDocService cwCadDocService, IGlobVarsService acadServicesGlobVars, IEngProjectService engProjectService, IAutoTestPathService autoTestPathService, IApiService apiService, IBuildingIdsCache buildingIdsCache, IBuildingDescriptionsCache buildingDescriptionsCache)
        {
            // Every argument is checked before any field is assigned, so a null dependency fails
            // construction at once rather than later inside an event handler.
            Guard.ThrowIf.Argument.IsNull(categoriesCache, nameof(categoriesCache));
            Guard.ThrowIf.Argument.IsNull(apiService, nameof(apiService));
            Guard.ThrowIf.Argument.IsNull(autoTestPathService, nameof(autoTestPathService));
            Guard.ThrowIf.Argument.IsNull(cwCadDocService, nameof(cwCadDocService));
            Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(scopeComponentManager, nameof(scopeComponentManager));
            Guard.ThrowIf.Argument.IsNull(systemSettingsService, nameof(systemSettingsService));
            Guard.ThrowIf.Argument.IsNull(verticalStructureNamesCache, nameof(verticalStructureNamesCache));
            Guard.ThrowIf.Argument.IsNull(traceBreaksNamesCache, nameof(traceBreaksNamesCache));
            Guard.ThrowIf.Argument.IsNull(acadAssemblyInstallerManager, nameof(acadAssemblyInstallerManager));
            Guard.ThrowIf.Argument.IsNull(ugoFileService, nameof(ugoFileService));
            Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            Guard.ThrowIf.Argument.IsNull(userExperienceServiceSessionStarterService, nameof(userExperienceServiceSessionStarterService));
            Guard.ThrowIf.Argument.IsNull(markerManager, nameof(markerManager));
            Guard.ThrowIf.Argument.IsNull(buildingDescriptionsCache, nameof(buildingDescriptionsCache));
            Guard.ThrowIf.Argument.IsNull(buildingIdsCache, nameof(buildingIdsCache));
            _scopeComponentManager = scopeComponentManager;
            _systemSettingsService = systemSettingsService;
            _verticalStructureNamesCache = verticalStructureNamesCache;
            _categoriesCache = categoriesCache;
            _traceBreaksNamesCache = traceBreaksNamesCache;
            _acadAssemblyInstallerManager = acadAssemblyInstallerManager;
            _ugoFileService = ugoFileService;
            _ugoBaseComponent = ugoBaseComponent;
            _userExperienceServiceSessionStarterService = userExperienceServiceSessionStarterService;
            _markerManager = markerManager;
            _cwCadDocService = cwCadDocService;
            _acadServicesGlobVars = acadServicesGlobVars;
            _engProjectService = engProjectService;
            _autoTestPathService = autoTestPathService;
            _apiService = apiService;
            _buildingIdsCache = buildingIdsCache;
            _buildingDescriptionsCache = buildingDescriptionsCache;
        }

        /// <summary>
        /// Set in OnConnect and read in OnStartUp, so it stays null until the host connects the
        /// add-in.
        /// </summary>
        public static IStudio Studio { get; private set; }

        /// <summary>
        /// Copied from the data add-in during OnStartUp; it is null before then.
        /// </summary>
        public static IDataBase DataBase { get; private set; }

        /// <summary>
        /// Keeps the engineering project's list of papers in step with drawing documents added to
        /// the studio project. An existing file is registered as an existing paper and then opened.
        /// A missing file is created as a new paper from the plan template set in the system
        /// settings.
        /// </summary>
        private void ProjectEventsDocumentAdded(IDocument doc)
        {
            // Only documents whose type is a drawing document are handled, and only while an
            // engineering project is open; any other document goes straight to the lifetime-scope
            // call at the end.
            if (typeof(CAE.DwgDocument).IsAssignableFrom(doc.DocType.Object) && _engProjectService.IsProjectOpened())
            {
                if (File.Exists(doc.Path))
                {
                    if (_engProjectService.AddExistingPaper(doc.Path) == ErrCode.Ok)
                    {
                        // The document is opened and its paper data loaded only after the
                        // engineering project accepts the file.
                        doc.Open(doc.Path);
                        (doc.Object as CAE.DwgDocument)?.LoadPaperData();
                    }
                    else
                    {
                        MessageBox.Show(string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ФайлПоврежден), doc.Path), LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ОшибкаГенерацииДокумента), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // Marking the document as corrupted makes DocumentEventsDocumentOpened
                        // skip loading paper data for it later.
                        doc.IsCorrupted = true;
                    }
                }
                else
                {
                    // The new paper is registered first; its data is then written from the
                    // document object, if that object is a drawing document.
                    _engProjectService.AddNewPaper(doc.Path, _systemSettingsService.SystemSettings.PlanTeplate);
                    if (!(doc.Object is CAE.DwgDocument dwgDocument))
                    {
                        // This early return also skips the BeginLifetimeScope call below, so a new
                        // file whose object is not a drawing document leaves no scope started by
                        // this handler.
                        return;
                    }
                    dwgDocument.SavePaperData();
                }
            }
            _scopeComponentManager.BeginLifetimeScope<PerProjectScopeComponentAttribute>();
        }

        private void ProjectEventsDocumentRemoving(IDocument doc)
        {
            if (typeof(CAE.DwgDocument).IsAssignableFrom(doc.DocType.Object) && _engProjectService.IsProjectOpened())
            {
                try
                {
                    // Any exception from the engineering project is swallowed, so removing the
                    // document from the studio project goes on whether or not the paper is
                    // removed.
                    _engProjectService.RemPaper(doc.Path);
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Loads paper data only for drawing documents that have a parent. Documents flagged as
        /// corrupted when they were added are skipped.
        /// </summary>
        private void DocumentEventsDocumentOpened(IDocument doc)
        {
            if (doc.IsCorrupted)
            {
                return;
            }
            if (doc.Object is CAE.DwgDocument dwgDocument && doc.Parent != null)
            {
                dwgDocument.LoadPaperData();
            }
        }

        /// <summary>
        /// Clears every name, category, building and frame-property cache so that no values from an
        /// earlier project survive into the newly opened one.
        /// </summary>
        private void DocumentEventsProjectOpened(IProject project)
        {
            _verticalStructureNamesCache.Clear();
            _categoriesCache.Clear();
            _traceBreaksNamesCache.Clear();
            _buildingIdsCache.Clear();
            _buildingDescriptionsCache.Clear();
            FramePropertyValuesCache.Clear();
            if (project.Path != null)
            {
                var directoryName = Path.GetDirectoryName(project.Path);
                // Path.GetDirectoryName returns null for a root path; the guard turns that into an
                // exception before markers are loaded.
                Guard.ThrowIf.Variable.IsNull(directoryName, nameof(directoryName));
                _markerManager.LoadFromDirectory(directoryName);
            }
            // Opens the per-project lifetime scope that DocumentEventsProjectClosing ends.
            _scopeComponentManager.BeginLifetimeScope<PerProjectScopeComponentAttribute>();
        }

        private void DocumentEventsProjectClosing(IProject project)
        {
            if (project.Path != null)
            {
                var markerManager = _markerManager;
                // Markers are saved before they are cleared; reversing the two calls would write
                // an empty marker set to the project directory.
                markerManager.SaveAtDirectory(Path.GetDirectoryName(project.Path));
                markerManager.ClearMarkers();
            }
            // Ends the scope even when the project has no path, which keeps it paired with the
            // begin call in DocumentEventsProjectOpened.
            _scopeComponentManager.EndLifetimeScope<PerProjectScopeComponentAttribute>();
        }

        private void DocumentEventsProjectCreated(IProject project)
        {
            // Unlike the opened handler, this one does not check project.Path for null before
            // loading the markers of the new project's directory.
            var directoryName = Path.GetDirectoryName(project.Path);
            Guard.ThrowIf.Variable.IsNull(directoryName, nameof(directoryName));
            _markerManager.LoadFromDirectory(directoryName);
        }

        /// <summary>
        /// With Conditional("DEBUG"), calls to this method are compiled only into builds that
        /// define the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private void SetAutotestsDefaultTestboxPathDebug()
        {
            // The test-box folder is two levels above the install path.
            _autoTestPathService.DefaultTestBoxPath = PathCombiner.Combine(_acadServicesGlobVars.InstallPath, "..", "..", "UnitTestBox");
        }

        [Conditional("RELEASE")]
        private void SetAutotestsDefaultTestboxPathRelease()
        {
            // Calls are compiled in only where the RELEASE symbol is defined. The test-box folder
            // sits under the user data path.
            _autoTestPathService.DefaultTestBoxPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, "UnitTestBox");
        }

        public void OnConnect(IStudio studio)
        {
            // Must happen before OnStartUp, which subscribes its handlers through this static
            // property.
            Studio = studio;

            Studio.Events.DocumentEvents.AnyFileDocumentOpening += DocumentEvents_AnyFileDocumentOpening;

            // чтобы AutoTests работал в выпущенной версии, установка настроек в режиме debug работать не будет
            SetAutotestsDefaultTestboxPathRelease();
        }

        private void DocumentEvents_AnyFileDocumentOpening(IDocument doc, CancelEventArgs args)
        {
            // The check ignores case, so a name ending in ".DWG" is handed to the CAD host as well.
            if (!doc.Path.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Cancelling stops the studio from opening the file itself; the CAD document service
            // opens the drawing instead.
            args.Cancel = true;
            _cwCadDocService.OpenAcadDrawing(doc.Path);
        }

        public void OnStartUp(IStudio studio)
        {
            DataBase = Data.AddIn.DataBase;

            // An empty argument array is passed to open the engineering project before any handler
            // is subscribed.
            _engProjectService.OpenProject(new string[0]);
            Studio.Events.ProjectEvents.DocumentAdded += ProjectEventsDocumentAdded;
            Studio.Events.ProjectEvents.DocumentRemoving += ProjectEventsDocumentRemoving;
            Studio.Events.DocumentEvents.DocumentOpened += DocumentEventsDocumentOpened;
            Studio.Events.ProjectEvents.ProjectOpened += DocumentEventsProjectOpened;
            Studio.Events.ProjectEvents.ProjectClosing += DocumentEventsProjectClosing;
            Studio.Events.ProjectEvents.ProjectCreated += DocumentEventsProjectCreated;
            foreach (var plugin in Studio.PlugIns.PlugIns)
            {
                // Each loaded plug-in's assembly is handed to the CAD assembly installer.
                _acadAssemblyInstallerManager.InstallAssembly(plugin.Assembly);
            }

            // The symbol file is loaded before the symbol base is reloaded.
            _ugoFileService.Load();
            _ugoBaseComponent.ReloadUgoBase();
            _userExperienceServiceSessionStarterService.HookEvents();

            _apiService.Start();
        }

        public void OnShutDown(IStudio studio)
        {
            // Saves and then closes the engineering project only when one is open; otherwise
            // shutdown does nothing here.
            if (!_engProjectService.IsProjectOpened())
            {
                return;
            }
            _engProjectService.SaveProject();
            _engProjectService.CloseProject();
        }

        public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
        {
        }

        public void OnDisconnect(IStudio studio)
        {
        }

        /// <summary>
        /// A missing, null or empty path sets isDefaultDb to true and returns an empty string; the
        /// method never sets it to false. For an existing file, isDefaultDb being true returns the
        /// path whatever its extension. Otherwise the lower-cased extension must equal the
        /// active-database or SDF extension constant, or an ArgumentException is thrown. For
        /// example, with isDefaultDb false, an existing "data.SDF" is lower-cased to ".sdf" before
        /// the comparison.
        /// </summary>
        public static string SelectRealDbType(ref bool isDefaultDb, string dbPath)
        {
            if (string.IsNullOrEmpty(dbPath) || !File.Exists(dbPath))
            {
                isDefaultDb = true;
                return string.Empty;
            }
            var result = dbPath;
            if (isDefaultDb || Path.GetExtension(dbPath).ToLower() == DbFileExtension.ActiveDbExtension)
            {
                return result;
            }
            if (Path.GetExtension(dbPath).ToLower() == DbFileExtension.SdfExtension)
            {
                return result;
            }
            throw new ArgumentException();
        }
    }
}
