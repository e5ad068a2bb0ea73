using System;
using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>
/// A place modules are put into: a cabinet, for modules that stand by themselves, or a controller.
/// </summary>
public interface IModulePlace
{
    /// <summary>
    /// The catalog tables of the modules the place takes.
    /// </summary>
    ImmutableArray<Type> Tables { get; }

    /// <summary>
    /// Whether the place takes <paramref name="module"/>.
    /// </summary>
    bool Fits(DbOpsDevice module);

    /// <summary>
    /// Makes room for <paramref name="module"/> before it is added.
    /// </summary>
    void Prepare(DbOpsDevice module);

    /// <summary>
    /// Adds <paramref name="module"/> to the place and returns its row.
    /// </summary>
    DbAsuCabinetDevice Add(DbOpsDevice module);
}
