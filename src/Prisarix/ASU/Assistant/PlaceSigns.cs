using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// Signs chosen for placements:
/// where the catalog lets a kind of device stand with several UGO,
/// the user's choice is asked, not taken for the first one found.
/// </summary>
internal static class PlaceSigns
{
    private const int MaxHints = 20;

    private const int MaxNamed = 10;

    /// <summary>
    /// The sign of every device of the placements, by their order.
    /// <paramref name="picked"/> gives the UGO the user chose for several of the devices:
    /// one name, for those placements.
    /// Throws <see cref="ToolFailure"/> ("ambiguous") while some of the devices have several UGO
    /// and nothing chose them.
    /// </summary>
    /// <param name="model">The model of the open project.</param>
    /// <param name="plans">The plans of the scheme.</param>
    /// <param name="placing">The placements.</param>
    /// <param name="picked">The UGO chosen for several of the devices, by name.</param>
    public static ImmutableArray<string?> Of(
        AsuProjectModel model,
        ICadPlans plans,
        ImmutableArray<IAsuPlaceable> placing,
        ImmutableArray<string> picked)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(plans);

        // Each distinct kind is looked up once; placeables without a kind add no entry, and a
        // repeated kind would throw in ToDictionary, so Distinct is needed.
        var ofType = placing
            .Select(placeable => placeable.SignType)
            .OfType<int>()
            .Distinct()
            .ToDictionary(type => type, plans.SignsOf);
        // Names are resolved before the loop, so a name matching no kind fails even when nothing
        // is ambiguous.
        var by = Chosen(ofType, picked);

        var builder = ImmutableArray.CreateBuilder<string?>(placing.Length);
        var several = new Dictionary<int, List<string>>();

        foreach (var placeable in placing)
        {
            // The user chose the UGO for this kind of device.
            if (placeable.SignType is { } chosen && by.TryGetValue(chosen, out var onScheme))
            {
                builder.Add(onScheme);
                continue;
            }

            // The dictionary indexing below assumes this kind is one of the SignType values
            // gathered above; any other kind throws KeyNotFoundException.
            var type = model.Spatial.Places.SignTypeToChoose(placeable.Key);

            if (type is not { } hasType)
            {
                // A null entry keeps the result aligned with placing, so the builder can still be
                // moved at exactly placing.Length.
                builder.Add(null);
            }
            else if (ofType[hasType].Length < 2)
            {
                // one sign or none: nothing to choose
                builder.Add(ofType[hasType].FirstOrDefault() ?? string.Empty);
            }
            else
            {
                if (!several.TryGetValue(hasType, out var devices))
                {
                    // Labels are grouped by kind, so the failure lists one line per kind, not one
                    // per device.
                    devices = [];
                    several.Add(hasType, devices);
                }

                devices.Add(placeable.Label);
                builder.Add(null);
            }
        }

        // All ambiguous kinds are gathered before throwing, so the user answers every choice at
        // once.
        if (several.Count > 0)
        {
            throw new ToolFailure(
                "ambiguous",
                "The base has several UGO for some of them: ask the user which to take and give it in signs",
                [..several.Select(pair => $"{Named(pair.Value)}: {string.Join(" | ", ofType[pair.Key])}")]);
        }

        // MoveToImmutable needs the count to equal the capacity; every branch above adds exactly
        // one entry per placeable.
        return builder.MoveToImmutable();
    }

    /// <summary>UGO named by the user: one for each device of the kind it stands for.</summary>
    /// <param name="ofType">The UGO possible to each kind of device.</param>
    /// <param name="picked">The UGO the user chose, by name.</param>
    private static Dictionary<int, string> Chosen(
        Dictionary<int, ImmutableArray<string>> ofType,
        ImmutableArray<string> picked)
    {
        var by = new Dictionary<int, string>();

        // Blank names are skipped; the rest are trimmed, and catalog names are trimmed too, so
        // spaces on either side never prevent a match.
        foreach (var wanted in picked.Where(name => !string.IsNullOrWhiteSpace(name)).Select(name => name.Trim()))
        {
            var matching = false;

            // One name may be a sign of several kinds; it is then taken for each of them.
            foreach (var (type, signs) in ofType)
            {
                var have = signs.FirstOrDefault(name => name.Trim().Equals(wanted, StringComparison.CurrentCultureIgnoreCase));

                if (have is not null)
                {
                    // Repeating the same name is allowed; two different names for one kind are
                    // refused.
                    if (by.TryGetValue(type, out var already) && already != have)
                    {
                        throw new ToolFailure(
                            "invalid_argument",
                            $"'{already}' and '{have}' are UGO of the same devices: give one of them");
                    }

                    by[type] = have;
                    matching = true;
                }
            }

            if (!matching)
            {
                throw new ToolFailure(
                    "invalid_argument",
                    $"'{wanted}' is no UGO of what is placed",
                    [..ofType.Values.SelectMany(signs => signs).Distinct().Take(MaxHints)]);
            }
        }

        return by;
    }

    private static string Named(IReadOnlyCollection<string> labels)
    {
        var names = string.Join(", ", labels.Take(MaxNamed));

        // With 12 labels and MaxNamed 10: the first ten, then "and 2 more".
        return labels.Count <= MaxNamed ? names : $"{names} and {labels.Count - MaxNamed} more";
    }
}
