using System.Collections.Generic;

namespace Prisarix.Acad.BuildingModel
{
  /// <summary>
  /// Фабрика для генерации объектов модели
  /// </summary>
  public interface IBuildingModelObjectProvider
  {
    /// <summary>
    /// Генерация объектов модели
    /// </summary>
    List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context);
  }
}
