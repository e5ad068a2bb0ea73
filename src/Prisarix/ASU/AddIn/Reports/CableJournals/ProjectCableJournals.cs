/*
 * Supplies the sheet tree of a cable journal for the current project. Collect loads a fresh net
 * and counts cable routes on it. It then reads the project model and builds the sheets, with the
 * routes' lengths as the span length lookup.
 */
using Prisarix.Acad.Net;
using Prisarix.ASU.AddIn.Cables;
using Prisarix.ASU.AddIn.ProjectReading;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports.CableJournals;

public interface IProjectCableJournals
{
    CableJournalSheet Collect(CableJournal journal);
}

[Component]
public sealed class ProjectCableJournals : IProjectCableJournals
{
    private readonly IAsuProjectReader _project;
    private readonly IAcadNetFactory _nets;
    private readonly IProjectCableCount _count;

    public ProjectCableJournals(
        [Argument(typeof(IAsuProjectReader))] IAsuProjectReader project,
        [Argument(typeof(IAcadNetFactory))] IAcadNetFactory nets,
        [Argument(typeof(IProjectCableCount))] IProjectCableCount count)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(nets);
        Guard.ThrowIf.Argument.IsNull(count);
        _project = project;
        _nets = nets;
        _count = count;
    }

    public CableJournalSheet Collect(CableJournal journal)
    {
        Guard.ThrowIf.Argument.IsNull(journal);
        // The net is loaded and counted before the project is read, so the routes are already
        // counted when the sheets look up span lengths.
        var net = _nets.NewNet();
        net.Load();
        var routes = _count.Count(net).Routes;
        // Routes are counted over the whole net, whichever journal is asked for.
        return _project.Read(model => CableJournalSheets.Of(model, journal, routes.LengthOf), CableJournalSheet.Empty);
    }
}
