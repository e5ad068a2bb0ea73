using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// A table of the project: its row type, how its rows are read, restored and removed through an
/// <see cref="IProjectStore"/>, and which rows each of its rows goes with.
/// </summary>
public interface IProjectTable
{
    /// <summary>
    /// The type of the table's rows.
    /// </summary>
    Type Type { get; }

    /// <summary>
    /// The key of <paramref name="row"/>, a row of this table.
    /// </summary>
    ProjectRowKey KeyOf(object row);

    /// <summary>
    /// A new row of this table, not yet stored.
    /// </summary>
    object Create();

    /// <summary>
    /// The table's rows in <paramref name="store"/>.
    /// </summary>
    ImmutableArray<object> RowsOf(IProjectStore store);

    /// <summary>
    /// Brings the row <paramref name="id"/> to <paramref name="image"/>: a null image removes the row, a row that is
    /// missing is restored; false when nothing could be done.
    /// </summary>
    bool Put(IProjectStore store, int id, RowImage? image, ProjectRows rows);

    /// <summary>
    /// The keys of the rows <paramref name="row"/> goes with.
    /// </summary>
    ImmutableArray<ProjectRowKey> ParentsOf(object row);

    /// <summary>
    /// The keys of the rows <paramref name="row"/> is detached from, rather than removed with.
    /// </summary>
    ImmutableArray<ProjectRowKey> DetachesFrom(object row);

    /// <summary>
    /// Detaches <paramref name="row"/> from its row <paramref name="parent"/>.
    /// </summary>
    void Detach(IProjectStore store, object row, ProjectRowKey parent);

    /// <summary>
    /// Removes <paramref name="row"/>; false when it was not removed.
    /// </summary>
    bool Remove(IProjectStore store, object row);
}
