using System.Collections.Generic;

namespace Prisarix.Acad.BuildingModel
{
  /// <summary>
  /// Фабрика для разрешения 3д моделей изделий (возвращает набор объектов 3д модели)
  /// </summary>
  public interface IKitBuildingModelFactory
  {
    /// <summary>
    /// Разрешение моделей (получение моделей)
    /// </summary>
    List<IBuildingModelObject> Resolve(PrefabModelRequest request, BuildingModelContext context);
  }
}
