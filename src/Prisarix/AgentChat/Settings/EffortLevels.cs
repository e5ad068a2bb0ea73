using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// The effort levels the providers' APIs know, from the least to the most thinking.
/// </summary>
internal static class EffortLevels
{
    /// <summary>Gets the known levels, in their order.</summary>
    public static ImmutableArray<string> All { get; } =
        ImmutableArray.Create("none", "minimal", "low", "medium", "high", "xhigh", "max");

    /// <summary>
    /// Tells whether a level is one the APIs know; the comparison is ordinal, so only the lowercase names are known.
    /// </summary>
    /// <param name="level">The level named in the settings.</param>
    public static bool IsKnown(string level)
    {
        Guard.ThrowIf.Argument.IsNull(level);

        return All.Contains(level, StringComparer.Ordinal);
    }
}
