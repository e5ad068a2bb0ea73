/*
 * Collects the project's specification groups through the project reader, and hands the caller's
 * cable span length lookup to the model. An empty array serves as the reader's fallback value.
 */
using Prisarix.ASU.AddIn.ProjectReading;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils;
using System;
using System.Collections.Immutable;
namespace Prisarix.ASU.AddIn.Reports.Specification;

[Component]
public sealed class ProjectEquipment : IProjectEquipment
{
    private readonly IAsuProjectReader _project;

    public ProjectEquipment(IAsuProjectReader project)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        _project = project;
    }

    /// <summary>
    /// A null delegate throws; a lookup that returns null for a span leaves that span out of the
    /// cable totals.
    /// </summary>
    public ImmutableArray<SpecificationGroup> Collect(Func<CableSpanKey, SpanLength?> lengths)
    {
        Guard.ThrowIf.Argument.IsNull(lengths);
        return _project.Read(model => model.SpecificationGroups(lengths), ImmutableArray<SpecificationGroup>.Empty);
    }
}
