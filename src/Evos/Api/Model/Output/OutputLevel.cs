namespace Evos.Api.Model.Output;

/// <summary>
/// How grave an output entry of an exchange operation is. The short and the upper-case names
/// are other spellings of the same levels.
/// </summary>
public enum OutputLevel
{
    Debug,
    Information,
    Info = Information,
    INF = Information,
    Warning,
    Warn = Warning,
    WARN = Warning,
    Error,
    ERROR = Error,
    Critical,
}
