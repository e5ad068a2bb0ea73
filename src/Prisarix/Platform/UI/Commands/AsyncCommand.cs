using System;
using System.Threading.Tasks;

namespace Prisarix.Platform.UI.Commands
{
    /// <summary>
    /// A command that runs an asynchronous delegate, one run at a time: while a run is in progress
    /// CanExecute is false, so a control bound to the command disables itself until the run ends.
    /// Execute starts the run and returns at its first await; ExecuteAsync can be awaited.
    /// </summary>
    public sealed class AsyncCommand : IAsyncCommand
    {
        private readonly Func<object, Task> _execute;
        private readonly Predicate<object> _canExecute;
        private bool _isExecuting;

        public AsyncCommand(Func<object, Task> execute, Predicate<object> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return !_isExecuting && (_canExecute == null || _canExecute(parameter));
        }

        /// <summary>
        /// Starts the run without waiting for it; a failure of the delegate is rethrown on the
        /// caller's synchronisation context, as for any async void handler.
        /// </summary>
        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter).ConfigureAwait(true);
        }

        public async Task ExecuteAsync(object parameter)
        {
            // A second start while a run is in progress is ignored.
            if (!CanExecute(parameter))
            {
                return;
            }

            _isExecuting = true;
            RaiseCanExecuteChanged();
            try
            {
                await _execute(parameter).ConfigureAwait(true);
            }
            finally
            {
                _isExecuting = false;
                RaiseCanExecuteChanged();
            }
        }

        private void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
