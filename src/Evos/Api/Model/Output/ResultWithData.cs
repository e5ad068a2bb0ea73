namespace Evos.Api.Model.Output;

/// <summary>
/// The output of an operation together with the data it produced.
/// </summary>
public class ResultWithData<T>
{
    /// <summary> The operation's output. </summary>
    public ResultOutput Result { get; set; } = new();

    /// <summary> The data produced, or the default when the operation failed. </summary>
    public T? Data { get; set; }
}
