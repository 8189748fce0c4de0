// Stands in for Prism's Microsoft.Practices.Prism.Commands.DelegateCommand (Microsoft.Practices.Prism.dll for
// Silverlight), which no registry serves for this client: a command that calls the delegates it is given.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
  public class DelegateCommand<T> : ICommand
  {
    private readonly Action<T> executeMethod;
    private readonly Func<T, bool> canExecuteMethod;

    public DelegateCommand(Action<T> executeMethod)
      : this(executeMethod, parameter => true)
    {
    }

    public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
    {
      // Null delegates are stored unchecked and fail only when they are called; Prism's
      // constructor throws ArgumentNullException for them.
      this.executeMethod = executeMethod;
      this.canExecuteMethod = canExecuteMethod;
    }

    public event EventHandler CanExecuteChanged;

    public bool CanExecute(T parameter)
    {
      return this.canExecuteMethod(parameter);
    }

    public void Execute(T parameter)
    {
      this.executeMethod(parameter);
    }

    public void RaiseCanExecuteChanged()
    {
      this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    bool ICommand.CanExecute(object parameter)
    {
      return this.CanExecute((T)parameter);
    }

    void ICommand.Execute(object parameter)
    {
      this.Execute((T)parameter);
    }
  }

  public class DelegateCommand : DelegateCommand<object>
  {
    public DelegateCommand(Action executeMethod)
      : this(executeMethod, () => true)
    {
    }

    public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
      : base(parameter => executeMethod(), parameter => canExecuteMethod())
    {
    }

    public bool CanExecute()
    {
      return this.CanExecute(null);
    }

    public void Execute()
    {
      this.Execute(null);
    }
  }
}
