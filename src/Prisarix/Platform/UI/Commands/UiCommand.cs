/*
 * ICommand adapter that passes each parameter to stored execute and can-execute delegates;
 * subclasses notify listeners through OnCanExecuteChanged.
 */
using System;
using System.Windows.Input;

namespace Prisarix.Platform.UI.Commands
{
    public class UiCommand : ICommand
    {
        /// <summary>
        /// Without a predicate, CanExecute returns true for any parameter.
        /// </summary>
        public UiCommand(Action<object> execute) : this(execute, _ => true)
        {
        }

        public UiCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            // Delegates are not null-checked here; a null one throws only when Execute or
            // CanExecute invokes it.
            _execute = execute;
            _canExecute = canExecute;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged;

        protected void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;
    }
}
