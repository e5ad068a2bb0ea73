/*
 * A pickset context-menu command, CREATE_TRAIN_FROM_LAST in the CONTEXT_MENU_COMMANDS group. On
 * each Invoke it wraps the injected IElBuildTrainService in a new CreateTrainFromLastCommandAction
 * and runs it, which calls BuildTrainFromLast. The service is checked for null once here and again
 * by the action's own guard.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CreateTrain {
    /// <summary>
    /// Команда создания линии до дефолтного объекта
    /// </summary>
    [CadCommand]
    public sealed class CreateTrainFromLastCadCommand : ICreateTrainFromLastCadCommand {
        private readonly IElBuildTrainService _buildTrainService;

        public CreateTrainFromLastCadCommand(IElBuildTrainService buildTrainService) {
            Guard.ThrowIf.Argument.IsNull(buildTrainService, nameof(buildTrainService));

            _buildTrainService = buildTrainService;
        }

        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "CREATE_TRAIN_FROM_LAST";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

        /// <summary>
        /// Вызов команды
        /// </summary>
        public void Invoke() {
            // A fresh action is made on each call, so nothing carries over between runs beyond
            // what the service itself keeps.
            CreateTrainFromLastCommandAction action = new CreateTrainFromLastCommandAction(_buildTrainService);
            action.Invoke();
        }
    }
}
