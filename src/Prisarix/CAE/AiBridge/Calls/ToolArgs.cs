using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiBridge.Calls;

/// <summary>Validation of a tool's arguments: what it requires, bounds and resolves.</summary>
public static class ToolArgs
{
    /// <summary>The greatest number of items a tool reads at once.</summary>
    public const int MaxCount = 100;

    /// <summary>Checks a count against its limits.</summary>
    /// <param name="count">The count.</param>
    /// <exception cref="ToolFailure">When the count is less than one or greater than the limit</exception>
    public static int Count(int count)
    {
        // Counts of 1 and 100 pass; 0, negatives and 101 fail.
        if (count is < 1 or > MaxCount)
            throw new ToolFailure("invalid_argument", $"Count {count} is out of 1..{MaxCount}");
        return count;
    }

    /// <summary>Checks an argument the tool requires.</summary>
    /// <param name="value">The value.</param>
    /// <param name="name">The name of the argument.</param>
    /// <exception cref="ToolFailure">When the value is missing</exception>
    public static string Required(string? value, string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        // Only null counts as missing; an empty or blank string passes unchanged, and callers that
        // need text must check for it.
        return value ?? throw new ToolFailure("invalid_argument", $"The argument '{name}' is missing");
    }

    /// <summary>The value of an argument not required, trimmed; null when it names none.</summary>
    /// <param name="value">The value.</param>
    public static string? Optional(string? value) =>
        string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>An argument required, trimmed of surrounding whitespace.</summary>
    /// <param name="value">The value.</param>
    /// <param name="name">The name of the argument.</param>
    /// <exception cref="ToolFailure">When the value is missing, or is blank</exception>
    public static string Filled(string? value, string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        // A null value fails as missing before the trim; only whitespace left over fails as blank.
        var trimmed = Required(value, name).Trim();
        return trimmed.Length > 0
            ? trimmed
            : throw new ToolFailure("invalid_argument", "The argument '" + name + "' is blank");
    }

    /// <summary>The single alternative a tool names among mutually exclusive ones.</summary>
    /// <param name="choices">Each alternative: its name, the value given for it, and how it reads the value.</param>
    /// <exception cref="ToolFailure">When none or more than one of the alternatives is given</exception>
    public static T ExactlyOne<T>(params (string Name, string? Value, Func<string, T> Read)[] choices)
    {
        Guard.ThrowIf.Argument.IsNull(choices);

        // Whitespace-only values count as not given, so a blank alternative neither fills the one
        // slot nor clashes with another.
        var given = choices.Where(choice => !string.IsNullOrWhiteSpace(choice.Value)).ToImmutableArray();
        // The pattern also binds the value non-null for the read; it cannot be null once the
        // filter passed it.
        if (given.Length != 1 || given[0].Value is not { } value)
            throw new ToolFailure("invalid_argument",
                $"Give exactly one of {string.Join(", ", choices.Select(choice => choice.Name))}");

        return given[0].Read(value);
    }
}
