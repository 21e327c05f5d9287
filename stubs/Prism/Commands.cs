// Prism の代替（スタブ）：Prism.Commands のうち、ViewModel が使う DelegateCommand<T> だけ。
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// Action&lt;T&gt; を実行する ICommand
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            this.executeMethod = executeMethod;
        }

        /// <summary>
        /// Handlers are dropped in this stub, unlike Prism, which stores them and raises them on
        /// RaiseCanExecuteChanged.
        /// </summary>
        public event EventHandler? CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object? parameter)
        {
            return true;
        }

        public void Execute(object? parameter)
        {
            executeMethod((T)parameter!);
        }
    }
}
