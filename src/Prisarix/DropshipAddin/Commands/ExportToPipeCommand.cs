/*
 * Builds the Revit command that writes the current model to a named pipe: the base command gets an
 * ExportToPipe operation made from a model provider and a pipe export service, and the shared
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
    /// Представляет команду сохранения модели в именованный канал.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public sealed class ExportToPipeCommand : PrisarixRevitCommand
    {
        /// <summary>
        /// Static, built once for this class and shared by all its instances, unlike the pipe
        /// export service, which each constructor call creates anew; it is separate from
        /// ExportToFileCommand's provider.
        /// </summary>
        private static readonly IModelProvider ModelProvider =
            new ModelProvider(new ModelBuilderFactory(),
                              new LevelFactory(),
                              new SpatialElementFactory(),
                              new GraphicsInfoFactory());

        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        public ExportToPipeCommand() : base(new RbimExchange.Export.ExportToPipe(ModelProvider, new ExportToPipeService(new ModelFormatter())),
                                                      Prisarix.Dropship.Resources.RevitServices.Instance)
        {
            Configuration = new CommandConfiguration();
        }

        /// <summary>
        /// Возвращает конфигурацию команды.
        /// </summary>
        public override CommandConfiguration Configuration { get; }
    }
}
