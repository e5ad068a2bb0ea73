using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CreateTrain {
    /// <summary>
    /// Экшин на команду создания линии до дефолтного объекта
    /// </summary>
    public sealed class CreateTrainFromLastCommandAction {
        private readonly IElBuildTrainService _buildTrainService;

        public CreateTrainFromLastCommandAction(IElBuildTrainService buildTrainService) {
            Guard.ThrowIf.Argument.IsNull(buildTrainService, nameof(buildTrainService));

            _buildTrainService = buildTrainService;
        }

        /// <summary>
        /// Запуск действия
        /// </summary>
        public void Invoke() {

            // Only forwards to the service, which picks the last object the line is built to.
            _buildTrainService.BuildTrainFromLast();
        }
    }
}
