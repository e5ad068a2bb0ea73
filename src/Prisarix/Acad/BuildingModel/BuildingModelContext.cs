namespace Prisarix.Acad.BuildingModel
{
    /// <summary>
    /// Контекст, в котором происходит загрузка и выполнение
    /// операций над моделью
    /// </summary>
    public sealed class BuildingModelContext
    {
        /// <summary>
        /// Settings for loading a model and running operations on it.
        /// </summary>
        public BuildingModelContext(bool mergeFittingsIntoSingleElement)
        {
            MergeFittingsIntoSingleElement = mergeFittingsIntoSingleElement;
        }

        /// <summary>
        /// Объединять фитинги в одиночный объект с одним и и тем же номером
        /// </summary>
        public bool MergeFittingsIntoSingleElement { get; }


        /// <summary>
        /// Контекст по умолчнию
        /// </summary>
        public static readonly BuildingModelContext Default = new BuildingModelContext(false);
    }
}
