/*
 * Brings the relay to a listening state and reports RelayNotInstalled, RelayRunning or
 * RelayNotStarted. Start copies the installed program and reads the state file in the relay
 * folder. It then probes the named marker to decide between reusing, replacing or starting a
 * relay. StartCopy launches the copy and polls the marker until it is ready. Each NotStarted
 * reason is appended to the error log, and the result carries only the log path.
 */
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Prisarix.CAE.AiBridge.Relay
{
    /// <summary>
    /// Starts the relay from a copy of the installed program, so the installed file can still be replaced. A relay that already listens from the same copy is kept. One that listens from another copy is stopped and replaced. The relay's state file and its named marker show whether it listens.
    /// </summary>
    [Component]
    public sealed class HttpRelayLauncher : IHttpRelayLauncher
    {
        private readonly IHttpRelaySetup _setup;
        private readonly IRelayProcess _process;

        public HttpRelayLauncher(IHttpRelaySetup setup, IRelayProcess process)
        {
            Guard.ThrowIf.Argument.IsNull(setup, nameof(setup));
            Guard.ThrowIf.Argument.IsNull(process, nameof(process));

            _setup = setup;
            _process = process;
        }

        public HttpRelayStart Start()
        {
            if (!File.Exists(_setup.Installed))
                return new RelayNotInstalled(_setup.NotInstalledMessage);

            string copy;
            HttpRelayState? before;
            try
            {
                copy = RelayCopies.CopyOf(_setup.Installed, _setup.Folder);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                return NotStarted($"Could not copy {_setup.Installed}: {ex}");
            }
            before = HttpRelayFiles.ReadState(_setup.Folder);

            // A state file alone does not prove a relay listens. With no state, or a marker that
            // is absent or not yet set, the copy is started.
            if (before is null || MarkerNow() != Marker.Ready)
                return StartCopy(copy, before);
            // Paths are compared case-insensitively. When the copy matches, the running relay is
            // reused with the address-changed flag false.
            if (string.Equals(before.ServerPath, copy, StringComparison.OrdinalIgnoreCase))
                return new RelayRunning(before, false);

            _process.Stop(before.ProcessId, before.ServerPath);
            // If the marker outlives StopTimeout, the old relay is reported as still running
            // rather than starting a second one beside it.
            if (!WaitStopped())
                return new RelayRunning(before, false);

            return StartCopy(copy, before);
        }

        private HttpRelayStart StartCopy(string copy, HttpRelayState? before)
        {
            int? processId;
            try
            {
                processId = _process.Start(copy, _setup.Arguments);
            }
            catch (Win32Exception ex)
            {
                return NotStarted("Windows did not start " + copy + ": " + ex.Message);
            }
            if (processId is not int id)
                return NotStarted("Windows started no process for " + copy);

            // State is read only after the marker is set. A timeout, or an exit before the marker
            // appears, counts as not listening.
            HttpRelayState? state = WaitReady(id) ? HttpRelayFiles.ReadState(_setup.Folder) : null;
            if (state is null)
                return NotStarted($"{copy} (process {id}) did not start listening");

            // Older copies are removed only after the new one listens.
            RelayCopies.RemoveOthers(_setup.Folder, copy);
            // The flag is true when there was no earlier state or the port or key differ. Example:
            // port 5000 before and 5001 now gives true; the same port and key give false.
            return new RelayRunning(state, before is null || before.Port != state.Port || before.Key != state.Key);
        }

        private bool WaitReady(int processId)
        {
            var stopwatch = Stopwatch.StartNew();
            while (stopwatch.Elapsed < _setup.ReadyTimeout)
            {
                // Null means keep polling. For example, a 20 s ReadyTimeout with the 100 ms Poll
                // allows about 200 checks.
                bool? outcome = ReadyNow(processId);
                if (outcome is bool ready)
                    return ready;

                Thread.Sleep(Poll);
            }
            return false;
        }

        /// <summary>
        /// An absent marker while the process is still alive counts as still starting. Absent with
        /// the process gone means the relay failed to start.
        /// </summary>
        private bool? ReadyNow(int processId) =>
            MarkerNow() switch
            {
                Marker.Ready => true,
                Marker.Absent when !_process.IsAlive(processId) => false,
                _ => null,
            };

        private bool WaitStopped()
        {
            var stopwatch = Stopwatch.StartNew();
            // Waits for the old marker to disappear entirely, not just to be reset.
            while (MarkerNow() != Marker.Absent)
            {
                if (stopwatch.Elapsed >= StopTimeout)
                    return false;

                Thread.Sleep(Poll);
            }
            return true;
        }

        private Marker MarkerNow()
        {
            if (!EventWaitHandle.TryOpenExisting(_setup.MarkerName, out EventWaitHandle? marker))
                return Marker.Absent;

            // The handle is disposed after each probe so that this process does not keep the named
            // marker alive. Otherwise WaitStopped would keep finding it.
            using (marker)
                return marker.WaitOne(0) ? Marker.Ready : Marker.Starting;
        }

        private RelayNotStarted NotStarted(string reason)
        {
            HttpRelayFiles.AppendError(_setup.ErrorLog, reason);
            return new RelayNotStarted(_setup.ErrorLog);
        }

        private static readonly TimeSpan Poll = TimeSpan.FromMilliseconds(100);
        private static readonly TimeSpan StopTimeout = TimeSpan.FromSeconds(5);

        private enum Marker { Absent, Starting, Ready }
    }
}
