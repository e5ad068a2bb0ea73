/*
 * Adapts parameterless delegates to ICommand. The command parameter is ignored, CanExecute asks
 * the predicate, and Execute runs the action only when that predicate returns true at that moment.
 * Exceptions from either delegate go to the error callback, while OperationCanceledException is
 * swallowed so cancellation stays silent.
 */
using System;
using System.Windows.Input;
using Prisarix.Guard;

namespace Prisarix.AgentChat.Presentation
{
    /// <inheritdoc />
    internal sealed class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;
        private readonly Action<Exception> _onError;

        /// <summary/>
        public RelayCommand(Action execute, Func<bool> canExecute, Action<Exception> onError)
        {
            ThrowIf.Argument.IsNull(execute, nameof(execute));
            ThrowIf.Argument.IsNull(canExecute, nameof(canExecute));
            ThrowIf.Argument.IsNull(onError, nameof(onError));

            _execute = execute;
            _canExecute = canExecute;
            _onError = onError;
        }

        /// <inheritdoc />
        public event EventHandler? CanExecuteChanged;

        /// <inheritdoc />
        public bool CanExecute(object? parameter) => GetCanExecuteResult();

        /// <inheritdoc />
        public void Execute(object? parameter)
        {
            // The predicate is checked again here because a caller may invoke Execute without
            // first checking CanExecute.
            if (!CanExecute(null))
            {
                return;
            }

            try
            {
                _execute();
            }
            catch (OperationCanceledException)
            {
                // expected
            }
            catch (Exception exception)
            {
                _onError(exception);
            }
        }

        /// <inheritdoc />
        public void RaiseCanExecuteChanged()
        {
            // The event fires only when this is called, since the command does not watch what its
            // predicate reads.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool GetCanExecuteResult()
        {
            try
            {
                return _canExecute();
            }
            catch (OperationCanceledException)
            {
                // expected
                return false;
            }
            catch (Exception exception)
            {
                // A failing predicate is reported, and the command then reads as disabled instead
                // of throwing into the caller.
                _onError(exception);
                return false;
            }
        }
    }
}
