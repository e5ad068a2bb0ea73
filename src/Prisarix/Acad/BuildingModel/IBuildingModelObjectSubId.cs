namespace Prisarix.Acad.BuildingModel
{
    /// <summary>
    /// Интерфейс предоставляет доступ к ID подобъекта объекта модели.
    /// </summary>
    public interface IBuildingModelObjectSubId
    {
        /// <summary>
        /// ID подобъекта
        /// </summary>
        int SubId { get; }
    }
}
