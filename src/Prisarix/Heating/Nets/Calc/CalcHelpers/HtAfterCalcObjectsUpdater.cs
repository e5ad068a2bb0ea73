/*
 * Writes calculation results back onto drawing sheets. The objects to update are grouped by the
 * paper they sit on. Each named paper is shown unless the platform runs silently, and its objects
 * are updated while a progress form counts them. Link events are then processed once per paper.
 * The drawing that was current at the start is reopened at the end.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers {
    public class HtAfterCalcObjectsUpdater {
        public static void UpdateCalcDevices(List<IHtNeedUpdateAfterCalcObject> deviceModelObjects, ICwCadDocService servicesDocuments, IEngProjectService engProjectService, Prisarix.Acad.IAcadWoLinker servicesLinkService, bool autoSave = false) {
            var currentDwg = "";
            servicesDocuments.GetCurrentDwg(out currentDwg);
            // The progress total is the object count; the using block disposes the form even if an
            // update throws.
            using (var progressForm = new ProgressForm(deviceModelObjects.Count)) {
                progressForm.Show();
                progressForm.ProgressHeaderText = HtNetsLocalizationDictionary.ПереносДанныхНаПланировки.GetLocalizedString();
                progressForm.Update();
                var paperName = "";

                // Groups whose paper has no name are skipped, so their objects stay un-updated and
                // the progress bar stops short of its total.
                foreach (var vertices in deviceModelObjects.GroupBy(vertex => vertex.ObjectToUpdate.paperId)) {
                    engProjectService.GetPaperName(vertices.Key, out paperName);
                    if (string.IsNullOrEmpty(paperName))
                        continue;

                    if (!CwPlatform.Silent) {
                        CadWindowHelper.ShowPaper(engProjectService, paperName);
                    }

                    foreach (var vertex in vertices) {
                        vertex.Update();
                        progressForm.ProgressValue++;
                    }
                    // Runs once per paper, after all of that paper's objects have been updated.
                    servicesLinkService.CheckEvents();
                    servicesLinkService.CommandEnded();

                    // The non-short-circuit & gives the same result as && for bools. The paper is
                    // saved under its own name only when the platform is interactive and autoSave
                    // is set.
                    if (!CwPlatform.Silent & autoSave)
                    {
                        servicesDocuments.SaveCurrentDwgAs(paperName);
                    }
                }
            }
            // If GetCurrentDwg returned an empty name, no drawing is reopened.
            if (!string.IsNullOrEmpty(currentDwg))
                servicesDocuments.OpenAcadDrawing(currentDwg);
        }
    }
}
