/*
 * Supplies the structural scheme's sections by reading them through the project reader given at
 * construction, passing an empty array as the default value to that read.
 */
using Prisarix.ASU.AddIn.ProjectReading;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.Utils;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

[Component]
public sealed class ProjectStructuralScheme : IProjectStructuralScheme
{
    private readonly IAsuProjectReader _project;
    public ProjectStructuralScheme(IAsuProjectReader project)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        _project = project;
    }

    public ImmutableArray<StructuralSection> Collect() =>
        _project.Read(StructuralSchemeContent.Sections, ImmutableArray<StructuralSection>.Empty)!;
}
