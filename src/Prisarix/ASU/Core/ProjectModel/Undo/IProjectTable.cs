using System;
using Prisarix.ASU.Core.ProjectModel.Store;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

/// <summary>
/// One project table, as the undo journal sees it: read every row of a kind out of the
/// store and a putter that lays one back.
/// </summary>
internal interface IProjectTable
{
    Type Type { get; }

    /// <summary>
    /// Copies every row of this table's kind from the store into rows.
    /// </summary>
    void ReadInto(IAsuProjectStore store, ProjectRows rows);

    /// <returns><see langword="false"/> to drop the row.</returns>
    bool Put(IRestorableAsuProjectStore store, int id, RowImage image, ProjectRows rows);
}
