namespace Prisarix.Acad.BuildingModel
{
    /// <summary>
    /// Интерфейс для создания представления объектов построений
    /// </summary>
    public interface IBuildingModelObjectViewCreator
    {
        /// <summary>Создает представление объекта</summary>
        /// <param name="net">Сеть</param>
        /// <param name="modelObject">Объект, представление которого необходимо создать</param>
        /// <returns>Объект - представление</returns>
        IBuildingModelObjectView ProvideView(IAcadNet net, IBuildingModelObject modelObject);
    }
}
