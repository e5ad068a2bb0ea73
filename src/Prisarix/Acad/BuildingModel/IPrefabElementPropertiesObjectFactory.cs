using Prisarix.Data;

namespace Prisarix.Acad.BuildingModel
{
    /// <summary>
    /// Фабрика объектов свойств для элементов 3д модели
    /// </summary>
    public interface IPrefabElementPropertiesObjectFactory
    {
        /// <summary>Создает объект свойств</summary>
        /// <param name="dbObject">3Д Объект модели, свойства которого необходимо получить</param>
        /// <param name="subId">Идентфикатор подобъекта</param>
        /// <returns>Объект - свойства</returns>
        object Create(IDbObject dbObject, int subId);
    }
}
