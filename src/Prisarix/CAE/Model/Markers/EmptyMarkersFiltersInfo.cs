/*
 * Filter set with no filters: it shows every object, and applying markers empties the object's
 * marker list. Saving and loading do nothing, and it produces no editor items.
 */
using Prisarix.Kit.CheckableItem;

namespace Prisarix.CAE.Model.Markers {
  public sealed class EmptyMarkersFiltersInfo : IMarkersFiltersInfo {
    public event System.EventHandler FiltersChanged;
    public bool ShowObject(IMarkableObject markableObject) {
      return true;
    }

    public void SetMarkersToObject(IMarkableObject markableObject) {
      // Objects whose Markers is null are left untouched.
      markableObject.Markers?.Clear();
    }

    public void Save(string documentFileName) {
    }

    public void Load(string documentFileName) {
    }

    private void OnFiltersChanged() {
      FiltersChanged?.Invoke(this, System.EventArgs.Empty);
    }
    
    public System.Collections.Generic.List<ICheckableItem> GenerateEditorWrappers() {
      return new System.Collections.Generic.List<ICheckableItem>();
    }
  }
}
