/*
 * Adapts typed delegates to ICommand so a bound control can run an action with a parameter of type
 * T. CanExecute accepts only a parameter that is a T, then asks the predicate. Execute repeats
 * that check before running the action. Exceptions from either delegate go to the error callback,
 * except OperationCanceledException, which is dropped.
 */
using System;
using System.Windows.Input;
using Prisarix.Guard;

namespace Prisarix.AgentChat.Presentation
{
    /// <summary>
    /// Represents relay command having its execution parameter of a supplied type.
    /// </summary>
    internal sealed class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;
        private readonly Action<Exception> _onError;

        /// <summary/>
        public RelayCommand(Action<T> execute, Func<T, bool> canExecute, Action<Exception> onError)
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
        public bool CanExecute(object? parameter) => parameter is T p && GetCanExecuteResult(p);

        /// <inheritdoc />
        public void Execute(object? parameter)
        {
            // The check is repeated because Execute may be called without CanExecute first. The
            // pattern test also gives the typed value. A null parameter always fails "is T", even
            // for a nullable T, so the action never runs with null.
            if (!CanExecute(parameter) || parameter is not T p)
            {
                return;
            }

            try
            {
                _execute(p);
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
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool GetCanExecuteResult(T p)
        {
            try
            {
                return _canExecute(p);
            }
            catch (OperationCanceledException)
            {
                // expected
                return false;
            }
            catch (Exception exception)
            {
                // A throwing predicate is reported and then treated as disabled, so no exception
                // reaches the caller of CanExecute.
                _onError(exception);
                return false;
            }
        }
    }
}
