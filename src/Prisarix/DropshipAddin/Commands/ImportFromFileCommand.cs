/*
 * Builds the Revit command that loads data from a file into the open model: the ImportFromFile
 * operation gets an import service factory tied to the ApplicationInformation singleton, a project
 * settings provider and a bug sender resolved from RevitServices. Each constructor call builds
 * these dependencies anew.
 */
using Autodesk.Revit.Attributes;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.General;
using Prisarix.RbimExchange.Import;
using Prisarix.Dropship.Resources;

namespace Prisarix.DropshipAddin.Commands
{
    /// <summary>
    /// Команда импорта данных из файла.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public sealed class ImportFromFileCommand : PrisarixManualTransactionRevitCommand
    {
        /// <summary>
        /// Создает экземпляр команды ImportFromFileCommand.
        /// </summary>
        public ImportFromFileCommand()
            : base(new ImportFromFile(new ImportServiceFactory(ApplicationInformation.Instance),
                                      new ProjectSettingsProvider(),
                                      Prisarix.Dropship.Resources.RevitServices.Instance.GetService<Prisarix.RBim.RPlatform.Application.IBugSender>()),
                   Prisarix.Dropship.Resources.RevitServices.Instance)
        {
            // CreateButton in DropshipApplication reads this configuration for images,
            // availability checker and help path.
            Configuration = new CommandConfiguration();
        }

        /// <summary>
        /// Возвращает конфигурацию команды.
        /// </summary>
        public override CommandConfiguration Configuration { get;  }
    }
}
