using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Studio.Solution;

namespace Prisarix.CAE.AiTools;

/// <summary>
/// What the tools of the product read and write: the open project, its
/// database and the catalogs of the databases open in evviVel
/// </summary>
public sealed class ProjectContext
{
    /// <summary>Creates the context of the open project</summary>
    /// <param name="project">Open project of evviVel</param>
    /// <param name="database">Database of the open project</param>
    /// <param name="catalog">Every database open in evviVel, the project's first</param>
    /// <param name="product">Title of the product together with its version</param>
    public ProjectContext(
        IProject project,
        IDataSource database,
        ICatalog catalog,
        string product)
    {
        // Every part is required: a context always has a project, a database, a catalog and a
        // product title, and the tools read them with no null checks.
        Project = project.ThrowIfNull();
        Database = database.ThrowIfNull();
        Catalog = catalog.ThrowIfNull();
        Product = product.ThrowIfNull();
    }

    /// <summary>Open project of evviVel</summary>
    public IProject Project { get; }

    /// <summary>Database of the open project</summary>
    public IDataSource Database { get; }

    /// <summary>
    /// Every database open in evviVel, the project's first, and the way to
    /// any record in them
    /// </summary>
    public ICatalog Catalog { get; }

    /// <summary>Title of the product together with its version</summary>
    public string Product { get; }
}
