using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Evos.Api.Model.Output;

/// <summary>
/// A result output kept in memory.
/// </summary>
public class ResultOutput : IResultOutput
{
    private readonly List<OperationOutputEntry> _entries = new();

    /// <inheritdoc/>
    public IReadOnlyList<OperationOutputEntry> DetailedOutput => _entries;

    /// <inheritdoc/>
    public ResultOutputState State =>
        Exception != null || _entries.Any(entry => entry.Level >= OutputLevel.Error) ? ResultOutputState.Error : ResultOutputState.Success;

    /// <inheritdoc/>
    /// <remarks> A caller that retries an operation clears it before the retry. </remarks>
    public Exception? Exception { get; set; }

    /// <inheritdoc/>
    public void ToOutput(string message, OutputLevel level = OutputLevel.Information) => _entries.Add(new OperationOutputEntry(level, message));

    /// <inheritdoc/>
    public void ToOutput(OutputPayload payload, OutputLevel level = OutputLevel.Information) => _entries.Add(new OperationOutputEntry(level, payload));

    /// <inheritdoc/>
    public void ToOutput(Exception exception)
    {
        if (exception == null) throw new ArgumentNullException(nameof(exception));
        Exception ??= exception;
        _entries.Add(new OperationOutputEntry(OutputLevel.Error, exception.ToString()));
    }

    /// <inheritdoc/>
    public void Clear()
    {
        _entries.Clear();
        Exception = null;
    }

    /// <summary> The entries, one a line. </summary>
    public override string ToString()
    {
        var text = new StringBuilder();
        foreach (OperationOutputEntry entry in _entries)
        {
            text.AppendLine(entry.ToString());
        }
        return text.ToString();
    }
}
