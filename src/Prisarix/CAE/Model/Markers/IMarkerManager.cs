/*
 * Creates and removes markers and their values by id, saves and loads them per directory, and
 * applies the active markers to an object.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Model.Markers {
  public interface IMarkerManager {
    IEnumerable<IMarker> Markers { get; }
    IMarker CreateNewMarker();
    MarkerValue CreateNewMarkerValue(int id);

    void RemoveMarker(int id);

    void RemoveMarkerValue(int id, int valueId);

    void SaveAtDirectory(string path);

    void LoadFromDirectory(string path);

    void SetActiveMarkersToObject(IMarkableObject obj);

    void ClearMarkers();
  }
}
