using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>Watches the shared AI-rights file and tells the host that it changed.</summary>
/// <remarks>
/// When the folder cannot be watched, the relay goes on without the watch: a client sees a change
/// when it lists the tools again.
/// </remarks>
public sealed class AccessFileWatcher : IHostedService
{
    private readonly string _file;
    private readonly Action _changed;
    private readonly ILogger _logger;
    private FileSystemWatcher? _watcher;

    /// <summary>Creates the watcher.</summary>
    /// <param name="file">Path of <c>ai-rights.json</c>.</param>
    /// <param name="changed">Called when the file is created, changed, deleted or replaced.</param>
    /// <param name="logger">Logger of the relay.</param>
    public AccessFileWatcher(string file, Action changed, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(file);
        Guard.ThrowIf.Argument.IsNull(changed);
        Guard.ThrowIf.Argument.IsNull(logger);

        _file = file;
        _changed = changed;
        _logger = logger;
    }

    /// <inheritdoc/>
    public Task StartAsync(CancellationToken cancellationToken)
    {
        // A bare file name has no folder; the empty string then fails in CreateDirectory and lands
        // in the catch below.
        var folder = Path.GetDirectoryName(_file) ?? string.Empty;
        FileSystemWatcher? watcher = null;

        try
        {
            // The folder is created first, because FileSystemWatcher cannot watch a folder that
            // does not exist.
            Directory.CreateDirectory(folder);

            watcher = new FileSystemWatcher(folder, Path.GetFileName(_file));
            watcher.Changed += Notify;
            watcher.Created += Notify;
            watcher.Deleted += Notify;
            watcher.Renamed += Notify;
            // A watcher error, such as a buffer overflow, may hide a change, so it is also
            // reported as one.
            watcher.Error += Notify;
            watcher.EnableRaisingEvents = true;

            // Stored only once fully set up, so StopAsync never disposes a half-built watcher
            // twice.
            _watcher = watcher;
        }
        catch (Exception exception) when (exception is IOException
            || exception is UnauthorizedAccessException
            || exception is ArgumentException)
        {
            // The half-built watcher is released here, since it is never stored.
            watcher?.Dispose();
            _logger.LogWarning(exception,
                "The rights of the AI in {Folder} are not watched: a client sees a change when it lists the tools again",
                folder);
        }

        return Task.CompletedTask;
    }

    /// <inheritdoc/>
    public Task StopAsync(CancellationToken cancellationToken)
    {
        _watcher?.Dispose();
        _watcher = null;

        return Task.CompletedTask;
    }

    private void Notify(object? sender, EventArgs _)
    {
        try
        {
            // Called on a thread-pool thread of the watcher; an exception here would end the
            // process, so it is logged instead.
            _changed();
        }
        catch (Exception exception)
        {
            _logger.LogWarning(exception,
                "The clients were not told that the rights of the AI changed: they see it when they list the tools again");
        }
    }
}
