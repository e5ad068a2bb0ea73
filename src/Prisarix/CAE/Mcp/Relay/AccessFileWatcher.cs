using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// A hosted service that watches the relay's folder and runs an action when
/// the rights file appears, changes or goes.
/// </summary>
/// <remarks>
/// A watcher that cannot start is left not watching: the rights then reach
/// the AI only when it lists the tools again, never as an error.
/// </remarks>
public sealed class AccessFileWatcher : IHostedService {
    private readonly string _file;
    private readonly Action _changed;
    private readonly ILogger _logger;
    private FileSystemWatcher? _watcher;

    /// <param name="file">The watched rights file: its folder is created and watched.</param>
    /// <param name="changed">Runs whenever the file appears, changes or goes.</param>
    /// <param name="logger">Records a watcher that cannot start.</param>
    public AccessFileWatcher(string file, Action changed, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(file);
        Guard.ThrowIf.Argument.IsNull(changed);
        Guard.ThrowIf.Argument.IsNull(logger);
        _file = file;
        _changed = changed;
        _logger = logger;
    }

    /// <inheritdoc />
    /// <param name="cancellationToken">Cancellation while the host starts.</param>
    /// <returns>
    /// A completed <see cref="Task"/>: the watcher starts without awaiting
    /// (its events raise on their own threads).
    /// </returns>
    public Task StartAsync(CancellationToken cancellationToken) {
        // A file name without a folder gives an empty folder here, and the create or the watcher
        // then fails into the warning below rather than the host's start.
        string folder = Path.GetDirectoryName(_file) ?? string.Empty;
        FileSystemWatcher? watcher = null;
        try {
            Directory.CreateDirectory(folder);
            // The filter is the file's own name, so other files in the folder raise nothing.
            watcher = new FileSystemWatcher(folder, Path.GetFileName(_file));
            watcher.Changed += Notify;
            watcher.Created += Notify;
            watcher.Deleted += Notify;
            watcher.Renamed += Notify;
            // A buffer overflow or a broken watch is reported the same way as a change, so clients
            // are told to list again rather than miss an update.
            watcher.Error += Notify;
            watcher.EnableRaisingEvents = true;
            // Kept only once every event is wired and raising, so StopAsync never disposes a
            // half-built watcher.
            _watcher = watcher;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException) {
            // A watcher built before the failure is released here, as it is never stored.
            watcher?.Dispose();
            _logger.LogWarning(
                ex,
                "The rights of the AI in {Folder} are not watched: a client sees a change when it lists the tools again",
                folder
            );
        }
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    /// <param name="cancellationToken">Cancellation while the host stops.</param>
    /// <returns>A completed <see cref="Task"/>.</returns>
    public Task StopAsync(CancellationToken cancellationToken) {
        _watcher?.Dispose();
        _watcher = null;
        return Task.CompletedTask;
    }

    /// <remarks>
    /// <paramref name="_"/> is unused: the notification is the same for every
    /// event of every kind.
    /// </remarks>
    private void Notify(object sender, EventArgs _) {
        // Events raise on the watcher's threads; an exception escaping here would have no caller
        // to reach, so it is logged instead.
        try {
            _changed();
        }
        catch (Exception ex) {
            _logger.LogWarning(
                ex,
                "The clients were not told that the rights of the AI changed: they see it when they list the tools again"
            );
        }
    }
}
