using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.EBimTools;

/// <summary>
/// Фабрика объекта EBim.
/// </summary>
public interface IEBimObjectFactory
{
    /// <summary>
    /// Создать объект EBim.
    /// </summary>
    /// <param name="buildingModelObject"> Модель объекта. </param>
    /// <param name="net"> Коммуникационная сеть. </param>
    /// <param name="modelBuilder"> Конструктор EBim-модели. </param>
    void Create(IBuildingModelObject buildingModelObject, IAcadNet net, EBimModelBuilder modelBuilder);
}
