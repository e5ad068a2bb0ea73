/*
 * Quad menu entry that starts creating a train. Support asks a CreateTrainCommandSupportChecker
 * about the selection. Invoke builds a CreateTrainCommandAction on the train service and runs it.
 * Each call gets a new checker and a new action.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Electrica.AddIn.CadContextMenu.CreateTrain;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.AddIn.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class CreateTrainQuadCommand : IQuadMenuCommand
    {
        private readonly IElBuildTrainService _buildTrainService;

        public CreateTrainQuadCommand(IElBuildTrainService buildTrainService)
        {
            Guard.ThrowIf.Argument.IsNull(buildTrainService, nameof(buildTrainService));
            _buildTrainService = buildTrainService;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // The selection matters only for deciding whether the entry is shown.
            var supportChecker = new CreateTrainCommandSupportChecker();
            return supportChecker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The action is invoked without the selected objects, so the selection does not reach
            // it.
            var commandAction = new CreateTrainCommandAction(_buildTrainService);
            commandAction.Invoke();
        }

        public string Name => "CW_QUAD_CREATE_TRAIN";
        public string Label => WireCommonLocalizationDictionary.T_QUAD_MENU_CREATE_TRAIN.GetLocalizedString();
        /// <summary>
        /// Only a single selected object is accepted.
        /// </summary>
        public bool SupportMultipleObjects => false;
    }
}
