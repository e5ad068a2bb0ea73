/*
 * A named marker with an id, a list of values, and an active value set through SetActiveValue.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Model.Markers {
  public interface IMarker {
    string Name { get; set; }
    int Id { get; }

    List<MarkerValue> MarkerValues { get; }

    MarkerValue AddMarkerValue(string name);

    void SetActiveValue(MarkerValue value);

    void RemoveValue(int valueId);

    MarkerValue ActiveMarkerValue { get; }
  }
}
