namespace Prisarix.Acad.BuildingModel
{
    /// <summary>Интерфейс объектов, которые исключаются при экспорте 3Д модели</summary>
    public interface IExcludedFromModelExport
    {
        /// <summary>Будет ли экспорт исключен</summary>
        bool ExcludeFromModelExport { get; }
    }
}
