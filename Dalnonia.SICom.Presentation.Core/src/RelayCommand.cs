/*
 * Wraps an action as a WPF ICommand. CanExecute always returns true, so a bound control stays
 * enabled and passes its command parameter straight to the action.
 */
namespace Dalnonia.SICom.Presentation.Core
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs the given action; it can always execute.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Action<object> _Execute;

        #endregion

        #region Constructors

        public RelayCommand(Action<object> execute)
        {
            // A null action is rejected here, so Execute can call it without checking.
            if (execute == null)
                throw new ArgumentNullException("execute");
            this._Execute = execute;
        }

        #endregion

        #region ICommand Members

        public event EventHandler CanExecuteChanged
        {
            // Handlers are forwarded to CommandManager.RequerySuggested, so they hear WPF's global
            // requery signal. This class raises no event of its own.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            this._Execute(parameter);
        }

        #endregion
    }
}
