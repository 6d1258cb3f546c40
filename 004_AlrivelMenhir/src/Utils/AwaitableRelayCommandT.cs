using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alrivel.Menhir.Utils
{
    /// <summary>
    /// A command whose action runs asynchronously; ExecuteAsync lets the caller await it.
    /// </summary>
    public class AwaitableRelayCommand<T> : ICommand
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public AwaitableRelayCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public Task ExecuteAsync(T parameter)
        {
            return _execute(parameter);
        }

        /// <summary>
        /// Without a predicate the command can always execute.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute((T)parameter);
        }

        public async void Execute(object parameter)
        {
            await ExecuteAsync((T)parameter);
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }
    }
}
