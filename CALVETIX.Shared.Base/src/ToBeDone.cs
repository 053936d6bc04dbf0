using System;

namespace CALVETIX.Shared.Base
{
	/// <summary>
	/// Attribute for tagging a program part in need of further work.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
	public class ToBeDone : Attribute
	{
		#region Data
		private string programmerFrom = string.Empty;

		private string programmerTo = string.Empty;

		private string description = string.Empty;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ToBeDone class.
		/// </summary>
		/// <param name="progFrom">The starting programmer.</param>
		/// <param name="progTo">The programmer that is responsible for further work.</param>
		/// <param name="des">Further work description.</param>
		public ToBeDone(string progFrom, string progTo, string des)
		{
			programmerFrom = progFrom;
			programmerTo = progTo;
			description = des;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the starting programmer.
		/// </summary>
		/// <value>Abbreviation for programmer that started this part.</value>
		public string ProgrammerFrom
		{
			get
			{
				return programmerFrom;
			}

			set
			{
				programmerFrom = value;
			}
		}

		/// <summary>
		/// Gets or sets the programmer to.
		/// </summary>
		/// <value>Abbreviation for programmer that has to go on.</value>
		public string ProgrammerTo
		{
			get
			{
				return programmerTo;
			}

			set
			{
				programmerTo = value;
			}
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The task's description.</value>
		public string Description
		{
			get
			{
				return description;
			}

			set
			{
				description = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Overrides standard method for creating string of object.
		/// </summary>
		/// <returns>ToBeDone object string.</returns>
		public override string ToString()
		{
			// Format is "from -> to", with ": description" appended only when the description is
			// not empty.
			var toBeDoneString = programmerFrom + " -> " + programmerTo;
			// A null description also takes this branch, and concatenating null appends nothing.
			if (description != string.Empty)
			{
				toBeDoneString += ": ";
				toBeDoneString += description;
			}

			return toBeDoneString;
		}
		#endregion
	}
}
