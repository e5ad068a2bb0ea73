/*
 * Builds the Revit command that shows the project settings, wrapping a ShowProjectSettingsCommand
 * with the shared RevitServices container; unlike the import commands it derives from
 * PrisarixRevitCommand, not the manual-transaction base.
 */
using Autodesk.Revit.Attributes;
using Prisarix.RPlatform.Realization.General;
using Prisarix.Dropship.Resources;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.ProjectSettings.Command;

namespace Prisarix.DropshipAddin.Commands
{
    /// <summary>
    /// Команда просмотра настроек проекта.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public sealed class ProjectSettingsCommand : PrisarixRevitCommand
    {
        /// <summary>
        /// Создает экземпляр команды ProjectSettingsCommand.
        /// </summary>
        public ProjectSettingsCommand()
            : base(new ShowProjectSettingsCommand(),
                   Prisarix.Dropship.Resources.RevitServices.Instance)
        {
            // Default configuration, read by DropshipApplication when it builds the ribbon button.
            Configuration = new CommandConfiguration();
        }

        /// <summary>
        /// Возвращает конфигурацию команды.
        /// </summary>
        public override CommandConfiguration Configuration { get; }
    }
}
