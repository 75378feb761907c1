using System;
using System.Windows.Input;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    ///     Делегат для выполнения действий при обработке событий UI
    /// </summary>
    public class DelegateCommand : ICommand
    {
        #region Constructors and Destructors

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="DelegateCommand"/>.
        /// </summary>
        public DelegateCommand(Action<object> executeDelegate, Func<object, bool> canExecuteDelegate = null)
        {
            this.ExecuteDelegate = executeDelegate;
            this.CanExecuteDelegate = canExecuteDelegate;
        }

        /// <summary>
        /// Leaves both delegates null: CanExecute returns true and Execute does nothing until they
        /// are set.
        /// </summary>
        public DelegateCommand()
        {
        }

        #endregion

        #region Public Events

        /// <summary>
        /// The can execute changed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Handlers are forwarded to CommandManager.RequerySuggested, which holds them
                // weakly, so the subscriber must keep its own reference to the delegate.
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The can execute delegate.
        /// </summary>
        public Func<object, bool> CanExecuteDelegate { get; set; }

        /// <summary>
        /// The execute delegate.
        /// </summary>
        public Action<object> ExecuteDelegate { get; set; }

        /// <summary>
        /// The is visible.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// The name.
        /// </summary>
        public string Name { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The can execute.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // A null CanExecuteDelegate means the command is always enabled.
            return CanExecuteDelegate == null || CanExecuteDelegate(parameter);
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        public void Execute(object parameter)
        {
            if (ExecuteDelegate != null)
            {
                ExecuteDelegate(parameter);
            }
        }

        #endregion
    }
}
