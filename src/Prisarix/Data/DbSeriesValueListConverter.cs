/*
 * Supplies the distinct, non-empty DbSeries strings of a table's rows as a value list, narrowed by
 * a series filter; the one-parameter form uses a filter that admits every row.
 */
using System.Collections.Generic;
using Prisarix.Data.DbObjects;

namespace Prisarix.Data
{
    public class DbSeriesValueListConverter<TTable, TFilter> : DbValueListConverter<TTable, TFilter, string>
        where TTable : class, IDbSeriesProvider
        where TFilter : class, IDbSeriaObjectFilter<TTable>, new()
    {
        public override string GetValue(TTable dataObj)
        {
            return dataObj.DbSeries;
        }

        protected override void AddValue(TTable dataObj, List<string> list)
        {
            var src = dataObj.DbSeries;
            // Empty series are skipped and repeats are added once, so rows "A", "", "A", "B" give
            // "A", "B" before the base class sorts them.
            if (!string.IsNullOrEmpty(src) && !list.Contains(src))
                list.Add(src);
        }
    }
    public class DbSeriesValueListConverter<TTable> : DbSeriesValueListConverter<TTable, SeriesFakeFilter<TTable>>
        where TTable : class, IDbSeriesProvider
    { }
}
