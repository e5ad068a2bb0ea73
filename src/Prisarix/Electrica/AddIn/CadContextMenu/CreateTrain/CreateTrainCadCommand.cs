/*
 * Registers a context-menu CAD command whose Invoke builds a CreateTrainCommandAction around the
 * injected build-train service and runs it. Unlike the other commands here, it reads no selection
 * and passes nothing but the service. Group, Name and Type are fixed values.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CreateTrain
{
    /// <summary>
    /// Context-menu command for creating a train; it takes no selection and passes the build
    /// service to the action.
    /// </summary>
    [CadCommand]
    public sealed class CreateTrainCadCommand : ICreateTrainCadCommand
    {
        [NotNull]
        private readonly IElBuildTrainService _buildTrainService;

        /// <summary>
        /// A null service throws here, so Invoke can always rely on the field being set.
        /// </summary>
        public CreateTrainCadCommand(IElBuildTrainService buildTrainService)
        {
            Guard.ThrowIf.Argument.IsNull(buildTrainService);
            _buildTrainService = buildTrainService;
        }

        #region Constants

        public string Group
        {
            get { return "CONTEXT_MENU_COMMANDS"; }
        }

        public string Name
        {
            get { return "CREATE_TRAIN"; }
        }

        public CadCommandTypeEnum Type
        {
            get { return CadCommandTypeEnum.CmdModalPickset; }
        }

        #endregion

        #region ICadCommand Members

        public void Invoke()
        {
            // A fresh action is created from the stored service on every invocation.
            var action = new CreateTrainCommandAction(_buildTrainService);
            action.Invoke();
        }

        #endregion
    }
}
