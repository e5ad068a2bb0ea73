using System;

namespace Evos.Api.CollaborationRepository.Logging;

/// <summary>
/// Where the collaboration repository writes what it does. Formats are message templates with
/// named placeholders, as in Microsoft.Extensions.Logging ("Published {Project}").
/// </summary>
public interface ICollaborationLogger
{
    /// <summary>
    /// Whether messages of <paramref name="level"/> are written at all.
    /// </summary>
    bool IsEnabled(CollaborationLogLevel level);

    void Log(CollaborationLogLevel level, string message);

    void Log<T>(CollaborationLogLevel level, string format, T arg);

    void Log<T1, T2>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2);

    void Log<T1, T2, T3>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2, T3 arg3);

    void Log(CollaborationLogLevel level, string format, params object[] args);

    void Log(CollaborationLogLevel level, Exception exception, string message);

    void Log<T>(CollaborationLogLevel level, Exception exception, string format, T arg);
}
