/*
 * Typed collection of data sources, built on the generic item adapter over a composite's children,
 * with no behaviour of its own.
 */
#region
using Prisarix.Studio.Tree;
#endregion

namespace Prisarix.Data
{
    internal class DataSourceCollection : ItemCollectionAdapter<DataSource, IDataSource>, IDataSourceCollection
    {
        #region Constructors

        public DataSourceCollection(IItemComposite itemComposite)
            : base(itemComposite)
        {
        }

        #endregion
    }
}
