/*
 * Typed child collection, created by DataBase, that holds DataDomain items, exposes them as
 * IDataDomain and adds nothing to the adapter.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    internal class DataDomainCollection : ItemCollectionAdapter<DataDomain, IDataDomain>,
                                   IDataDomainCollection
    {
        #region [ Конструктор ]
        /// <summary>
        /// Создает семейство доменов данных
        /// </summary>
        /// <param name="itemComposite">Родительский <see cref="IItemComposite"/></param>
        public DataDomainCollection(IItemComposite itemComposite)
            : base(itemComposite)
        {
        }
        #endregion
    }
}
