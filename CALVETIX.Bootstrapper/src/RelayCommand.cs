using System;
using System.Diagnostics;
using System.Windows.Input;

namespace CALVETIX.Bootstrapper
{
	/// <summary>
	/// ICommand that forwards to delegates so view models can expose actions without a command
	/// class for each.
	/// </summary>
	internal class RelayCommand : ICommand
	{
		#region Private Fileds

		private readonly Action<object> execute;
		private readonly Predicate<object> canExecute;

		#endregion Private Fileds

		#region Constructor

		public RelayCommand(Action<object> execute)
			: this(execute, null)
        {
		}

		public RelayCommand(Action<object> execute, Predicate<object> canExecute)
		{
			this.execute = execute;
			this.canExecute = canExecute;
		}

		#endregion Constructor

		#region ICommand Members

		/// <summary>
		/// Defines the method that determines whether the command can execute in its current state.
		/// </summary>
		/// <returns>
		/// Returns true if this command can be executed; otherwise, false.
		/// </returns>
		/// <param name="parameter">Data used by the command.  If the 
		///command does not require data to be passed, this object can be set to null.
		///</param>
		[DebuggerStepThrough]
		public bool CanExecute(object parameter)
		{
			// With no predicate the command can always execute.
			return this.canExecute == null ? true : this.canExecute(parameter);
		}

		/// <summary>
		/// Handlers are passed to CommandManager, so WPF re-queries CanExecute when it suggests a
		/// requery. This class never raises the event itself.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add
			{
				CommandManager.RequerySuggested += value;
			}
			remove
			{
				CommandManager.RequerySuggested -= value;
			}
		}

		/// <summary>
		/// Defines the method to be called when the command is invoked.
		/// </summary>
		/// <param name="parameter">Data used by the command.  If the command 
		///does not require data to be passed, this object can be set to null.
		///</param>
		public void Execute(object parameter)
		{
			this.execute(parameter);
		}

		#endregion ICommand Members
	}
}
