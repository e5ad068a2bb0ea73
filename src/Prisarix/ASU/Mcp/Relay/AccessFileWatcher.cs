using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Prisarix.ASU.Mcp.Relay;

/// <summary>Tells the clients when the rights of the AI change: Claude and the other clients fetch the tools again when a server says so.</summary>
public sealed class AccessFileWatcher : IHostedService
{
    #region Fields

    /// <summary>The file with the rights of the AI.</summary>
    private readonly string _file;

    /// <summary>Tells the clients the list of the tools changed.</summary>
    private readonly Action _changed;

    /// <summary>Where a failed watch is reported.</summary>
    private readonly ILogger _logger;

    /// <summary>Watches the file while the relay runs; it is absent before the start and after the stop.</summary>
    private FileSystemWatcher? _watcher;

    #endregion

    #region Constructors

    /// <summary>Creates the watcher of the file with the rights of the AI.</summary>
    /// <param name="file">The file with the rights of the AI.</param>
    /// <param name="changed">Tells the clients the list of the tools changed.</param>
    /// <param name="logger">Where a failed watch is reported.</param>
    public AccessFileWatcher(string file, Action changed, ILogger logger)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(file, nameof(file));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(changed, nameof(changed));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        (_file, _changed, _logger) = (file, changed, logger);
    }

    #endregion

    #region Working with the service

    /// <summary>Starts watching the file with the rights of the AI.</summary>
    public Task StartAsync(CancellationToken cancellationToken)
    {
        // A bare file name has no folder part; the empty folder then fails the watcher with an
        // ArgumentException, which is caught below.
        var folder = Path.GetDirectoryName(_file) ?? string.Empty;
        FileSystemWatcher? watcher = null;
        try
        {
            // The folder may not exist before the rights file is first saved; the watcher cannot
            // watch a folder that is absent.
            Directory.CreateDirectory(folder);
            watcher = new FileSystemWatcher(folder, Path.GetFileName(_file));
            watcher.Changed += Notify;
            watcher.Created += Notify;
            watcher.Deleted += Notify;
            watcher.Renamed += Notify;
            // A lost watch (buffer overflow) also notifies, so the clients list the tools again
            // rather than miss a change.
            watcher.Error += Notify;
            // Set last, so no event arrives before all handlers are attached.
            watcher.EnableRaisingEvents = true;
            _watcher = watcher;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException)
        {
            // A watcher built but not started is disposed here, so a failed start leaves _watcher
            // null and holds nothing.
            watcher?.Dispose();
            _logger.LogWarning(ex, "The rights of the AI in {Folder} are not watched: a client sees a change when it lists the tools again", folder);
        }
        return Task.CompletedTask;
    }

    /// <summary>Stops watching the file with the rights of the AI.</summary>
    public Task StopAsync(CancellationToken cancellationToken)
    {
        _watcher?.Dispose();
        _watcher = null;
        return Task.CompletedTask;
    }

    /// <summary>Tells the clients that they list the tools again.</summary>
    private void Notify(object sender, EventArgs __)
    {
        // The handler runs on a watcher thread: an exception here would not reach the host, so it
        // is only logged.
        try
        {
            _changed();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "The clients were not told that the rights of the AI changed: they see it when they list the tools again");
        }
    }

    #endregion
}
