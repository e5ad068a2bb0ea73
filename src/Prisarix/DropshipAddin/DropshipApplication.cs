/*
 * Adds the add-in's ribbon tab and panel when Revit starts. The constructor stores the Revit
 * version first; OnStartup then builds one instance of each command only to read its metadata and
 * turn it into a push button that names the command's class, which Revit instantiates on its own
 * when the button is pressed.
 */
using System.IO;
using System.Reflection;
using Autodesk.Revit.UI;
using Prisarix.DropshipAddin.Commands;
using Prisarix.Dropship.Resources;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix;

namespace Prisarix.DropshipAddin
{
    /// <summary>
    /// Представляет приложение Revit.
    /// </summary>
    public sealed class DropshipApplication : IExternalApplication
    {
        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        public DropshipApplication()
        {
            // Runs when Revit loads the application, before OnStartup, so the version is set
            // before any command or import service factory is built.
            ApplicationInformation.Instance.RevitVersion = RevitVersionProvider.Version;
        }

        /// <summary>
        /// Создает вкладку приложения запуске Revit.
        /// </summary>
        /// <param name="application">Интерфейс управления приложением.</param>
        /// <returns>Результат выполнения приложения.</returns>
        public Result OnStartup(UIControlledApplication application)
        {
            var ribbonTabName = Strings.ИнженерныйBim;
            application.CreateRibbonTab(ribbonTabName);

            CreateBimPanel(application, ribbonTabName);

            return Result.Succeeded;
        }

        private void CreateBimPanel(UIControlledApplication application, string tabName)
        {
            // The panel takes the same localized name as the tab.
            var panel = application.CreateRibbonPanel(tabName, Strings.ИнженерныйBim);
            // These instances are never executed here; CreateButton only reads their inner command
            // and configuration. Creating them also builds the static model providers of the
            // export commands.
            var exportToFileCommand = CreateCommandInstance<ExportToFileCommand>();
            var exportToPipeCommand = CreateCommandInstance<ExportToPipeCommand>();
            var importFromFileCommand = CreateCommandInstance<ImportFromFileCommand>();
            var importFromPipeCommand = CreateCommandInstance<ImportFromPipeCommand>();

            var projectSettingsCommand = CreateCommandInstance<ProjectSettingsCommand>();

            var exceptionCommand = CreateCommandInstance<ExceptionCommand>();

            // Buttons appear on the panel in the order of these calls.
            AddCommandToPanel(exportToFileCommand, panel);
            AddCommandToPanel(exportToPipeCommand, panel);
            AddCommandToPanel(importFromFileCommand, panel);
            AddCommandToPanel(importFromPipeCommand, panel);
            AddCommandToPanel(projectSettingsCommand, panel);

            AddTestCommands(exceptionCommand, panel);
        }

        private static void AddTestCommands(Prisarix.RBim.RPlatform.General.IPrisarixRevitCommand exceptionCommand, RibbonPanel panel)
        {
            var aden = Path.GetDirectoryName(typeof(DropshipApplication).Assembly.Location);

            var исключение = Path.Combine(aden, "ShowExceptionButton.txt");

            // The exception command's button is added only if this file exists at startup; its
            // content is never read.
            if (File.Exists(исключение))
            {
                AddCommandToPanel(exceptionCommand, panel);
            }
        }

        private static T CreateCommandInstance<T>() where T : Prisarix.RBim.RPlatform.General.IPrisarixRevitCommand, new()
        {
            return new T();
        }

        private static void AddCommandToPanel(Prisarix.RBim.RPlatform.General.IPrisarixRevitCommand revitCommand, RibbonPanel panel)
        {
            var buttonData = CreateButton(revitCommand);
            panel.AddItem(buttonData);
        }

        private static PushButtonData CreateButton(Prisarix.RBim.RPlatform.General.IPrisarixRevitCommand revitCommand)
        {
            var innerCommand = revitCommand.InnerCommand;
            // The assembly path below joins this directory with the command type's assembly name,
            // so the command's DLL must sit beside the executing assembly.
            var directory = Assembly.GetExecutingAssembly().GetDirectory();

            // Revit uses the DLL path and full class name to create the command when the button is
            // pressed; the button name comes from the inner command's Name.
            var pushButtonData = new PushButtonData
                   (innerCommand.Name,
                    Prisarix.RBim.RPlatform.Application.CommandPanelTextFormatter.FormatTextWithPreposition(innerCommand.Text),
                    directory + "\\" + revitCommand.GetType().Assembly.GetName().Name + ".dll",
                    revitCommand.GetType().FullName)
                {
                    ToolTip = innerCommand.ToolTip,
                    LongDescription = innerCommand.Description,
                    AvailabilityClassName = revitCommand.Configuration.AvailabilityCheckerType?.FullName
                };

            if (revitCommand.Configuration.EnabledImages)
            {
                pushButtonData.Image = Prisarix.RBim.RPlatform.Application.CommandImageSourceHelper.GetSmallImageSource(innerCommand);
                pushButtonData.LargeImage = Prisarix.RBim.RPlatform.Application.CommandImageSourceHelper.GetLargeImageSource(innerCommand);
                // Overrides the checker set above, so every command with images enabled is
                // available only when the active document is a project; with images off, the
                // configuration's checker, possibly none, stays.
                pushButtonData.AvailabilityClassName = typeof(Prisarix.DropshipAddin.AvailabilityChecker.ProjectAvailabilityChecker).FullName;
            }

            // With UseHelpDocument, HelpUrl is treated as a path relative to the documentation
            // folder; otherwise it is used as given.
            var helpUrl = revitCommand.Configuration.UseHelpDocument
                ? PathCombiner.Combine(ApplicationInformation.Instance.DocFolder, innerCommand.HelpUrl)
                : innerCommand.HelpUrl;

            var contextualHelp = new ContextualHelp(ContextualHelpType.Url, helpUrl);
            pushButtonData.SetContextualHelp(contextualHelp);

            return pushButtonData;
        }

        /// <summary>
        /// Закрывает приложения по закрытию Revit.
        /// </summary>
        /// <param name="application">Интерфейс управления приложением.</param>
        /// <returns>Результат выполнения приложения.</returns>
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
