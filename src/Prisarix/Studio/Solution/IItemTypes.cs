using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Besides ordinary collection access, the type indexer finds an entry by its data type.
    /// </summary>
    public interface IItemTypes<T> : IItemCollection<T> where T: class, IItemType
    {
        /// <summary>
        /// Возвращает тип документа, у которого задано свойство
        /// DataType как переданный фильтр.
        /// </summary>
        T this[System.Type type] {get;}
    }
}
