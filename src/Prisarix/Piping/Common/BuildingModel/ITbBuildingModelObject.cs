namespace Prisarix.Piping.Common.BuildingModel
{
    /// <summary>
    /// Объекты помещений и зон будут сворачиваться в приборы и участвовать в отчетностии.
    /// </summary>
    public interface ITbBuildingModelObject
    {
        /// <summary>
        /// Показывает является ли прибором из дизайна ВК, в отличии от строени объектов зданий в модели воды.
        /// </summary>
        bool IsFixture { get; set; }
    }
}
