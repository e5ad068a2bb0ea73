/*
 * Builds the checks-window tree from the project check groups, with one parent node per group and
 * one child per check. Each GetChecks call creates one AsuCheckRun over all checks of all groups
 * and shares it among the children. As a result, the project is read and checked once for the
 * whole tree, when the first child asks for its faults.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.ProjectFiles;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.CAE.ChecksLib;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Checks;

/// <summary>
/// Проверки по схеме проекта для окна проверок.
/// </summary>
[Component]
public sealed class AsuProjectChecks : IProjectCheckGroup
{
    private readonly IAsuProjectReader _project;

    public AsuProjectChecks(IAsuProjectReader project)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        _project = project;
    }

    public IEnumerable<CaeBaseCheck> GetChecks(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        var run = new AsuCheckRun(
            _project,
            AsuChecks.Groups.SelectMany(
                group => group.Checks).ToImmutableArray()
            );
        return ImmutableArray.ToImmutableArray(
            AsuChecks.Groups.Select(
                group => Group(net, run, group)));
    }

    private static CaeBaseCheck Group(
        IAcadNet net,
        AsuCheckRun run,
        ProjectCheckGroup group)
    {
        // The group node is a plain CaeBaseCheck that serves as the container for its children.
        CaeBaseCheck check = new(net)
        {
            Text = group.Title,
            NameOfCheck = group.Description
        };
        foreach (var item in group.Checks)
        {
            check.Children.Add(new AsuProjectCheck(net, run, item));
        }
        return check;
    }
}
