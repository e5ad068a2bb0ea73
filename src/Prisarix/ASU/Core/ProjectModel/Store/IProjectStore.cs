using System;
using System.Collections.Immutable;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// The project's tables, read and written row type by row type; the tables are those of <see cref="Schema"/>.
/// </summary>
public interface IProjectStore
{
    /// <summary>
    /// Raised when a table of the project changed.
    /// </summary>
    event EventHandler Changed;

    /// <summary>
    /// The project's tables, one a row type.
    /// </summary>
    ProjectSchema Schema { get; }

    /// <summary>
    /// Grows with every change of a watched table.
    /// </summary>
    int Version { get; }

    /// <summary>
    /// The rows of the table of <typeparamref name="TRow"/>.
    /// </summary>
    ImmutableArray<TRow> Rows<TRow>() where TRow : class, IDbIdProvider;

    /// <summary>
    /// Adds a new row, hands it to <paramref name="fill"/>, saves it and returns it.
    /// </summary>
    TRow Add<TRow>(Action<TRow> fill) where TRow : class, IDbIdProvider;

    /// <summary>
    /// Adds a row again under the id <paramref name="id"/> it had, filled by <paramref name="fill"/>.
    /// </summary>
    TRow Restore<TRow>(int id, Action<TRow> fill) where TRow : class, IDbIdProvider;

    /// <summary>
    /// Writes back the changes of a row already in its table.
    /// </summary>
    void Save<TRow>(TRow row) where TRow : class, IDbIdProvider;

    /// <summary>
    /// Removes the row; the result tells whether it was removed.
    /// </summary>
    bool Remove<TRow>(TRow row) where TRow : class, IDbIdProvider;

    /// <summary>
    /// The title of the table <paramref name="row"/> belongs to.
    /// </summary>
    string TableTitleOf(IDbObject row);
}
