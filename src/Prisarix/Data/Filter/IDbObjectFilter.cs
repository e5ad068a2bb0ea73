/*
 * Contract for an object that returns its filter as a string.
 */
namespace Prisarix.Data.Filter
{
    public interface IDbObjectFilter
    {
        string GetFilter();
    }
}
