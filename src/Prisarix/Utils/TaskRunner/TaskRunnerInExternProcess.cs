/*
 * Runs a job in a separate process and returns the object it sends back over a named pipe. The
 * pipe server is opened first, then the program starts with the given arguments, and the caller's
 * thread polls until that process connects, exits or is cancelled. The child's bytes are read
 * until it closes its end, then deserialized with the binder. Every failure path (no process, no
 * connection, cancellation, empty reply, out of memory) returns null, and a still-running child is
 * killed on the cancel and no-connection paths.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Prisarix.Utils.IO;


namespace Prisarix.Utils.TaskRunner
{
    public class TaskRunnerInExternProcess
    {
        private readonly string _appName;
        private readonly string _pipeName;
        /// <summary>
        /// Read buffer size of 10240 bytes; a longer reply is simply read in several chunks.
        /// </summary>
        private const int MessageSize = 1024 * 10;

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetNamedPipeClientProcessId(SafeHandle pipe, out uint clientProcessId);

        protected TaskRunnerInExternProcess(string appName, string pipeName)
        {
            _appName = appName;
            _pipeName = pipeName;
        }

        protected object? RunTask(string arguments, CancellationToken cancellationToken)
        {
            try
            {
                // The server exists before the process starts, so the child finds the pipe when it
                // connects; one instance means one client at a time.
                using (var server = new NamedPipeServerStream(
                    _pipeName,
                    PipeDirection.InOut,
                    1,
                    PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous))
                {
                    using (var process = Process.Start(_appName, arguments))
                    {
                        if (process == null)
                        {
                            return null;
                        }

                        var connected = false;
                        var waitingAction = server.BeginWaitForConnection(null, null);
                        do
                        {
                            // Waiting at most 200 ms per round lets cancellation and the child's
                            // exit be noticed about five times a second.
                            waitingAction.AsyncWaitHandle.WaitOne(200);
                            if (cancellationToken.IsCancellationRequested)
                            {
                                process.Kill();
                                return null;
                            }

                            if (waitingAction.IsCompleted)
                            {
                                server.EndWaitForConnection(waitingAction);
                                // Only the started process may send the result: what another process sends first
                                // is not read. Under Unix (Mono) the pipe is a socket, which this call cannot ask.
                                connected = Environment.OSVersion.Platform != PlatformID.Win32NT
                                    || GetNamedPipeClientProcessId(server.SafePipeHandle, out var clientProcessId) && clientProcessId == process.Id;
                                break;
                            }
                        } while (!process.HasExited);

                        // Reached when the child exited without connecting, or a client other than
                        // the started process connected on Windows.
                        if (!connected)
                        {
                            if (!process.HasExited)
                            {
                                process.Kill();
                            }
                            return null;
                        }

                        using (var reader = new MemoryStream())
                        {
                            var message = new byte[MessageSize];
                            var readBytes = 0;
                            try
                            {
                                // Blocks on each read; a read of 0 bytes means the child closed
                                // the pipe, which ends the reply. Cancelling the read surfaces
                                // here as an AggregateException.
                                while ((readBytes = server.ReadAsync(message, 0, MessageSize, cancellationToken).Result) > 0)
                                {
                                    reader.Write(message, 0, readBytes);
                                }
                            }
                            catch (AggregateException) when (cancellationToken.IsCancellationRequested)
                            {
                                if (!process.HasExited)
                                {
                                    process.Kill();
                                }
                                return null;
                            }

                            // A cancellation that arrives after the reply was fully read still
                            // discards it.
                            if (cancellationToken.IsCancellationRequested)
                            {
                                return null;
                            }

                            // A child that connected but wrote nothing gives null rather than a
                            // deserialization error.
                            if (reader.Length > 0)
                            {
                                reader.Position = 0;
                                return new BinaryFormatter()
                                {
                                    Binder = new PrisarixSerializationBinder()
                                }.Deserialize(reader);
                            }
                        }
                    }
                }
                return null;
            }
            catch (OutOfMemoryException)
            {
                return null;
            }
        }
    }
}
