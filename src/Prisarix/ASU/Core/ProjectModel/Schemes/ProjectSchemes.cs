/*
 * Keeps the project's scheme rows, each linking a scheme part key to the paper the scheme is drawn
 * on. Every lookup rereads the store through All, ordered by DbId, so the lowest DbId wins when a
 * part has several rows. Bind keeps only that row, and RemoveGone drops rows whose paper no longer
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Schemes;

public sealed class ProjectSchemes
{
    private readonly IProjectStore _store;

    internal ProjectSchemes(IProjectStore store)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        _store = store;
    }

    private ImmutableArray<DbAsuScheme> All =>
        _store.Rows<DbAsuScheme>()
            .OrderBy(scheme => scheme.DbId)
            .ToImmutableArray();

    public DbAsuScheme? Of(SchemePartKey part) =>
        All.FirstOrDefault(scheme => SchemePartKey.Of(scheme) == part);

    public DbAsuScheme? OfPaper(int paperId) =>
        All.FirstOrDefault(scheme => scheme.PaperId == paperId);

    public DbAsuScheme Bind(SchemePartKey part, int paperId)
    {
        List<DbAsuScheme> existing = [.. All.Where(scheme => SchemePartKey.Of(scheme) == part)];
        if (existing.Count == 0)
        {
            return _store.Add<DbAsuScheme>(scheme =>
            {
                scheme.PaperId = paperId;
                scheme.PartKind = part.Kind;
                scheme.PartId = part.Id;
            });
        }

        // Every row for this part after the lowest-DbId one is removed, so afterwards the part
        // maps to a single row.
        foreach (DbAsuScheme stale in existing.Skip(1))
        {
            _store.Remove(stale);
        }

        DbAsuScheme bound = existing[0];
        // An existing row is saved only when its paper actually changes. A new row gets all three
        // fields from Add.
        if (bound.PaperId != paperId)
        {
            bound.PaperId = paperId;
            _store.Save(bound);
        }

        return bound;
    }

    public void RemoveGone(Func<int, bool> paperExists)
    {
        Guard.ThrowIf.Argument.IsNull(paperExists);
        foreach (DbAsuScheme scheme in All.Where(scheme => !paperExists(scheme.PaperId)))
        {
            _store.Remove(scheme);
        }
    }
}
