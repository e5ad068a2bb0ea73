/*
 * Builds the Revit command that saves the current model to a file: the base command gets an
 * ExportToFile operation made from a model provider and a file export service, and the shared
 * RevitServices container.
 */
using Autodesk.Revit.Attributes;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RbimExchange.Export.Factories;
using Prisarix.RbimExchange.Export.Services;
using Prisarix.RbimExchange.Export.Services.Interfaces;
using Prisarix.RPlatform.Realization.General;
using Prisarix.RbimSerializer;
using Prisarix.Dropship.Resources;

namespace Prisarix.DropshipAddin.Commands
{
    /// <summary>
    /// Представляет команду сохранения модели в файл.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public sealed class ExportToFileCommand : PrisarixRevitCommand
    {
        /// <summary>
        /// Static, so this provider and its four factories are built once for the class and shared
        /// by every instance, including the one DropshipApplication creates for its ribbon button.
        /// </summary>
        private static readonly IModelProvider ModelProvider =
            new ModelProvider(new ModelBuilderFactory(),
                              new LevelFactory(),
                              new SpatialElementFactory(),
                              new GraphicsInfoFactory());

        /// <summary>
        /// Also static and shared; it holds the file saver and the formatter.
        /// </summary>
        private static readonly IExportToFileService ExportToFileService =
            new ExportToFileService(new ModelToFileSaver(), new ModelFormatter());

        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        public ExportToFileCommand() : base(new RbimExchange.Export.ExportToFile(ModelProvider, ExportToFileService), Prisarix.Dropship.Resources.RevitServices.Instance)
        {
            Configuration = new CommandConfiguration();
        }

        /// <summary>
        /// Возвращает конфигурацию команды.
        /// </summary>
        public override CommandConfiguration Configuration { get; }
    }
}
