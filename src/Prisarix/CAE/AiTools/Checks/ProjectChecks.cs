/*
 * Runs every check group against a freshly loaded net and gathers the faults into one
 * RunChecksView. Run loads the net, passes it to each load handler, then builds and runs the
 * checks. A check that throws is reported as one fault carrying the exception message, and its
 * children are not visited. A check that completes has its own and its children's error lists
 * flattened depth-first, parent before children. Each view keeps its full error count but at most
 * MaxMessages messages, and the total is the sum of those counts.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.CAE.ChecksLib;
using Prisarix.Utils;

namespace Prisarix.CAE.AiTools.Checks;

/// <summary>Runs the project checks on a newly loaded net and gathers their faults.</summary>

[Component]
public sealed class ProjectChecks : IProjectChecks
{
    /// <summary>
    /// Caps only the messages kept per view; a check with 25 errors shows Errors = 25 and 10
    /// messages.
    /// </summary>
    public const int MaxMessages = 10;

    readonly IAcadNetFactory _nets;
    readonly ImmutableArray<IProjectCheckGroup> _groups;
    readonly ImmutableArray<IProjectCheckOnNetLoadHandler> _loaded;

    public ProjectChecks(
        IAcadNetFactory nets,
        IReadOnlyList<IProjectCheckGroup> groups,
        IReadOnlyList<IProjectCheckOnNetLoadHandler> loaded)
    {
        Guard.ThrowIf.Argument.IsNull(nets, nameof(nets));
        Guard.ThrowIf.Argument.IsNull(groups, nameof(groups));
        Guard.ThrowIf.Argument.IsNull(loaded, nameof(loaded));

        _nets = nets;
        _groups = groups.ToImmutableArray();
        _loaded = loaded.ToImmutableArray();
    }

    public RunChecksView Run()
    {
        var net = _nets.NewNet();
        // Loading must come first, because both the handlers and GetChecks receive this net.
        net.Load();

        foreach (var handler in _loaded)
            handler.NetLoaded(net);

        var views = ImmutableArray.CreateBuilder<CheckView>();

        // Checks are built group by group from the already loaded and handled net.
        foreach (var check in _groups.SelectMany(group => group.GetChecks(net)))
        {
            try
            {
                check.DoCheck();
            }
            catch (Exception ex)
            {
                // The throwing check counts as exactly one error; continue skips AddFaults, so its
                // children are never visited.
                views.Add(new CheckView(NameOf(check), 1, [ex.Message]));
                continue;
            }

            AddFaults(check, views);
        }

        var checks = views.ToImmutable();

        // For example, one throwing check (1) and one with 25 errors give a total of 26.
        return new RunChecksView(checks.Sum(check => check.Errors), checks);
    }

    /// <summary>
    /// A check with an empty error list adds no view, but its children are still walked.
    /// </summary>
    static void AddFaults(CaeBaseCheck check, ImmutableArray<CheckView>.Builder views)
    {
        if (check.ErrorList.Count > 0)
            views.Add(new CheckView(
                NameOf(check),
                check.ErrorList.Count,
                check.ErrorList.Take(MaxMessages).Select(error => error.ErrorMsg).ToImmutableArray()));

        foreach (var child in check.GetChildren<CaeBaseCheck>())
            AddFaults(child, views);
    }

    /// <summary>The label the reader sees first: the text, else what the check does.</summary>

    static string NameOf(CaeBaseCheck check)
        => string.IsNullOrEmpty(check.Text) ? check.NameOfCheck : check.Text;
}
