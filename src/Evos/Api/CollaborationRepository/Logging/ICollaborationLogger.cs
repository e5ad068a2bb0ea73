using System;

namespace Evos.Api.CollaborationRepository.Logging;

/// <summary>
/// The log the collaboration repository writes its messages to. The formats are message templates
/// whose placeholders take the arguments in order.
/// </summary>
public interface ICollaborationLogger
{
    /// <summary> True when messages of <paramref name="level"/> are written. </summary>
    bool IsEnabled(CollaborationLogLevel level);

    /// <summary> Writes <paramref name="message"/>. </summary>
    void Log(CollaborationLogLevel level, string message);

    /// <summary> Writes <paramref name="format"/> with one argument. </summary>
    void Log<T>(CollaborationLogLevel level, string format, T arg);

    /// <summary> Writes <paramref name="format"/> with two arguments. </summary>
    void Log<T1, T2>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2);

    /// <summary> Writes <paramref name="format"/> with three arguments. </summary>
    void Log<T1, T2, T3>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2, T3 arg3);

    /// <summary> Writes <paramref name="format"/> with any arguments. </summary>
    void Log(CollaborationLogLevel level, string format, params object[] args);

    /// <summary> Writes <paramref name="message"/> with the exception that caused it. </summary>
    void Log(CollaborationLogLevel level, Exception exception, string message);

    /// <summary> Writes <paramref name="format"/> with one argument and the exception that caused it. </summary>
    void Log<T>(CollaborationLogLevel level, Exception exception, string format, T arg);
}
