using System;
using System.Collections.Generic;
using System.Linq;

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

    /// <summary>
    /// Adds an entry that carries <paramref name="payload"/> at the information level.
    /// </summary>
    public static void Report(this ICollection<OperationOutputEntry> output, OutputPayload payload)
    {
        output.Report(payload, OutputLevel.Information);
    }

    /// <summary>
    /// The result of an operation that returns nothing and wrote <paramref name="output"/>: an error
    /// when an entry is an error (or worse), else a success.
    /// </summary>
    public static OperationResult<Unit> ToOperationResult(this IEnumerable<OperationOutputEntry> output)
    {
        return output.ToOperationResult(Unit.Value);
    }

    /// <summary>
    /// The result of an operation that returned <paramref name="value"/> and wrote
    /// <paramref name="output"/>: an error when an entry is an error (or worse), else a success.
    /// </summary>
    public static OperationResult<T> ToOperationResult<T>(this IEnumerable<OperationOutputEntry> output, T value)
    {
        Guard.ThrowIf.Argument.IsNull(output, nameof(output));
        var entries = output.ToList();
        var state = entries.Exists(e => e.Level >= OutputLevel.Error) ? OperationResultState.Error : OperationResultState.Ok;
        return new OperationResult<T>(state, value, entries, null);
    }

    /// <summary>
    /// The result of an operation that returns nothing, wrote <paramref name="output"/> and failed
    /// with <paramref name="exception"/>: always an error.
    /// </summary>
    public static OperationResult<Unit> ToFaultedResult(this IEnumerable<OperationOutputEntry> output, Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(output, nameof(output));
        Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));
        return new OperationResult<Unit>(OperationResultState.Error, Unit.Value, output.ToList(), exception);
    }
}
