namespace Evos.Api.Model.Output;

/// <summary>
/// An output an operation writes its messages to.
/// </summary>
public interface IOutput
{
    /// <summary> Writes <paramref name="message"/> at <paramref name="level"/>. </summary>
    void ToOutput(string message, OutputLevel level = OutputLevel.Information);
}
