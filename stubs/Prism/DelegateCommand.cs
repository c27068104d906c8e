// Stand-in for Prism.Commands.DelegateCommand<T> (Prism.Core 6.3): an ICommand over two delegates.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod = null)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            // This stub accepts a null canExecuteMethod and treats it as always executable,
            // whereas Prism's two-argument constructor throws ArgumentNullException for it.
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Never raised in this stub, which has no RaiseCanExecuteChanged, unlike Prism.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecuteMethod == null || canExecuteMethod((T)parameter);

        public void Execute(object parameter) => executeMethod((T)parameter);
    }
}
