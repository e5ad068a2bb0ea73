/*
 * Reads the current ASU project and returns its embedded parts rows. If the reader does not
 * produce a result, the empty array passed to it is returned instead.
 */
using Prisarix.ASU.AddIn.ProjectReading;
using Prisarix.Common.Guard;
using Prisarix.CAE.Report;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

[Component]
public sealed class ProjectEmbeddedParts : IProjectEmbeddedParts
{
    private readonly IAsuProjectReader _project;
    public ProjectEmbeddedParts(IAsuProjectReader project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        _project = project;
    }
    public ImmutableArray<AsuEmbeddedPartsRecord> Collect()
    {
        return _project.Read(model => model.EmbeddedParts(), ImmutableArray<AsuEmbeddedPartsRecord>.Empty);
    }
}
