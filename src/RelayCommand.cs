/*
 * Wraps delegates as a WPF ICommand so view models can bind buttons to methods. Execute forwards
 * to the required action. CanExecute asks the optional predicate, and CommandManager tells
 * bindings when to ask again.
 */
using System;
using System.Windows.Input;

namespace VideoCompressor
{
    /// <summary>
    /// All Commands with the binding attribute:
    /// Command="{Binding ButtonCommand}"
    /// have to be defined in a class like this.
    /// </summary>
    class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled; otherwise the predicate decides for
            // each parameter.
            return _canExecute == null || _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // WPF re-queries CanExecute when CommandManager raises RequerySuggested, so handlers
            // attach there.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
