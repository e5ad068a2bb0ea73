/*
 * Quad menu entry that shows the train containing a selected object. Support uses the
 * TrainCommandsSupportChecker shared with the break-train entry, so both are offered for the same
 * selections. Invoke builds a ShowTrainCommandSupportAction from the train and highlight services
 * and passes it the selection. The checker and the action are created anew on every call.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE;
using Prisarix.Electrica.AddIn.CadContextMenu;
using Prisarix.Electrica.AddIn.CadContextMenu.ShowTrain;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.AddIn.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class ShowTrainQuadCommand : IQuadMenuCommand
    {
        private readonly IElBuildTrainService _buildTrainService;
        private readonly ICaeObjectHighlightService _highlightService;

        public ShowTrainQuadCommand(IElBuildTrainService buildTrainService, ICaeObjectHighlightService highlightService)
        {
            Guard.ThrowIf.Argument.IsNull(buildTrainService, nameof(buildTrainService));
            Guard.ThrowIf.Argument.IsNull(highlightService, nameof(highlightService));
            _buildTrainService = buildTrainService;
            _highlightService = highlightService;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // The checker uses the train service, so support depends on train data as well as on
            // the object types.
            var supportChecker = new TrainCommandsSupportChecker(_buildTrainService);
            return supportChecker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The highlight service lets the action mark the train's objects in the drawing.
            var action = new ShowTrainCommandSupportAction(_buildTrainService, _highlightService);
            action.Invoke(objects);
        }

        public string Name => "CW_QUAD_SHOW_TRAIN";
        public string Label => WireCommonLocalizationDictionary.T_QUAD_MENU_SHOW_TRAIN.GetLocalizedString();
        /// <summary>
        /// Only a single selected object is accepted.
        /// </summary>
        public bool SupportMultipleObjects => false;
    }
}
