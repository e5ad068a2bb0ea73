using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// The catalog the project's rows refer to: it finds the records a row names when the row is read, and notes the
/// record a row holds when the row is written.
/// </summary>
public interface IProjectCatalog
{
    /// <summary>
    /// The catalog tables; their changes count as changes of the project.
    /// </summary>
    ImmutableArray<Type> Tables { get; }

    /// <summary>
    /// Finds the catalog record <paramref name="row"/> names and sets it on the row.
    /// </summary>
    void Resolve(object row);

    /// <summary>
    /// Notes in <paramref name="row"/> which catalog record it holds, before the row is saved.
    /// </summary>
    void Remember(object row);
}
