/*
 * Ties the server's lifetime to a parent process whose ID comes from the ParentProcessId
 * configuration value. A background loop polls that process every ten seconds. Once the parent is
 * gone, it exits the whole process, with a FailFast watchdog in case the exit stalls.
 */
using Microsoft.Extensions.Hosting;
using Prisarix.Common.Guard;

namespace Eldeza.Cds.Server.Http.Infrastructure;

public sealed class ParentProcessMonitorService : BackgroundService
{
    private readonly IConfiguration _configuration;
    private readonly ILogger<ParentProcessMonitorService> _logger;

    private const int CheckIntervalMilliseconds = 10000;
    private const int ForceKillTimeoutMilliseconds = 5000;

    public ParentProcessMonitorService(
        IConfiguration configuration,
        ILogger<ParentProcessMonitorService> logger)
    {
        Guard.ThrowIf.Argument.IsNull(configuration);
        Guard.ThrowIf.Argument.IsNull(logger);
        _configuration = configuration;
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        var idString = _configuration["ParentProcessId"];

        // A missing or non-numeric value ends only this service, and the host keeps running.
        if (!int.TryParse(idString, out var parentId))
        {
            _logger.LogWarning("ParentProcessId not specified. Running autonomously until manual shutdown");
            return;
        }

        _logger.LogInformation("Parent process monitoring started. ParentProcessId: {ParentId}", parentId);

        // With a ten-second interval, a parent that exits three seconds after a check is noticed
        // about seven seconds later.
        while (!stoppingToken.IsCancellationRequested)
        {
            if (IsParentProcessDead(parentId))
            {
                _logger.LogWarning("Parent process (ID: {ParentId}) exited. Initiating shutdown...", parentId);
                TerminateServer();
                break;
            }

            try
            {
                await Task.Delay(CheckIntervalMilliseconds, stoppingToken);
            }
            catch (OperationCanceledException)
            {
                // Host shutdown cancels the delay, and leaving the loop quietly lets the service
                // stop normally.
                break;
            }
        }
    }

    private bool IsParentProcessDead(int processId)
    {
        try
        {
            using var parentProcess = System.Diagnostics.Process.GetProcessById(processId);
            return parentProcess.HasExited;
        }
        catch (ArgumentException)
        {
            // GetProcessById throws ArgumentException when no process has that ID, which counts as
            // dead.
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while checking process status. Process ID = {ParentId}", processId);
            // Other failures are logged and treated as alive, so a failed status check does not by
            // itself shut the server down.
            return false;
        }
    }

    private void TerminateServer()
    {
        // This watchdog starts before Environment.Exit and runs on a pool thread while Exit
        // performs shutdown. If the process still exists five seconds later, FailFast ends it
        // without further cleanup.
        Task.Run(async () =>
        {
            await Task.Delay(ForceKillTimeoutMilliseconds);

            _logger.LogCritical("Server was unable to shut down itself gracefully within {Timeout} ms. " +
                                "Initiating Environment.FailFast.", ForceKillTimeoutMilliseconds);
            Environment.FailFast("Parent process died, forced shutdown via FailFast.");
        });

        Environment.Exit(0);
    }
}
