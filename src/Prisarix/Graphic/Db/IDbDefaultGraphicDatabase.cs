/*
 * Exposes a default-graphics data source, its default URL, and Open/Close calls.
 */
using Prisarix.Data;

namespace Prisarix.Graphic.Db
{
    public interface IDbDefaultGraphicDatabase
    {
        string DefaultUrl { get; }
        bool Open();
        void Close();
        IDataSource DataSource { get; }
    }
}
