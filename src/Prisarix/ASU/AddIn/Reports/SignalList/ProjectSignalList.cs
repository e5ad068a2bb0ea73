/*
 * Reads the project model's signal list through the project reader, and passes an empty sheet as
 * the reader's fallback value.
 */
using Prisarix.ASU.AddIn.ProjectReading;
using Prisarix.Utils;
namespace Prisarix.ASU.AddIn.Reports.SignalList;

[Component]
public sealed class ProjectSignalList : IProjectSignalList
{
    private readonly IAsuProjectReader _project;

    public ProjectSignalList(IAsuProjectReader project)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        _project = project;
    }

    public SignalListSheet Collect()
    {
        return _project.Read(model => model.SignalList(), SignalListSheet.Empty);
    }
}
