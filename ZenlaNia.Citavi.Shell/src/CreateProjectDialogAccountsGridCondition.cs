using System;
using Infragistics.Win;
using ZenlaNia.RegularExpressions;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Marks a cell of the accounts grid in <see cref="CreateProjectDialog"/> whose value is missing
	/// or, for the e-mail address, not valid.
	/// </summary>
	class CreateProjectDialogAccountsGridCondition : ICondition
	{
		#region Fields

		public static readonly CreateProjectDialogAccountsGridCondition EMail = new CreateProjectDialogAccountsGridCondition(value => !new EMailValidationSimpleRegex().IsMatch(value));
		public static readonly CreateProjectDialogAccountsGridCondition Password = new CreateProjectDialogAccountsGridCondition(null);
		public static readonly CreateProjectDialogAccountsGridCondition Role = new CreateProjectDialogAccountsGridCondition(null);

		readonly Predicate<string> _isInvalid;

		#endregion

		#region Constructors

		CreateProjectDialogAccountsGridCondition(Predicate<string> isInvalid)
		{
			_isInvalid = isInvalid;
		}

		#endregion

		#region ICondition

		/// <summary>
		/// The conditions never change.
		/// </summary>
		event EventHandler ICondition.PropertyChanged { add { } remove { } }

		public bool Matches(object value, IConditionContextProvider contextProvider)
		{
			var text = value?.ToString();
			return string.IsNullOrEmpty(text) || _isInvalid?.Invoke(text) == true;
		}

		#endregion
	}
}
