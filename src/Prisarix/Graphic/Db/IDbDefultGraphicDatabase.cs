/*
 * Contract for opening, closing and exposing the default graphic data source.
 */
using Prisarix.Data;
using Prisarix.Studio.Tree;

namespace Prisarix.Graphic.Db;

public interface IDbDefultGraphicDatabase 
{
    string DefaultUrl { get; }
    bool Open();
    void Close();
    IDataSource DataSource { get; }
}
