/*
 * Runs editor commands either inline on the caller's thread or on one background worker thread,
 * chosen by whether the command implements IThreadCommand. ExecuteCommand drops null, unsupported
 * or disabled commands; it runs the rest directly under a wait cursor, or queues them under the
 * queue's SyncRoot and signals an AutoResetEvent. The worker started in the constructor waits on
 * that event and disables the main form. It drains the queue through DoCommand, then re-enables
 * the form and clears the status bar. DoCommand serves both paths: it raises before and after
 * events, applies the license attribute check and restores the active item.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Input;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Project;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Extensions;
using Cursors = System.Windows.Input.Cursors;
using IItemObject = Prisarix.Studio.Solution.IItemObject;

namespace Prisarix.Studio.Core
{
    public sealed class CommandProcessor
    {
        private bool _isAlive = true;
        private readonly Thread _commandThread;
        /// <summary>
        /// Non-generic queue shared by the calling thread, which enqueues, and the worker, which
        /// dequeues. Every access is made inside a lock on its SyncRoot.
        /// </summary>
        private readonly Queue _commandQueue = new Queue();
        /// <summary>
        /// Auto-reset, so one Set wakes the worker once. Several enqueues before it wakes are still
        /// handled, because each wake drains the whole queue.
        /// </summary>
        private readonly AutoResetEvent _commandEnqueue = new AutoResetEvent(false);

        internal CommandList Commands { get; } = new CommandList();

        /// <summary>
        /// Set only by the worker, from wake-up until AfterCommands has run. Inline commands leave
        /// it false.
        /// </summary>
        internal bool IsBusy { get; private set; }

        public CommandProcessor()
        {
            // The worker starts at construction and loops in DoCommands until _isAlive is cleared.
            ThreadStart commandThreadStart = DoCommands;
            _commandThread = new Thread(commandThreadStart);
            _commandThread.Start();
        }

        internal void ExecuteCommand(ICommand command)
        {
            if (!CheckCommand(command))
            {
                return;
            }
            Guard.ThrowIf.Variable.IsNull(command, nameof(command));
            // Threaded commands return as soon as they are queued; the caller does not wait for
            // them to run.
            if (command is IThreadCommand)
            {
                lock (_commandQueue.SyncRoot)
                {
                    _commandQueue.Enqueue(command);
                }
                _commandEnqueue.Set();
            }
            else
            {
                Studio.Instance.MainForm.SetCursor(Cursors.Wait);
                DoCommand(command);
                Studio.Instance.MainForm.SetCursor(null);
                ResetStatus();
            }
        }

        private bool CheckCommand(ICommand command)
        {
            if (command == null)
            {
                return false;
            }
            return command.Supported && command.Enabled;
        }

        private void BeforeCommands()
        {
            if (!_isAlive)
            {
                return;
            }
            Studio.Instance.MainForm.SetCursor(Cursors.Wait);
            Studio.Instance.MainForm.SetEnabled(false);
        }

        private void DoCommand(ICommand command)
        {
            try
            {
                Studio.Instance.Events.CommandEvents.RaiseBeforeDo(command);
                IItemObject oldActiveItem = Studio.Instance.ActiveItem;
                // A command whose type carries FullLicenseCommandAttribute runs only when
                // ProjectInfoService.IsFv is true. Otherwise a registration message replaces Do,
                // but the after-event, form activation and active-item restore still happen.
                if (command.GetType().IsDefined(typeof(FullLicenseCommandAttribute)) && !ProjectInfoService.IsFv)
                {
                    System.Windows.Forms.MessageBox.Show(LicenseMessageStrs.NeedRegistrationMessage,
                        LicenseMessageStrs.NeedRegistrationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    command.Do();
                }
                // Clearing _isAlive and setting the event lets a worker blocked in WaitOne wake,
                // skip the form updates and leave its loop.
                if (command is Studio.QuitCommand && !Studio.Instance.Workspace.IsOpened)
                {
                    //If Workspace closed before thread was used
                    _isAlive = false;
                    _commandEnqueue.Set();
                }
                Studio.Instance.Events.CommandEvents.RaiseAfterDo(command);
                if (!(command is ICommandNoActivateMainForm))
                {
                    Studio.Instance.MainForm.Activate();
                }
                Studio.Instance.ActiveItem = 
                    Studio.Instance.Workspace.IsOpened ? oldActiveItem : null;
            }
            catch (Exception exc)
            {
                // The log entry names the command's type, and the exception is swallowed. Any
                // steps after the throwing point, including the active-item restore, are skipped.
                exc.Log("Command Execution Failed: " + command.GetType().FullName);
            }
        }

        private void DoCommands()
        {
            while (_isAlive)
            {
                _commandEnqueue.WaitOne();
                IsBusy = true;
                BeforeCommands();
                try
                {
                    while (true)
                    {
                        ICommand command;
                        lock (_commandQueue.SyncRoot)
                        {
                            // The command is dequeued under the lock but executed outside it, so
                            // callers can keep enqueuing while it runs.
                            if (_commandQueue.Count > 0)
                            {
                                command = _commandQueue.Dequeue() as ICommand;
                            }
                            else
                            {
                                break;
                            }
                        }
                        DoCommand(command);
                        // Rechecked after each command, so commands queued meanwhile join the same
                        // batch. For example, if B is enqueued while A runs, B runs before the
                        // form is re-enabled.
                        lock (_commandQueue.SyncRoot)
                        {
                            if (_commandQueue.Count == 0)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Log(exc);
                }
                AfterCommands();
                IsBusy = false;
            }
        }

        private void AfterCommands()
        {
            if (!_isAlive)
            {
                return;
            }
            Studio.Instance.MainForm.SetCursor(null);
            Studio.Instance.MainForm.SetEnabled(true);
            ResetStatus();
            Studio.Instance.MainForm.Upp.Refresh();
        }

        private static void ResetStatus()
        {
            var status = Studio.Instance.MainForm.Status;
            status.Message = string.Empty;
            status.Progress.Value = status.Progress.Min;
            status.Progress.Visible = false;
        }

        internal void JoinCommandThread()
        {
            // Returns only after the worker loop exits, which needs _isAlive to have been cleared.
            _commandThread?.Join();
        }
    }
}
