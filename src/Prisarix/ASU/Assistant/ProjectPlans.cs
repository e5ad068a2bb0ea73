using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// Plans of the model, found by the name the user gives.
/// </summary>
internal static class ProjectPlans
{
    private const int MaxHints = 20;

    private const string NoPlan = "The project has no plan: give a level one with add_plan";

    /// <summary>Every plan of the model that has a level and a sheet of the scheme, with the name of its sheet.</summary>
    /// <param name="model">The model of the open project.</param>
    /// <param name="plans">The plans of the scheme.</param>
    public static ImmutableArray<NamedPlan> All(AsuProjectModel model, ICadPlans plans)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(plans);

        // A lookup, not a dictionary: several sheets may share a PaperId, and the first name is
        // taken.
        var names = plans.Sheets().ToLookup(sheet => sheet.PaperId, sheet => sheet.Name);
        var by = ImmutableArray.CreateBuilder<NamedPlan>();

        foreach (var plan in model.Spatial.Plans.All)
        {
            // Plans without a level are left out, and so are plans whose sheet the scheme does not
            // list.
            if (plan.Level is not { } level)
            {
                continue;
            }

            if (names[plan.PaperId].FirstOrDefault() is { } name)
            {
                by.Add(new NamedPlan(plan, level, name));
            }
        }

        return by.ToImmutable();
    }

    /// <summary>The plan named by the user; without a name - the only plan of the model.</summary>
    /// <param name="model">The model of the open project.</param>
    /// <param name="plans">The plans of the scheme.</param>
    /// <param name="name">The name of the plan, or the name of its level and the plan; empty - the only plan.</param>
    /// <exception cref="ToolFailure">The name is no plan's, or the model has no plan, or several.</exception>
    public static NamedPlan Find(AsuProjectModel model, ICadPlans plans, string? name)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(plans);

        var all = All(model, plans);

        if (all.IsEmpty)
        {
            // Checked first, so an empty project reports the missing plan whatever name was given.
            throw new ToolFailure("refused", NoPlan);
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            return all.Length == 1
                ? all[0]
                : throw new ToolFailure(
                    "ambiguous",
                    "The project has several plans: ask the user which one to take and give its name as plan",
                    Hints(all));
        }

        var wanted = name.Trim();
        // The name is compared with the sheet name, ignoring case under the current culture.
        var named = all.Where(plan => string.Equals(plan.Name, wanted, StringComparison.CurrentCultureIgnoreCase)).ToImmutableArray();

        // No single plan has that name: try the title with its level.
        if (named.Length != 1)
        {
            // The titled form is tried only when the plain name gives no single plan, and it
            // replaces it only on a single match; otherwise the plain-name result decides.
            var titled = all.Where(plan => string.Equals(plan.Titled, wanted, StringComparison.CurrentCultureIgnoreCase)).ToImmutableArray();

            if (titled.Length == 1)
            {
                named = titled;
            }
        }

        return named.Length switch
        {
            1 => named[0],
            0 => throw new ToolFailure("not_found", $"No plan is named '{wanted}': get_location gives the plans of every level", Hints(all)),
            _ => throw new ToolFailure("ambiguous", $"Several plans are named '{wanted}'", Hints(named)),
        };
    }

    private static ImmutableArray<string> Hints(ImmutableArray<NamedPlan> plans) =>
        [..plans.Select(plan => plan.Titled).Take(MaxHints)];
}
