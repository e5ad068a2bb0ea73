/*
 * Builds the Revit command that loads a model from a named pipe: the ImportFromPipe operation gets
 * an import service factory tied to the ApplicationInformation singleton, a project settings
 * provider and a bug sender resolved from RevitServices, all built anew on each constructor call.
 */
using Autodesk.Revit.Attributes;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.General;
using Prisarix.RbimExchange.Import;
using Prisarix.Dropship.Resources;

namespace Prisarix.DropshipAddin.Commands
{
    /// <summary>
    /// Команда загрузки модели из именованного канала.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public sealed class ImportFromPipeCommand : PrisarixManualTransactionRevitCommand
    {
        /// <summary>
        /// Создает экземпляр команды ImportFromPipeCommand.
        /// </summary>
        public ImportFromPipeCommand()
            : base(new ImportFromPipe(new ImportServiceFactory(ApplicationInformation.Instance),
                                      new ProjectSettingsProvider(),
                                      Prisarix.Dropship.Resources.RevitServices.Instance.GetService<Prisarix.RBim.RPlatform.Application.IBugSender>()),
                   Prisarix.Dropship.Resources.RevitServices.Instance)
        {
            // The ApplicationInformation passed above carries the Revit version, which
            // DropshipApplication's constructor sets before any command is created.
            Configuration = new CommandConfiguration();
        }

        /// <summary>
        /// Возвращает конфигурацию команды.
        /// </summary>
        public override CommandConfiguration Configuration { get;  }
    }
}
