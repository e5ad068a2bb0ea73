using System.Collections.Generic;

namespace Evos.Api.Model.Output;

/// <summary>
/// Adds entries to an output log.
/// </summary>
public static class OperationOutputExtensions
{
    /// <summary>
    /// Adds an entry of text at <paramref name="level"/>.
    /// </summary>
    public static void Report(this ICollection<OperationOutputEntry> output, string message, OutputLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(output, nameof(output));
        output.Add(new OperationOutputEntry(level, message));
    }

    /// <summary>
    /// Adds an entry that carries <paramref name="payload"/> at <paramref name="level"/>.
    /// </summary>
    public static void Report(this ICollection<OperationOutputEntry> output, OutputPayload payload, OutputLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(output, nameof(output));
        output.Add(new OperationOutputEntry(level, payload));
    }
}
