/*
 * Collects trace cut notes and cuts from a net's nodes, and each call builds a fresh list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Studio;

namespace Prisarix.SCS
{
    public sealed class ScsTraceCutServiceHelper
    {
        private readonly IAcadNet _net;

        public ScsTraceCutServiceHelper(IAcadNet net)
        {
            _net = net;
        }

        public IEnumerable<ScsTraceCutNote> CutNotes
        {
            get
            {
                var result = _net.Nodes.OfType<ScsTraceCutNote>().Select(node => node).ToList();
                // Sorts the fresh list in place with the collection utility before returning it.
                CollectionUtills.InsertionSort(result);
                return result;
            }
        }

        public List<ScsTraceCut> Cuts
        {
            // Unlike CutNotes, this list is returned in node order without sorting.
            get { return _net.Nodes.OfType<ScsTraceCut>().Select(node => node).ToList(); }
        }
    }
}
