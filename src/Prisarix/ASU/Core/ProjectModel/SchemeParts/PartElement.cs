using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.SchemeParts;

/// <summary>
/// Часть системы с указанными в ней приборами — клеммные подсхемы которых рисуются на схеме части.
/// </summary>
/// <param name="Element">Часть системы.</param>
/// <param name="Nodes">Приборы в части.</param>
public readonly record struct PartElement(
    DbAsuSystemElement Element,
    ImmutableArray<DbAsuNodeInstance> Nodes);
