/*
 * Collects the cables of a fider's group net that belong in the specification and appends them to
 * a list the caller supplies.
 */
#region Using Directives

using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.SCS;

#endregion

namespace Prisarix.Electrica
{
    public class ElCableSpecCollector
    {
        public static void CreateWireData(ICaeFider fider, List<IDbSpecificationObject> specData)
        {
            var defNets = fider.FiderGroupNet;

            // Fiders without a group net contribute nothing.
            if (defNets == null)
            {
                return;
            }

            var sections = defNets.CableTable;

            foreach (var cableSummary in sections.CabelSummaryList)
            {
                foreach (var elCable in cableSummary.CableList)
                {
                    var specCable = elCable.CableRef;

                    // A cable is skipped only when it has a reference marked as not for
                    // specification; cables with no reference pass on.
                    if (specCable != null && !specCable.IsSpec)
                        continue;

                    // Only cables with a wire cable are added; the list is appended to and never
                    // cleared.
                    if (elCable.WireCable != null)
                        specData.Add(elCable);
                }
            }
        }
    }
}
