/*
 * Entry point of the ASU database editor. Main hooks UI-thread exceptions, enables visual styles
 * and runs Start inside a catch that logs whatever escapes. Start builds the container, loads the
 * system modules and resolves the directories, update checker and database manager for
 * StartDbEditor, which configures the manager and launches the editor. The module storage is
 * disposed once that call returns. RunnerInfo holds the registry path used by the application info
 * class.
 */
using System.Windows.Forms;
using Prisarix.DocumentReport;
using Prisarix.ModuleBase;
using Prisarix.Platform.Platform;
using Prisarix.SelfLoader;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Prisarix.Data.DataBaseMager;

namespace Prisarix.ASU.DbEditor
{
    // "AddIn" names the data model's add-in, not the namespace Prisarix.ASU.AddIn beside this one.
    using Prisarix.Data;
    using AddIn = Prisarix.Data.AddIn;
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // Subscribed before anything else runs, so exceptions on the Windows Forms UI thread
            // are logged rather than handled by the default handler.
            Application.ThreadException += ApplicationThreadException;
            Application.EnableVisualStyles();
            try
            {
                Start();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        private static void Start()
        {
            var container = ApplicationLoader.StartApplication();
            using (var moduleStorage = container.ResolveNotNull<ICwModuleStorage>())
            {
                // Загружаем модули системы
                moduleStorage.RunSystem();

                // Запускаем редактор БД АСУ ТП
                StartDbEditor(container.ResolveNotNull<IDirectories>(),
                    container.ResolveNotNull<IUpdateChecker>(),
                    container.ResolveNotNull<IDataBaseManager>());
            }
        }

        /// <summary>
        /// Запускаем редактор БД АСУ ТП.
        /// </summary>
        /// <param name="directories">Дирректории установщика</param>
        /// <param name="updateChecker">Чекер обновлений</param>
        /// <param name="baseManager">Менеджер БД</param>
        private static void StartDbEditor(IDirectories directories, IUpdateChecker updateChecker, IDataBaseManager baseManager)
        {
            baseManager.DbNewFile = AsuDbEditorDataModel.NewDataBaseFileName;
            AddIn.ExcelGenerator = new CaeTableGenerator();

            baseManager.ShowInTaskBar = true;
            // Включем эдитор БД
            baseManager.Mode = FormModeEnum.Edit;
            var installPath = directories.ProgramInstallation;
            // Without an install path the editor never opens, and Start simply disposes the module
            // storage and returns.
            if (string.IsNullOrEmpty(installPath))
                return;

            // Databases live in the data folder under the install path; for an install path of
            // C:\App this is C:\App\data.
            baseManager.LoadDbDirDestination(OS.PathCombiner.Combine(installPath, "data"));
            CheckUpdates(updateChecker);

            DataBaseEditor.RunDbEditor(AsuDbEditorDataModel.Assemblies.ToList(), AsuDbEditorDataModel.GlobalAssembly);
        }

        /// <summary>
        /// Calls to this method are left out of builds that don't define RELEASE, so debug runs
        /// skip the update check.
        /// </summary>
        [Conditional("RELEASE")]
        private static void CheckUpdates(IUpdateChecker updateChecker)
        {
            updateChecker.CheckUpdates(true);
        }

        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ExceptionLogger.Log(e.Exception);
        }
    }

    public class RunnerInfo
    {
        /// <summary>
        /// Registry key of the installation, passed to the base constructor of
        /// AsuDbEditorApplicationInfo.
        /// </summary>
        public static string PsScsInstallRegPath => @"SOFTWARE\Prisarix\evviVel BIM АСУ. Редактор БД\26.1";
    }
}
