/*
 * Checks the arguments of a tool call and turns each bad one into a ToolFailure with the code
 * "invalid_argument". Each helper either returns a usable value or throws. Filled builds on
 * Required, and ExactlyOne picks a single argument out of several alternatives.
 */
using Prisarix.ASU.Bridge.Contract;
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Calls;

public static class ToolArgs
{
    public const int MaxCount = 100;

    public static int Count(int count)
    {
        // The range includes both ends, so 1 and 100 pass, while 0 and 101 throw.
        if(count < 1 || count > MaxCount)
        {
            throw new ToolFailure("invalid_argument", $"Count {count} is out of 1..{MaxCount}");
        }

        return count;
    }

    public static string Required(string? value, string name)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));

        // Only null fails here; empty or blank strings are returned unchanged.
        return value ?? throw new ToolFailure("invalid_argument", $"The argument '{name}' is missing");
    }

    public static string? Optional(string? value)
    {
        // A whitespace-only value becomes null, so " a " gives "a" and "  " gives null.
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    public static string Filled(string? value, string name)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));

        var trimmed = Required(value, name).Trim();
        // Required has already rejected null, so this catches empty or blank input, such as "  "
        // trimmed to "".
        if(trimmed.Length <= 0)
        {
            throw new ToolFailure("invalid_argument", $"The argument '{name}' is blank");
        }

        return trimmed;
    }

    public static T ExactlyOne<T>(params (string Name, string? Value, Func<string, T> Convert)[] choices)
    {
        Guard.ThrowIf.Argument.IsNull(choices, nameof(choices));

        // Blank values count as not given.
        var provided = choices.Where(choice => !string.IsNullOrWhiteSpace(choice.Value)).ToImmutableArray();
        // None given, or two or more given, both fail, and the message lists every choice's name.
        if(provided.Length != 1 || provided[0].Value is null)
        {
            throw new ToolFailure("invalid_argument",
                "Give exactly one of " + string.Join(", ", choices.Select(choice => choice.Name)));
        }

        // Only the chosen converter runs, on the untrimmed value.
        return provided[0].Convert(provided[0].Value!);
    }
}
