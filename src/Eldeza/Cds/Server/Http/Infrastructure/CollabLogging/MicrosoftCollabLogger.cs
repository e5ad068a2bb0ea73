/*
 * Adapts the collaboration library's logging interface onto a Microsoft ILogger. Each overload
 * first translates the level through MsLogLevelMap. It returns early when that level is disabled,
 * so no template is formatted. Otherwise it forwards to the matching ILogger.Log extension, which
 * treats the format or message as a message template.
 */
using Evos.Api.CollaborationRepository.Logging;
using Microsoft.Extensions.Logging;
using Prisarix.Common.Guard;

namespace Eldeza.Cds.Server.Http.Infrastructure.CollabLogging;

internal sealed class MicrosoftCollabLogger : ICollaborationLogger
{
    private readonly ILogger _logger;

    public MicrosoftCollabLogger(ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
    }

    /// <summary>
    /// Indexing by the enum's integer value assumes the collaboration levels run 0 to 5 in the
    /// table's order, and any other value throws IndexOutOfRangeException. For example, if Warn is
    /// 3, index 3 yields LogLevel.Warning.
    /// </summary>
    public bool IsEnabled(CollaborationLogLevel level) => _logger.IsEnabled(MsLogLevelMap[(int)level]);

    public void Log(CollaborationLogLevel level, string message)
    {
        var msLevel = MsLogLevelMap[(int)level];
        if (!_logger.IsEnabled(msLevel))
        {
            return;
        }

        _logger.Log(msLevel, message);
    }

    /// <summary>
    /// The typed arguments end up in the extension's params object array, so value types are boxed
    /// only after the enabled check passes.
    /// </summary>
    public void Log<T>(CollaborationLogLevel level, string format, T arg)
    {
        var msLevel = MsLogLevelMap[(int)level];
        if (!_logger.IsEnabled(msLevel))
        {
            return;
        }

        _logger.Log(msLevel, format, arg);
    }

    public void Log<T1, T2>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2)
    {
        var msLevel = MsLogLevelMap[(int)level];
        if (!_logger.IsEnabled(msLevel))
        {
            return;
        }

        _logger.Log(msLevel, format, arg1, arg2);
    }

    public void Log<T1, T2, T3>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2, T3 arg3)
    {
        var msLevel = MsLogLevelMap[(int)level];
        if (!_logger.IsEnabled(msLevel))
        {
            return;
        }

        _logger.Log(msLevel, format, arg1, arg2, arg3);
    }

    public void Log(CollaborationLogLevel level, string format, params object?[] args)
    {
        var msLevel = MsLogLevelMap[(int)level];
        if (!_logger.IsEnabled(msLevel))
        {
            return;
        }

        _logger.Log(msLevel, format, args);
    }

    public void Log(CollaborationLogLevel level, Exception exception, string message)
    {
        var msLevel = MsLogLevelMap[(int)level];
        if (!_logger.IsEnabled(msLevel))
        {
            return;
        }

        _logger.Log(msLevel, exception, message);
    }

    public void Log<T>(CollaborationLogLevel level, Exception exception, string format, T arg)
    {
        var msLevel = MsLogLevelMap[(int)level];
        if (!_logger.IsEnabled(msLevel))
        {
            return;
        }

        _logger.Log(msLevel, exception, format, arg);
    }

    /// <summary>
    /// Position in this array is the key, so its order must match the CollaborationLogLevel values
    /// noted beside each entry. Being static readonly, it is set by the type initializer before any
    /// method reads it, wherever it is declared.
    /// </summary>
    static readonly LogLevel[] MsLogLevelMap = new[]
    {
        LogLevel.Trace,       // CollaborationLogLevel.Trace
        LogLevel.Debug,       // CollaborationLogLevel.Debug
        LogLevel.Information, // CollaborationLogLevel.Info
        LogLevel.Warning,     // CollaborationLogLevel.Warn
        LogLevel.Error,       // CollaborationLogLevel.Error
        LogLevel.Critical,    // CollaborationLogLevel.Critical
    };
}
