using System;

namespace Evos.Api.CollaborationRepository.Logging;

/// <summary>
/// The logger of a repository built without <see cref="CollaborationRepositoryBuilder.UseLogger"/>:
/// every level is disabled and nothing is written.
/// </summary>
internal sealed class NullCollaborationLogger : ICollaborationLogger
{
    public static readonly NullCollaborationLogger Instance = new NullCollaborationLogger();

    private NullCollaborationLogger()
    {
    }

    public bool IsEnabled(CollaborationLogLevel level) => false;

    public void Log(CollaborationLogLevel level, string message)
    {
    }

    public void Log<T>(CollaborationLogLevel level, string format, T arg)
    {
    }

    public void Log<T1, T2>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2)
    {
    }

    public void Log<T1, T2, T3>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2, T3 arg3)
    {
    }

    public void Log(CollaborationLogLevel level, string format, params object[] args)
    {
    }

    public void Log(CollaborationLogLevel level, Exception exception, string message)
    {
    }

    public void Log<T>(CollaborationLogLevel level, Exception exception, string format, T arg)
    {
    }
}
