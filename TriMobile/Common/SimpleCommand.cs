/*
 * Three ICommand adapters that wrap delegates. SimpleCommand runs an action and can be gated by an
 * optional predicate. SimpleFunction<T> returns the delegate's result when called through its
 * typed Execute. SimpleCommand<T> casts the parameter to T before running its action.
 */
using System;
using System.Windows.Input;

namespace TriMobile.Common
{
    public class SimpleCommand : ICommand
    {
        private readonly Action<object> _action;
        private readonly Func<object, bool> _canExecuteFunc;

        public SimpleCommand(Action<object> executeAction, Func<object, bool> canExecuteFunc = null)
        {
            _action = executeAction;
            _canExecuteFunc = canExecuteFunc;
        }

        public void Execute(object parameter)
        {
            _action(parameter);
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // With no predicate given, the command can run for every parameter.
            return _canExecuteFunc == null || _canExecuteFunc(parameter);
        }
    }

    public class SimpleFunction<T> : ICommand
    {
        private readonly Func<object, T> _function;

        public SimpleFunction(Func<object, T> executeAction)
        {
            _function = executeAction;
        }

        /// <summary>
        /// The typed overload returns the result to direct callers; a binding that calls
        /// ICommand.Execute gets the explicit version below, which discards it.
        /// </summary>
        public T Execute(object parameter)
        {
            return _function(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        void ICommand.Execute(object parameter)
        {
            _function(parameter);
        }

        public event EventHandler CanExecuteChanged;
    }

    public class SimpleCommand<T> : ICommand
    {
        private Action<T> action;
        public event EventHandler CanExecuteChanged;

        public SimpleCommand(Action<T> executeAction)
        {
            action = executeAction;
        }

        public void Execute(object parameter)
        {
            // The parameter goes through a direct cast, so a parameter of another type throws
            // InvalidCastException, and null throws when T is a value type.
            action((T)parameter);
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }
    }
}
