/*
 * Builds the list of candidate values for a property from the rows of table TTable that are
 * reachable through the edited object's data source. GetFilteredObjects goes from the object to
 * its data source, then to the typed source for TTable, and keeps the rows that TFilter accepts
 * for that object. GetValues collects values from those rows through AddValue and sorts them,
 * while GetDependentObjects returns the rows whose GetValue equals a given value. Subclasses
 * define what a row's value is; the two-parameter form uses a filter that keeps every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.Data
{
    public abstract class DbValueListConverter<TTable, TFilter, TRet> 
        : DbValueListConverterBase<TRet>, IDbPrimitiveGroupFieldConverter
        where TTable : class
        where TFilter : class, IDbObjectFilter<TTable>, new()
    {
        /// <summary>
        /// One filter instance is created per converter and reused for every lookup.
        /// </summary>
        private readonly TFilter _filter;
        protected DbValueListConverter()
        {
            _filter = new TFilter();
        }

        public abstract TRet GetValue(TTable dataObj);
        protected abstract void AddValue(TTable dataObj, List<TRet> list);

        /// <summary>
        /// If the object is not a data source provider, or its data source or typed source is null,
        /// the result is an empty list rather than an error.
        /// </summary>
        private IEnumerable<IDataObject> GetFilteredObjects(object curObject)
        {
            List<IDataObject> ret = new List<IDataObject>();
            var dataSourceInstance = curObject as IDataSourceProvider;
            if (dataSourceInstance is null)
                return ret;

            var dataSource = dataSourceInstance.DataSource;
            if (ReferenceEquals(dataSource, null))
                return ret;

            var dataObjects = dataSource.DataTypedSources[typeof(TTable)];
            if (ReferenceEquals(dataObjects, null))
                return ret;

            foreach (IDataObject item in dataObjects.DataObjects)
            {
                // Rows whose object is not a TTable are skipped before the filter is consulted.
                if (item.Object is TTable obj && _filter.Filter(obj, curObject))
                    ret.Add(item);
            }

            return ret;
        }

        public IEnumerable<IDataObject> GetDependentObjects(object curObject, object value)
        {
            var dataObjects = GetFilteredObjects(curObject);
            // A row whose GetValue returns null matches only a null value.
            return dataObjects.Where(obj => Equals(GetValue(obj.Object as TTable), value));
        }

        protected override List<TRet> GetValues(object curObj)
        {
            var dataObjects = GetFilteredObjects(curObj).ToList();

            var vals = new List<TRet>();
            dataObjects.ForEach(dataObj =>
                {
                    var obj = dataObj.Object as TTable;
                    AddValue(obj, vals);
                }
            );

            // AddValue decides which values enter the list and whether duplicates are kept; this
            // step only sets their order.
            CollectionUtills.InsertionSort(vals);
            return vals;
        }
    }

    public abstract class DbValueListConverter<TTable, TRet> : DbValueListConverter<TTable, FakeFilter<TTable>, TRet>
        where TTable : class
    { }
}
