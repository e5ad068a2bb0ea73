/*
 * Assigns graphics to a user database from the application's default graphic database.
 * CanAssignGraphic and AssignGraphic build that default database for the data source's assembly.
 * AssignGraphic then calls Convert with a provider that writes through a DataBaseExporter. Convert
 * cancels when the target is the default database itself, opens the default database, lets the
 * provider assign the graphics, and closes the database again.
 */
using System;
using Prisarix.Data;
using static Prisarix.Data.AddIn;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db;

/// <summary>
/// Класс позволяет работать с графическими образцами в базе данных
/// </summary>
[Component]
public class DbSourceAutoAssignGraphic : IDbSourceAutoAssignGraphic
{
    /// <summary>
    /// One strategy provider is shared by every AssignGraphic call on this instance.
    /// </summary>
    private readonly DbDefaultGraphicConvertStrategyProvider _strategyProvider = new();

    /// <inheritdoc />
    public bool CanAssignGraphic(IDataSource dataSource)
    {
        Guard.ThrowIf.Argument.IsNull(dataSource);
        var defDb = new DbDefaultGraphicDatabase(Prisarix.Data.AddIn.DataBase, Prisarix.Data.AddIn.DataModel, dataSource.DataSource.DataAssembly);
        return !IsDefaultDatabase(dataSource, defDb);
    }

    /// <inheritdoc />
    public DbAutoAssignGraphicResult AssignGraphic(IDataSource dataSource, bool includeTablesWithoutDefaults)
    {
        Guard.ThrowIf.Argument.IsNull(dataSource);
        var defDb = new DbDefaultGraphicDatabase(Prisarix.Data.AddIn.DataBase, Prisarix.Data.AddIn.DataModel, dataSource.DataSource.DataAssembly);
        var setter = new DbDefaultGraphicProviderForDatabase(_strategyProvider, new DataBaseExporter(dataSource));
        return Convert(dataSource.DataSource, defDb, setter, includeTablesWithoutDefaults);
    }

    /// <inheritdoc />
    public DbAutoAssignGraphicResult Convert(IDataSource dataSource, IDbDefaultGraphicDatabase defDb, IDbDefaultGraphicProviderForDatabase defGraphicSetter,
        bool includeTablesWithoutDefaults)
    {
        Guard.ThrowIf.Argument.IsNull(dataSource);
        Guard.ThrowIf.Argument.IsNull(defDb);
        Guard.ThrowIf.Argument.IsNull(defGraphicSetter);

        // Assigning from the default database into itself is cancelled rather than reported as an
        // error.
        if (IsDefaultDatabase(dataSource, defDb))
            return new DbAutoAssignGraphicResult(DbAutoAssignGraphicStatus.Cancel);

        if (!defDb.Open())
            return new DbAutoAssignGraphicResult(DbAutoAssignGraphicStatus.DefaultDatabaseOpenError);
        try
        {
            return defGraphicSetter.SetDefaultGraphic(defDb.DataSource, dataSource, includeTablesWithoutDefaults);
        }
        finally
        {
            // Runs even when SetDefaultGraphic throws, and is reached only after a successful
            // Open.
            defDb.Close();
        }
    }

    /// <summary>
    /// Compares the exact ordinal text, so paths that differ only in case or separators count as
    /// different databases.
    /// </summary>
    private static bool IsDefaultDatabase(IDataSource dataSource, IDbDefaultGraphicDatabase defDb)
        => string.Equals(defDb.DefaultUrl, dataSource.Path, StringComparison.Ordinal);
}
