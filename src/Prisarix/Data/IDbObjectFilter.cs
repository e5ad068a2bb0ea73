/*
 * Generic filter over T that also receives the current object; contravariant in T.
 */
using Prisarix.Data.DataModel;

namespace Prisarix.Data
{
    public interface IDbObjectFilter<in T>
    {
        bool Filter( T obj, object currentObject );
    }
}
