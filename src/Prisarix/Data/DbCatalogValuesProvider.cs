/*
 * Supplies the choices for the database catalog editor: the distinct, non-blank DbCatalog values
 * of all records in the loader's database list, in sorted order.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data.DataBaseMager;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Data
{
    internal sealed class DbCatalogValuesProvider<T> : ValueListConverterNonExclusive<T, string> where T : class
    {
        #region Fields

        private readonly IGlbDbLoader _glbDbLoader;

        #endregion Fields

        #region Constructors

        public DbCatalogValuesProvider()
        {
            _glbDbLoader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
        }

        #endregion Constructors

        #region Methods

        protected override List<string> GetValues(T curItem)
        {
            var values = new List<string>();

            // Null items are skipped, and duplicates are found by exact, case-sensitive string
            // equality. Example: catalogs "B", "A", "B" and "" give "A", "B" after the sort.
            foreach (DataBaseInfoRecord item in _glbDbLoader.DBComposite.DbList)
            {
                if (item != null && !values.Contains(item.DbCatalog) && !string.IsNullOrWhiteSpace(item.DbCatalog))
                    values.Add(item.DbCatalog);
            }
            
            CollectionUtills.InsertionSort(values);
            return values;
        }

        #endregion Methods
    }
}
