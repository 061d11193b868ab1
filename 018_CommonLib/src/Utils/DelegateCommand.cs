/*
 * Wraps an action as a WPF ICommand, with an optional predicate that decides whether it is
 * enabled. Execute runs the action only after CanExecute passes, and change notification is handed
 * to CommandManager.RequerySuggested, so WPF re-queries bound controls on its own.
 */
using System;
using System.Windows.Input;

namespace CommonLib.Utils
{
    public class DelegateCommand : ICommand
    {
        public DelegateCommand(Action commandAction, Func<bool>? canExecuteFunc = null)
        {
            // Discards the command parameter so both constructors can store one Action<object?>.
            CommandAction = (object? dummy) => commandAction();
            CanExecuteFunc = canExecuteFunc;
        }
        public DelegateCommand(Action<object?> commandAction, Func<bool>? canExecuteFunc = null)
        {
            CommandAction = commandAction;
            CanExecuteFunc = canExecuteFunc;
        }
        public Action<object?>? CommandAction { get; set; }
        public Func<bool>? CanExecuteFunc { get; set; }

        public void Execute(object? parameter)
        {
            if (CanExecute(parameter))
            {
                CommandAction?.Invoke(parameter);
            }
        }

        public bool CanExecute(object? parameter)
        {
            // With no predicate the command is enabled; the parameter is never consulted.
            bool result = CanExecuteFunc == null || CanExecuteFunc();
            return result;
        }
        public event EventHandler? CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }
}
