/*
 * Breaks up the chain of cable outputs that a selected object belongs to. Invoke gets the head
 * output for the first selected object from HeadOut. It follows each output's SlaveList to the
 * next output and collects them in order. It then calls RemoveAll on each collected output, saves
 * the modified model objects once, and highlights the outputs' owners as red objects. Last, it
 * resets the highlight with the localized "nothing changed" message.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.Electrica.AddIn.CadContextMenu.BreakTrain {
    /// <summary>
    /// Экшин команды "Разбить линию"
    /// </summary>
    public sealed class BreakTrainCommandAction {
        private readonly IElBuildTrainService _buildTrainService;
        private readonly ICaeObjectHighlightService _highlightService;
        public BreakTrainCommandAction(IElBuildTrainService buildTrainService, ICaeObjectHighlightService highlightService) {
            Guard.ThrowIf.Argument.IsNull(buildTrainService, nameof(buildTrainService));
            Guard.ThrowIf.Argument.IsNull(highlightService, nameof(highlightService));
            _buildTrainService = buildTrainService;
            _highlightService = highlightService;
        }

        public void Invoke(IReadOnlyList<IAcadObject> objects) {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
            // An empty selection is a no-op. The chain is found from the first object, whichever
            // part of it was selected.
            if (objects.Count == 0) {
                return;
            }
            IAcadObject anyObj = objects.First();

            List<IScsCableOut> scsCableOuts = new List<IScsCableOut>();
            IScsCableOut item = _buildTrainService.HeadOut(anyObj);

            // The Contains check stops the walk both at the tail and on a cycle. For A→B→C, C has
            // no slave with a parent, so item stays C; the next pass finds C already listed and
            // breaks with [A, B, C].
            while (item != null) {
                if (scsCableOuts.Contains(item)) {
                    break;
                }
                scsCableOuts.Add(item);
                // Only the first slave whose RefObject has a non-null parent is followed, and any
                // later slaves are ignored.
                foreach (AcadObjectRef slaveObRef in item.SlaveList) {
                    IAcadObject obj = slaveObRef.RefObject?.ParentObject;
                    if (obj != null) {
                        // If the parent has no ScsCableOut child, item becomes null and the loop
                        // ends with the outputs gathered so far.
                        item = obj.GetChild<ScsCableOut>();
                        break;
                    }
                }
            }

            ConnectHighlightInfo highlightStructureInfo = new ConnectHighlightInfo();
            foreach (IScsCableOut cableOut in scsCableOuts) {
                highlightStructureInfo.RedObjects.Add(cableOut.MainAcadNodeOwner.AcId);
                // The owner's AcId is added to the highlight before RemoveAll is called on the
                // output.
                cableOut.RemoveAll();
            }
            // Saving happens once after all removals, through the net of the first selected
            // object.
            anyObj.Net.ModelObjects.SaveMeModifiedObjects();
            _highlightService.HighlightStructure(highlightStructureInfo);
            _highlightService.ResetWithResponse("\n" + LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.NothingChanged));
        }
    }
}
