namespace Evos.Api.CollaborationRepository.Logging;

/// <summary>
/// How grave a message of the collaboration repository is, from the least to the most.
/// </summary>
public enum CollaborationLogLevel
{
    /// <summary> The finest details. </summary>
    Trace,

    /// <summary> Details for debugging. </summary>
    Debug,

    /// <summary> The course of the work. </summary>
    Information,

    /// <summary> Something unexpected that the work survives. </summary>
    Warning,

    /// <summary> A failure of one operation. </summary>
    Error,

    /// <summary> A failure that stops the work. </summary>
    Critical,
}
