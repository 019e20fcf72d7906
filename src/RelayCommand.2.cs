using System;
using System.Diagnostics;
using System.Windows.Input;

namespace VideoCompressor
{
  /// <summary>
  /// A command whose sole purpose is to 
  /// relay its functionality to other
  /// objects by invoking delegates. The
  /// default return value for the CanExecute
  /// method is 'true'.
  /// </summary>
  internal class RelayCommand : ICommand
  {
    private readonly Action<object> _execute;

    private readonly Predicate<object> _canExecute;

    #region Constructors

    /// <summary>
    /// Creates a new command that can always execute.
    /// </summary>
    /// <param name="execute">The execution logic.</param>
    public RelayCommand(Action<object> execute)
        : this(execute, null)
    {
    }

    /// <summary>
    /// Creates a new command.
    /// </summary>
    /// <param name="execute">The execution logic.</param>
    /// <param name="canExecute">The execution status logic.</param>
    public RelayCommand(Action<object> execute, Predicate<object> canExecute)
    {
      // Rejected here, so a missing action fails at construction rather than on the first Execute.
      if (execute == null)
        throw new ArgumentNullException("execute");

      _execute = execute;
      _canExecute = canExecute;
    }

    #endregion // Constructors

    #region ICommand Members

    [DebuggerStepThrough]
    public bool CanExecute(object parameter)
    {
      // Without a predicate the command is always enabled.
      return _canExecute == null ? true : _canExecute(parameter);
    }

    /// <summary>
    /// Tied to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own triggers
    /// such as focus and input changes. This class has no method to raise it directly.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    public void Execute(object parameter)
    {
      _execute(parameter);
    }

    #endregion // ICommand Members
  }
}
