using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Prisarix.Guard;

namespace Prisarix.AgentChat.Presentation
{
    // Runs one piece of work, once at a time. CanExecute turns false while
    // it runs and whenever the supplied predicate does, so a control bound
    // to the command disables itself on its own. A failure that escapes
    // the work callback is reported through onError rather than left as an
    // unobserved task.
    internal sealed class AsyncCommand : ICommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool>  _canExecute;
        private readonly Action<Exception> _onError;

        public AsyncCommand(Func<Task> execute, Func<bool> canExecute, Action<Exception> onError)
        {
            ThrowIf.Argument.IsNull(execute, nameof(execute));
            ThrowIf.Argument.IsNull(canExecute, nameof(canExecute));
            ThrowIf.Argument.IsNull(onError, nameof(onError));

            _execute = execute;
            _canExecute = canExecute;
            _onError = onError;
        }

        public event EventHandler? CanExecuteChanged;

        public bool IsRunning { get; private set; }

        public bool CanExecute(object? parameter) => !IsRunning && _canExecute();

        /// <summary>
        /// The task is discarded because ExecuteAsync reports its own failures through onError and
        /// never rethrows them.
        /// </summary>
        public void Execute(object? parameter) => _ = ExecuteAsync();

        public async Task ExecuteAsync()
        {
            // Guards against a second start while a run is in progress, and against a start the
            // predicate now forbids. A bound control may still fire Execute before it has
            // re-queried CanExecute.
            if (!CanExecute(null))
            {
                return;
            }

            // The flag is set and announced before the first await, so bound controls disable
            // before the work can yield.
            IsRunning = true;
            RaiseCanExecuteChanged();

            try
            {
                // Resumes on the captured context, so the finally block and its CanExecuteChanged
                // run on the same thread that started the command.
                await _execute().ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                // A cancelled run is not a failure to report.
            }
            catch (Exception ex)
            {
                _onError(ex);
            }
            finally
            {
                // Runs on success, cancellation and failure alike, so the command never stays
                // disabled after a run.
                IsRunning = false;
                RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
