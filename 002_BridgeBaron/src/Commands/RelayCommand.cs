/*
 * Both classes adapt delegates to ICommand for WPF command binding. The plain RelayCommand ignores
 * the command parameter, while RelayCommand<T> casts it to T and passes it to both delegates.
 * Neither class checks CanExecute again on its own. A view model must call RaiseCanExecuteChanged
 * whenever the predicate's answer may have changed, so that bound controls enable or disable.
 */
using System;
using System.Windows.Input;

namespace BridgeBaron.Commands
{
    /// <summary>
    /// Command that runs a method; CanExecuteChanged is raised by RaiseCanExecuteChanged.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // A command built without a predicate can always run.
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute();
        }

        public void RaiseCanExecuteChanged()
        {
            // Copying the handler first means a subscriber removed between the null check and the
            // call cannot make the invocation null.
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Command whose method takes the command parameter.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // The cast throws when the parameter is not a T. A null parameter passes only when T
            // is a reference or nullable type.
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
