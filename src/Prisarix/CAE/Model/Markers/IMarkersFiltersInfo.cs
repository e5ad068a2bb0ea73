using System;
using System.Collections.Generic;
using Prisarix.Kit.CheckableItem;

namespace Prisarix.CAE.Model.Markers {
  /// <summary>
  /// Содержит информацию о фильтрах по маркам, созданных пользователем
  /// </summary>
  public interface IMarkersFiltersInfo {

    /// <summary>
    /// Items for the filter editor; may be empty.
    /// </summary>
    List<ICheckableItem> GenerateEditorWrappers();

    event EventHandler FiltersChanged;

    /// <summary> Проверяет по текущим фильтрам, стоит ли показывать данный объект </summary>
    bool ShowObject(IMarkableObject markableObject);

    void SetMarkersToObject(IMarkableObject markableObject);
    void Save(string documentFileName);
    void Load(string documentFileName);
  }
}
