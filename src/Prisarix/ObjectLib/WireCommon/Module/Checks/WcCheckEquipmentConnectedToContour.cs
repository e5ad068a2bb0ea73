/*
 * Reports equipment nodes that lie in no area contour. GetEquipment collects every net node except
 * contours, traces, fittings, joints, text and the other listed types. GetAreaContours gathers
 * object-container and BIM area contours. Check removes from the equipment list every node found
 * in some contour's AreaObjects, so what remains lies outside all of them. The success count comes
 * from the list size before and after this removal.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.WireCommon.Module.Checks
{
    sealed class WcCheckEquipmentConnectedToContour : CaeBaseCheck
    {
        private IEnumerable<IAreaContour> GetAreaContours()
        {
            var contours = new List<IAreaContour>();
            contours.AddRange(AcadNet.GetNodes<IObjectContainerContour>());
            contours.AddRange(AcadNet.GetNodes<IBimAreaContour>());

            // Distinct drops a contour that implements both interfaces and was therefore added
            // twice.
            return contours.Distinct();
        }

        private IList<IAcadNode> GetEquipment()
        {       
            var equips = new List<IAcadNode>();
            foreach (var node in AcadNet.GetNodes<IAcadNode>())
            {
                // Nodes of these types are not treated as equipment and are never checked or
                // counted.
                var isExcepting = node is ScsFloorContour ||
                                  node is IObjectContainerContour ||
                                  node is IBimAreaContour ||
                                  node is ScsTrace ||
                                  node is ScsFitting ||
                                  node is ScsCcCork ||
                                  node is IWcPostObject ||
                                  node is ScsVericalTrace ||
                                  node is ScsJoint ||
                                  node is ScsTextElement;
                
                if (!isExcepting)
                {
                    equips.Add(node);
                }
            }

            return equips;
        }

        public WcCheckEquipmentConnectedToContour(IAcadNet net) : base(net)
        {
            Text = WireCommonLocalizationDictionary.WcCheckEquipmentConnectedToContour.GetLocalizedString();
            NameOfCheck = WireCommonLocalizationDictionary.WcCheckEquipmentConnectedToContourCaption.GetLocalizedString();
        }

        protected override void Check()
        {
            var equips = GetEquipment();

            // Taken before removal, because equips is shrunk in place and the original size is
            // needed to derive the number of successes.
            var equipsCount = equips.Count;

            var areaContours = GetAreaContours();
            foreach (var contour in areaContours)
            {
                foreach (var eq in contour.AreaObjects)
                    equips.Remove(eq as IAcadNode);
            }

            if (equips.Count == 0)
            {
                CountSuccObject = equipsCount;
                return;
            }

            // Example: 10 equipment nodes with 7 of them inside a contour leaves 3 in the list and
            // gives 7 successes.
            CountSuccObject = equipsCount - equips.Count;

            foreach (var eq in equips)
            {
                // Schema objects left outside every contour are skipped, so they add to neither
                // counter.
                if (eq is ISchemaObject)
                    continue;

                var message = string.Format(WireCommonLocalizationDictionary.CheckEquipmentOutOfContourErrorMessage.GetLocalizedString(),
                                            (eq as IAcadObject).TitleName);

                var error = new CaeCheckErrorObj(message);
                error.AddErrorObj(eq as IAcadObject);
                ErrorList.Add(error);

                CountErrorObject++;
            }
        }
    }
}
