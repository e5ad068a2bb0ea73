/*
 * Highlights the train that starts at the first selected object. HeadOut finds the object's
 * outgoing cable, and HighLightConsumers fills a new ConnectHighlightInfo starting from that
 * cable's MainAcadNodeOwner. The highlight service then draws that structure and resets with a
 * localized prompt.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.CadContextMenu.ShowTrain
{
    public sealed class ShowTrainCommandSupportAction
    {
        private readonly IElBuildTrainService _buildTrainService;
        private readonly ICaeObjectHighlightService _highlightService;

        public ShowTrainCommandSupportAction(IElBuildTrainService buildTrainService,
            ICaeObjectHighlightService highlightService)
        {
            Guard.ThrowIf.Argument.IsNull(buildTrainService);
            Guard.ThrowIf.Argument.IsNull(highlightService);
            _buildTrainService = buildTrainService;
            _highlightService = highlightService;
        }

        public void Invoke(IReadOnlyList<IAcadObject> objects)
        {
            // Only the first object is used; an empty list means there is nothing to show.
            Guard.ThrowIf.Argument.IsNull(objects);
            if (objects.Count == 0)
            {
                return;
            }

            var obj = objects.First();
            var cableOut = _buildTrainService.HeadOut(obj);
            // No outgoing cable means there is no train to show, so the method leaves the
            // highlight service untouched.
            if (cableOut == null)
            {
                return;
            }

            // HighLightConsumers must fill the info object before HighlightStructure reads it. A
            // fresh one per call means only this run's consumers are collected.
            var connectHighlightInfo = new ConnectHighlightInfo();
            _buildTrainService.HighLightConsumers(cableOut.MainAcadNodeOwner, connectHighlightInfo);

            _highlightService.HighlightStructure(connectHighlightInfo);
            _highlightService.ResetWithResponse("\n" + LocalizationManagerExtension.GetLocalizedString(
                CaeProjectLocalizationDictionary.PossibleToSeeTemporarilyRackOrTrays));
        }
    }
}
