namespace Evos.Api.Model.Output;

/// <summary>
/// How an operation that writes to a result output went so far.
/// </summary>
public enum ResultOutputState
{
    /// <summary> No error was written (warnings may have been). </summary>
    Success,

    /// <summary> The same as <see cref="Success"/>. </summary>
    Correct = Success,

    /// <summary> An error was written or an exception caught. </summary>
    Error,
}
