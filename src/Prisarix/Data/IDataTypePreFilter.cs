namespace Prisarix.Data
{
    /// <summary>
    /// Предварительный фильтр типа данных: скрывает в дереве базы объекты, которые ему не удовлетворяют.
    /// </summary>
    public interface IDataTypePreFilter
    {
        /// <summary>
        /// Возвращает true для объекта, который показывается.
        /// </summary>
        bool DataTypeFilter(object dbObj);
    }
}
