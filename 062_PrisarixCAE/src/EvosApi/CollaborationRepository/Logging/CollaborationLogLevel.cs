namespace Evos.Api.CollaborationRepository.Logging;

/// <summary>
/// How grave a message of the collaboration repository is. The values run from 0 (Trace) to 5
/// (Critical); loggers may index tables by them.
/// </summary>
public enum CollaborationLogLevel
{
    Trace = 0,
    Debug = 1,
    Info = 2,
    Warn = 3,
    Error = 4,
    Critical = 5,
}
