/*
 * Typed collection of data types that adds lookup by the System.Type each table describes.
 */
using System;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    internal class DataTypeCollection : ItemCollectionAdapter<DataType, IDataType>, IDataTypeCollection
    {
        #region Constructors

        #region Constructors

        public DataTypeCollection(IItemComposite itemComposite):base(itemComposite)
        {
        }
        #endregion
        #endregion
        #region Properties

        #region Index

        /// <summary>
        /// Scans items in order and returns the first whose Type equals the argument, or null when
        /// none matches, so each lookup takes time linear in the collection size.
        /// </summary>
        public IDataType this[Type type]
        {
            get
            {
                foreach (var dataType in this)
                {
                    if (dataType.Type == type)
                        return dataType;
                }
                return null;
            }
        }
        #endregion
        #endregion
    }
}
