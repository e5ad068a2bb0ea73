/*
 * Quad menu entry for breaking a train on a single selected object. Support delegates to a
 * TrainCommandsSupportChecker built on the train service. Invoke builds a BreakTrainCommandAction
 * from the train and highlight services and passes it the selection. A new checker and action are
 * made on every call, so nothing carries over between calls except the injected services.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE;
using Prisarix.Electrica.AddIn.CadContextMenu;
using Prisarix.Electrica.AddIn.CadContextMenu.BreakTrain;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.AddIn.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class BreakTrainQuadCommand : IQuadMenuCommand
    {
        private readonly IElBuildTrainService _buildTrainService;
        private readonly ICaeObjectHighlightService _highlightService;

        public BreakTrainQuadCommand(IElBuildTrainService buildTrainService, ICaeObjectHighlightService highlightService)
        {
            Guard.ThrowIf.Argument.IsNull(buildTrainService, nameof(buildTrainService));
            Guard.ThrowIf.Argument.IsNull(highlightService, nameof(highlightService));
            _buildTrainService = buildTrainService;
            _highlightService = highlightService;
        }

        /// <summary>
        /// The checker receives the train service, so whether the entry is offered depends on train
        /// data, not only on object types.
        /// </summary>
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var supportChecker = new TrainCommandsSupportChecker(_buildTrainService);
            return supportChecker.Support(objects);
        }

        /// <summary>
        /// The highlight service lets the action mark the affected objects in the drawing.
        /// </summary>
        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            var commandAction = new BreakTrainCommandAction(_buildTrainService, _highlightService);
            commandAction.Invoke(objects);
        }

        /// <summary>
        /// Fixed command identifier, kept apart from the localized Label.
        /// </summary>
        public string Name => "CW_QUAD_BREAK_TRAIN";
        public string Label => WireCommonLocalizationDictionary.T_QUAD_MENU_BREAK_TRAIN.GetLocalizedString();
        /// <summary>
        /// False limits the entry to one selected object.
        /// </summary>
        public bool SupportMultipleObjects => false;
    }
}
