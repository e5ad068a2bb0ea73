/*
 * Computes the faults of a fixed list of project checks once and then serves them per check. The
 * first FaultsOf call reads the project model through the reader, runs each check on it in Find,
 * and caches the resulting dictionary for every later call.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.AddIn.ProjectFiles;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.ASU.ProjectEditor.Shell.Checks;

namespace Prisarix.ASU.AddIn.Checks;

/// <summary>
/// Выполняет проверки по схеме на открытом ФС проекте.
/// </summary>
public sealed class AsuCheckRun
{
    private readonly IAsuProjectReader _project;
    private readonly ImmutableArray<ProjectCheck> _checks;
    private Dictionary<ProjectCheck, ImmutableArray<ProjectFault>>? _faults;

    public AsuCheckRun(IAsuProjectReader project, ImmutableArray<ProjectCheck> checks)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        _project = project;
        _checks = checks;
    }

    public ImmutableArray<ProjectFault> FaultsOf(ProjectCheck check)
    {
        Guard.ThrowIf.Argument.IsNull(check);
        // The empty dictionary is passed as the reader's none value; whichever dictionary comes
        // back is cached and is never refreshed.
        _faults ??= _project.Read(
            Find,
            new Dictionary<ProjectCheck, ImmutableArray<ProjectFault>>());
        return _faults.TryGetValue(check, out var faults)
            ? faults
            : ImmutableArray<ProjectFault>.Empty;
    }

    private Dictionary<ProjectCheck, ImmutableArray<ProjectFault>> Find(AsuProjectModel model)
    {
        var finder = AsuChecks.Over(CheckedProject.Of(model));
        // Duplicate checks in the list make ToDictionary throw, since each check becomes a key.
        return _checks.ToDictionary(
            check => check,
            check => finder.Find(check));
    }
}
