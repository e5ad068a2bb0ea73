/*
 * Holds an IElBuildTrainService, checked for null at construction, and on Invoke calls its
 * BuildTrain with no arguments.
 */
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CreateTrain {
    /// <summary>
    /// Экшин на команду создания трасс из линии
    /// </summary>
    public sealed class CreateTrainCommandAction {
        private readonly IElBuildTrainService _buildTrainService;

        public CreateTrainCommandAction(IElBuildTrainService buildTrainService) {
            Guard.ThrowIf.Argument.IsNull(buildTrainService, nameof(buildTrainService));
            _buildTrainService = buildTrainService;
        }

        public void Invoke() {
            // No selection is passed here, so the service works out what to build from on its own.
            _buildTrainService.BuildTrain();
        }
    }
}
