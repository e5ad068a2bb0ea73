using System.Collections.Generic;
using Prisarix.CAE.Model.Markers;

namespace Prisarix.SCS
{
    /// <summary>
    /// Marker support of the tree item: the markers belong to the trace segment the item shows, so
    /// every call goes to TracePrp when the segment is markable. A segment that is not markable has
    /// no markers: the lists are empty, a marker value reads as null and writes are dropped.
    /// </summary>
    public partial class ScsCanalTraceItem<T>
    {
        private IMarkableObject MarkableTrace => TracePrp as IMarkableObject;

        /// <inheritdoc />
        public List<int> Markers => MarkableTrace?.Markers ?? new List<int>();

        /// <inheritdoc />
        public List<int> MarkersValues => MarkableTrace?.MarkersValues ?? new List<int>();

        /// <inheritdoc />
        public MarkerValue GetMarkerValue(IMarker marker) => MarkableTrace?.GetMarkerValue(marker);

        /// <inheritdoc />
        public void SetMarkerValue(IMarker marker, MarkerValue activeMarkerValue)
        {
            MarkableTrace?.SetMarkerValue(marker, activeMarkerValue);
        }

        /// <summary>
        /// Copies from the other object's segment when it is another trace item, so two items copy
        /// marker values between the segments they show.
        /// </summary>
        public void CopyMarkersFromObjectIfEmpty(IMarkableObject otherObject)
        {
            var source = otherObject is ScsCanalTraceItem<T> otherItem ? otherItem.MarkableTrace : otherObject;
            if (source != null)
                MarkableTrace?.CopyMarkersFromObjectIfEmpty(source);
        }
    }
}
