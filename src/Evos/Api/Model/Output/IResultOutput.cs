using System;
using System.Collections.Generic;

namespace Evos.Api.Model.Output;

/// <summary>
/// The output an operation writes its messages to, shared by the parts of the operation.
/// </summary>
public interface IResultOutput : IOutput
{
    /// <summary> The entries written, in order. </summary>
    IReadOnlyList<OperationOutputEntry> DetailedOutput { get; }

    /// <summary> <see cref="ResultOutputState.Error"/> once an error or an exception was written. </summary>
    ResultOutputState State { get; }

    /// <summary> The first exception written, or null. </summary>
    Exception? Exception { get; }

    /// <summary> Writes <paramref name="payload"/> at <paramref name="level"/>. </summary>
    void ToOutput(OutputPayload payload, OutputLevel level = OutputLevel.Information);

    /// <summary> Writes <paramref name="exception"/> as an error. </summary>
    void ToOutput(Exception exception);

    /// <summary> Forgets everything written. </summary>
    void Clear();
}
