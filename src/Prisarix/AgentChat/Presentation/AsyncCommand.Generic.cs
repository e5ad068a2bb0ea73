using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Prisarix.Guard;

namespace Prisarix.AgentChat.Presentation
{
    // Runs one piece of work with a typed argument. The command can execute
    // for any argument of that type; a failure that escapes the work
    // callback is reported through onError.
    internal sealed class AsyncCommand<T> : ICommand
    {
        private readonly Func<T, Task> _execute;
        private readonly Action<Exception> _onError;

        public AsyncCommand(Func<T, Task> execute, Action<Exception> onError)
        {
            ThrowIf.Argument.IsNull(execute, nameof(execute));
            ThrowIf.Argument.IsNull(onError, nameof(onError));

            _execute = execute;
            _onError = onError;
        }

        // Never raised: CanExecute depends only on the argument's type.
        public event EventHandler? CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// A null argument fails the type test even when T is a reference type, so null never
        /// enables the command.
        /// </summary>
        public bool CanExecute(object? parameter) => parameter is T;

        public void Execute(object? parameter)
        {
            if (parameter is T value)
            {
                // An argument of the wrong type, or null, is ignored silently.
                _ = ExecuteAsync(value);
            }
        }

        /// <summary>
        /// Nothing tracks a running call here, so repeated executions may overlap.
        /// </summary>
        public async Task ExecuteAsync(T parameter)
        {
            try
            {
                // Resumes on the captured context so onError runs on the thread that started the
                // call.
                await _execute(parameter).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                // A cancelled run is not a failure to report.
            }
            catch (Exception ex)
            {
                _onError(ex);
            }
        }
    }
}
