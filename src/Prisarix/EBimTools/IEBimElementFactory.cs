using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.EBimTools;

/// <summary>
/// Фабрика элементов механизма формирования EBim-модели.
/// </summary>
/// <typeparam name="T"> Тип модели элемента. </typeparam>
public interface IEBimElementFactory<in T> : IEBimElementFactoryBase where T : IBuildingModelObject
{
    /// <summary>
    /// Добавить элемент.
    /// </summary>
    /// <param name="model"> Модель. </param>
    /// <param name="net"> Сеть. </param>
    /// <param name="modelBuilder"> Конструктор EBim-модели. </param>
    void AddElement(T model, IAcadNet net, EBimModelBuilder modelBuilder);
}
