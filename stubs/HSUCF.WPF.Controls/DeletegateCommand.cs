// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): generic delegate command.
using System;
using System.Windows.Input;

namespace HSUCF.WPF.Controls
{
    public partial class DeletegateCommand : DeletegateCommand<object>
    {
        public DeletegateCommand(Action execute, Func<bool> canExecute = null)
            : base(p => execute(), canExecute == null ? (Func<object, bool>)null : p => canExecute())
        {
        }
    }

    public partial class DeletegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DeletegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter == null ? default(T) : (T)parameter);

        public void Execute(object parameter) => _execute(parameter == null ? default(T) : (T)parameter);
    }
}
