/*
 * Holds a list of markers together with a last-id counter.
 */
using System.Collections.Generic;

namespace Prisarix.Acad
{
    public sealed class MarkerManagerInfo
    {
        public int LastId { get; set; }

        public List<Marker> Markers { get; set; } = new();
    }
}
