/*
 * Contract for an object that carries markers as integer lists and reads, sets or copies marker
 * values.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Model.Markers {
  public interface IMarkableObject {
    List<int> Markers { get; }

    List<int> MarkersValues { get; }

    MarkerValue GetMarkerValue(IMarker marker);

    void SetMarkerValue(IMarker marker, MarkerValue activeMarkerValue);
    void CopyMarkersFromObjectIfEmpty(IMarkableObject otherObject);
  }
}
