/*
 * Opens the CONOUT$ console device once and shares one auto-flushing writer and one lock among all
 * loggers it creates. Those loggers must not be used after Dispose closes the writer.
 */
using Microsoft.Extensions.Logging;

namespace Eldeza.Cds.Server.Http.Infrastructure.ConoutLogging;

internal sealed class ConoutLoggerProvider : ILoggerProvider
{
    private readonly StreamWriter _writer;
    private readonly object _lock = new object();

    public ConoutLoggerProvider()
    {
        var stream = File.OpenWrite("CONOUT$");
        // Uses the console encoding that Program sets to UTF-8 before the host is built.
        _writer = new StreamWriter(stream, Console.OutputEncoding) { AutoFlush = true };
    }

    public ILogger CreateLogger(string categoryName)
    {
        return new ConoutLogger(categoryName, _writer, _lock);
    }

    public void Dispose()
    {
        _writer.Dispose();
    }
}
