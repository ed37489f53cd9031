using System;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer
{
	/// <summary>
	/// A command that runs the given action; whether it can run is asked again whenever WPF
	/// re-queries its commands (CommandManager.InvalidateRequerySuggested).
	/// </summary>
	public class RelayCommand : ICommand
	{
		readonly Action<object> _execute;
		readonly Predicate<object> _canExecute;

		public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
		{
			_execute = execute ?? throw new ArgumentNullException(nameof(execute));
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

		public void Execute(object parameter) => _execute(parameter);
	}
}
