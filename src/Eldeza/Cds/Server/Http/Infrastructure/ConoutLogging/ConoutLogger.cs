/*
 * Writes log entries as colored text to a StreamWriter. All loggers from one provider share that
 * writer and one lock. Each entry is formatted outside the lock and then written inside it as a
 * block, so entries from concurrent threads do not interleave.
 */
using Microsoft.Extensions.Logging;

namespace Eldeza.Cds.Server.Http.Infrastructure.ConoutLogging;

internal sealed class ConoutLogger : ILogger
{
    private const string TimestampColor = "\x1b[90m";
    private const string CategoryNameColor = "\x1b[90m";
    private const string ResetColor = "\x1b[0m";

    private string _categoryName;
    private StreamWriter _writer;
    private object _lock;

    public ConoutLogger(string categoryName, StreamWriter writer, object lockObj)
    {
        _categoryName = categoryName;
        _writer = writer;
        _lock = lockObj;
    }

    /// <summary>
    /// Scopes are not supported: returning null means scope data never appears in the output.
    /// </summary>
    public IDisposable? BeginScope<TState>(TState state)
    {
        return null;
    }

    /// <summary>
    /// Accepts every level except None, leaving level filtering to the logging framework's
    /// configured rules.
    /// </summary>
    public bool IsEnabled(LogLevel logLevel)
    {
        return logLevel != LogLevel.None;
    }

    public void Log<TState>(LogLevel logLevel,
                            EventId eventId,
                            TState state,
                            Exception? exception,
                            Func<TState, Exception?, string> formatter)
    {
        if (!IsEnabled(logLevel))
        {
            return;
        }

        // Uses local time at second precision.
        var timestamp = DateTime.Now
                                .ToString("yyyy-MM-dd HH:mm:ss");
        var message = formatter(state, exception);
        var levelText = GetLevelText(logLevel);
        var color = GetColorCode(logLevel);

        // Entry layout: a header line such as "[timestamp] warn: SomeCategory[0]", then the
        // message indented six spaces, then any exception text in the level's color.
        lock (_lock)
        {
            _writer.Write($"{TimestampColor}[{timestamp}]{ResetColor} ");
            _writer.Write($"{color}{levelText}{ResetColor}: ");
            _writer.Write($"{CategoryNameColor}{_categoryName}[{eventId.Id}]{ResetColor}");
            _writer.WriteLine();
            _writer.WriteLine($"      {message}");
            if (exception != null)
            {
                _writer.WriteLine($"{color}{exception}{ResetColor}");
            }
        }
    }

    private static string GetLevelText(LogLevel logLevel)
    {
        return logLevel switch
        {
            LogLevel.Trace => "trace",
            LogLevel.Debug => "debug",
            LogLevel.Information => "info",
            LogLevel.Warning => "warn",
            LogLevel.Error => "error",
            LogLevel.Critical => "crit",
            _ => "unknown"
        };
    }

    /// <summary>
    /// Returns terminal escape sequences that set the text color per level. The ResetColor written
    /// after each colored part restores the default, so a color does not bleed into the next text.
    /// </summary>
    private static string GetColorCode(LogLevel logLevel)
    {
        return logLevel switch
        {
            LogLevel.Information => "\x1b[32m",
            LogLevel.Warning => "\x1b[33m",
            LogLevel.Error => "\x1b[31m",
            LogLevel.Critical => "\x1b[1m\x1b[31m",
            LogLevel.Debug => "\x1b[37m",
            LogLevel.Trace => "\x1b[37m",
            _ => "\x1b[39m"
        };
    }
}
