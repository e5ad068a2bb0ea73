using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Evos.Api.Model.Output;

/// <summary>
/// The outcome of an exchange operation: its state, the value it returned and the entries it
/// wrote on the way.
/// </summary>
/// <typeparam name="T">The type of the returned value.</typeparam>
public sealed class OperationResult<T>
{
    /// <summary>
    /// Makes a result.
    /// </summary>
    /// <param name="state">How the operation ended.</param>
    /// <param name="returnValue">The value it returned (null or default when it failed).</param>
    /// <param name="outputLog">The entries it wrote, or null for none.</param>
    /// <param name="exception">The exception it failed with, or null.</param>
    public OperationResult(OperationResultState state, T returnValue, IEnumerable<OperationOutputEntry> outputLog = null, Exception exception = null)
    {
        State = state;
        Value = returnValue;
        Diagnostics = outputLog == null ? Array.Empty<OperationOutputEntry>() : new List<OperationOutputEntry>(outputLog);
        Exception = exception;
    }

    [JsonConstructor]
    private OperationResult(OperationResultState state, T value, IReadOnlyList<OperationOutputEntry> diagnostics)
        : this(state, value, diagnostics, null)
    {
    }

    /// <summary>
    /// How the operation ended.
    /// </summary>
    public OperationResultState State { get; }

    /// <summary>
    /// The value the operation returned.
    /// </summary>
    public T Value { get; }

    /// <summary>
    /// The entries the operation wrote.
    /// </summary>
    public IReadOnlyList<OperationOutputEntry> Diagnostics { get; }

    /// <summary>
    /// The exception the operation failed with, or null. It does not go into JSON.
    /// </summary>
    [JsonIgnore]
    public Exception Exception { get; }

    /// <summary>
    /// True when the operation ended well: its state is not <see cref="OperationResultState.Error"/>,
    /// it threw nothing and wrote no error.
    /// </summary>
    [JsonIgnore]
    public bool Succeeded
    {
        get
        {
            if (State == OperationResultState.Error || Exception != null)
            {
                return false;
            }
            foreach (var entry in Diagnostics)
            {
                if (entry.Level >= OutputLevel.Error)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
