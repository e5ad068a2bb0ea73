/*
 * Contract that takes one data object and returns the exported object.
 */
namespace Prisarix.Data
{
    public interface IDataBaseExporter
    {
        IDataObject Export( IDataObject dataObject );
    }
}
