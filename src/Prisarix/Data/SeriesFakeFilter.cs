using Prisarix.Data.DbObjects;

namespace Prisarix.Data
{
    /// <summary>
    /// Series filter that accepts every object whatever the current object is; the one-parameter
    /// DbSeriesValueListConverter uses it as its default.
    /// </summary>
    public class SeriesFakeFilter<TObj>:IDbSeriaObjectFilter<TObj>
        where TObj : class, IDbSeriesProvider
    {
        public bool Filter(TObj obj, object currentObject)
        {
            return true;
        }
    }
}
