/*
 * A named marker owns a list of values, a counter for issuing value ids, and the id of the active
 * value. The active value is looked up by id on each access rather than stored as a reference.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Model.Markers;
using Prisarix.Extensions;

namespace Prisarix.Acad
{
    public sealed class Marker : IMarker
    {
        public Marker()
        {
        }

        public Marker(string name, int id)
        {
            Name = name;
            Id = id;
        }

        public List<MarkerValue> MarkerValues { get; set; } = new();

        public MarkerValue AddMarkerValue(string name)
        {
            // Names are unique within a marker. Adding an existing name returns the stored value
            // and does not advance LastId.
            var existingMarker = MarkerValues.FirstOrDefault(mv => mv.Name == name);
            if (existingMarker != null)
            {
                return existingMarker;
            }

            // The counter is incremented before use, so with LastId at 0 the first value gets id
            // 1. Removing a value never lowers LastId, so ids are not reused.
            MarkerValues.Add(new MarkerValue { Name = name, Id = ++LastId });
            return MarkerValues.Last();
        }

        public void SetActiveValue(MarkerValue? value)
        {
            // Passing null stores -1, which clears the active value.
            ActiveMarkerValueId = value?.Id ?? -1;
        }

        public void RemoveValue(int valueId)
        {
            var foundMarker = MarkerValues.WhereNotNull().FirstOrDefault(u => u.Id == valueId);
            if (foundMarker != null)
            {
                MarkerValues.Remove(foundMarker);
            }
        }

        /// <summary>
        /// This is null whenever the stored id matches no current value, for example after that
        /// value was removed.
        /// </summary>
        public MarkerValue? ActiveMarkerValue => MarkerValues.WhereNotNull().FirstOrDefault(u => u.Id == ActiveMarkerValueId);

        public string Name { get; set; }

        public int Id { get; set; }

        public int ActiveMarkerValueId { get; set; }

        public int LastId { get; set; }
    }
}
