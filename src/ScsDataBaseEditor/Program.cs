/*
 * Entry point of the SCS database editor. It installs exception logging, builds the dependency
 * container and resolves the update checker, directory service and database manager. It then
 * configures the manager and points it at the installation's data folder. Finally it hands control
 * to the shared database editor runner along with the assemblies whose embedded resources it
 * should load. The module storage stays alive for the whole editor run and is disposed when it
 * ends.
 */
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.DocumentReport;
using Prisarix.Kit.CategoryOrderService;
using Prisarix.Graphic.Db;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.SelfLoader;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Prisarix.CAE.GraphEditor;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Studio.Utils;

namespace ScsDataBaseEditor
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Subscribed before any form runs so that exceptions on the UI message loop are logged
            // rather than shown in the default error dialog.
            Application.ThreadException += ApplicationThreadException;

            Application.EnableVisualStyles();

            // Exceptions thrown outside the message loop during startup are logged here, after
            // which Main returns and the process exits.
            try
            {
                Start();
            }
            catch (Exception exc)
            {
                ExceptionLogger.Log(exc);
            }
        }

        static void Start()
        {
            var container = ApplicationLoader.StartApplication();

            // Disposing the storage only after StartDbEditor returns keeps loaded modules
            // available while the editor is open; a null result is simply not disposed.
            using (container.Resolve<ICwModuleStorage>())
            {
                var updateChecker = container.ResolveNotNull<IUpdateChecker>();

                var iDirectories = container.ResolveNotNull<IDirectories>();
                var baseManagerSrv = container.ResolveNotNull<IDataBaseManager>();
                StartDbEditor(updateChecker, iDirectories, baseManagerSrv);
            }
        }

        private static void StartDbEditor(IUpdateChecker updateChecker, IDirectories directories, IDataBaseManager baseManagerSrv)
        {
            baseManagerSrv.DbNewFile = "scs_dbnew";

            AddIn.ExcelGenerator = new CaeTableGenerator();

            // The manager service itself acts as the editor form, so these settings configure the
            // window that will be shown.
            var form = baseManagerSrv;
            form.ShowInTaskBar = true;
            form.Mode = FormModeEnum.Edit;

            // Resources embedded in these assemblies are passed to the editor runner, so a type
            // whose assembly is missing from the list has no resources loaded.
            var embeddedResource = new List<Assembly>
            {
                typeof(CaeModelLocalizationDictionary).Assembly,
                typeof(DbAcadDevice).Assembly,
                typeof(ElWire).Assembly,

                typeof(ScsWorkPlaceDbKit).Assembly,
                typeof(GraphItem).Assembly,

                typeof(AddIn).Assembly,
                typeof(CategoryOrderService).Assembly,
                typeof(DbGraphic).Assembly,

            };
            var folder = directories.ProgramInstallation;
            // Without an installation folder the data path cannot be built, so startup stops
            // silently and the editor never opens.
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }
            var embeddedPath = Prisarix.OS.PathCombiner.Combine(folder, "data");
            form.LoadDbDirDestination(embeddedPath);
            // Runs before the editor opens, so an update prompt can appear first.
            CheckUpdates(updateChecker);

            Prisarix.Data.DataBaseEditor.RunDbEditor(embeddedResource, typeof(ScsWorkPlaceDbKit).Assembly);
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless the RELEASE symbol is defined,
        /// so debug builds never check for updates.
        /// </summary>
        [Conditional("RELEASE")]
        private static void CheckUpdates(IUpdateChecker updateChecker)
        {
            updateChecker.CheckUpdates(true);
        }

        private static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ExceptionLogger.Log(e.Exception);
        }
    }
}
