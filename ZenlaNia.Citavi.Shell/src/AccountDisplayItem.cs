/*
 * Wraps an Account as an editable, bindable row that holds e-mail, password and role as strings
 * and raises PropertyChanged only when a setter stores a new value. Built from an existing
 * Account, it never loads the real password and shows ten asterisks instead, which IsChanged and
 * GetPassword read as "password untouched". The role is kept as a uniform name and shown localized
 * through TeamRole. BeginEdit, CancelEdit and EndEdit back up, restore or drop the three fields.
 */
using System;
using System.ComponentModel;

namespace ZenlaNia.Citavi.Shell
{
	class AccountDisplayItem : IEditableObject, INotifyPropertyChanged
	{
		#region Events

		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged is null)
				return;

			PropertyChanged(this, e);
		}

		#endregion

		#region Private Variables

		string _email     = string.Empty;
		string _password  = string.Empty;
		/// <summary>
		/// Uniform role name used by items made with the parameterless constructor; the Role getter
		/// localizes it for display.
		/// </summary>
		string _role      = "Reader";

		// Backups
		string _emailBackup;
		string _passwordBackup;
		string _roleBackup;

		// Flags
		bool _inEdit;

		#endregion

		public AccountDisplayItem() { }
		public AccountDisplayItem(Account account)
		{
			Account   = account;
			_email    = account.EMail;
			// Ten asterisks stand in for the password. GetPassword and IsChanged match exactly
			// this string.
			_password = new string('*', 10);
			_role     = account.Role.Name;
		}

		#region Properties

		internal Account Account { get; set; }

		public string EMail
		{
			get => _email;
			set
			{
				// Control characters are stripped first, and the comparison ignores case, so
				// changing only the case of an e-mail stores nothing and raises no event.
				value = value.Clean(IllegalCharacters.Control);
				if (value.Equals(_email, StringComparison.OrdinalIgnoreCase))
					return;

				_email = value;

				OnPropertyChanged(new PropertyChangedEventArgs(nameof(EMail)));

				// A new item gets a generated password with its first e-mail, through the Password
				// setter so that its own change event fires too.
				if (string.IsNullOrEmpty(_password))
					Password = Security.RandomPassword.Generate();
			}
		}

		/// <summary>
		/// Returns false for new items. Otherwise it returns true if the e-mail differs ignoring
		/// case, or if the password is neither the placeholder nor unchanged per
		/// Account.IsChangedPassword; failing both, it compares role names. Example: same e-mail,
		/// "**********", role "Reader" against account role "Reader" gives false.
		/// </summary>
		internal bool IsChanged
		{
			get
			{
				if (Account == null)
					return false;

				if (Account.EMail.Equals(_email, StringComparison.OrdinalIgnoreCase))
				{
					if (_password.Equals(new string('*', 10), StringComparison.Ordinal) || Account.IsChangedPassword(_password) == false)
					{
						return Account.Role.Name.Equals(_role, StringComparison.OrdinalIgnoreCase) == false;
					}
				}

				return true;
			}
		}

		internal bool IsNew => Account == null;

		public string Password
		{
			get => _password;
			set
			{
				value = value.Clean();
				if (value.Equals(_password, StringComparison.Ordinal))
					return;

				_password = value;

				OnPropertyChanged(new PropertyChangedEventArgs(nameof(Password)));
			}
		}

		public string Role
		{
			get
			{
				return
					string.IsNullOrEmpty(_role) ?
					string.Empty                :
					TeamRole.GetNameLocalizedFromUniformRoleName(_role);
			}
			set
			{
				value = value.Clean();
				if (value.Equals(_role, StringComparison.OrdinalIgnoreCase))
					return;

				_role = TeamRole.GetUniformRoleNameFromNameLocalized(value);
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(Role)));
			}
		}

		#endregion

		#region Methods

		public Account GetAccount(Project project)
		{
			return new Account(project, EMail, _password, GetRole(project));
		}

		internal string GetPassword()
		{
			// Maps the placeholder to an empty string so callers can tell that no new password was
			// entered.
			return
				_password.Equals(new string('*', 10), StringComparison.Ordinal) ?
				string.Empty                                                    :
				_password;
		}

		internal ProjectCreationAccount GetProjectCreationAccount()
		{
			return new ProjectCreationAccount(_email, _password, TeamRole.GetRoleByName(_role));
		}

		internal TeamRole GetRole(Project project)
		{
			return TeamRole.GetRoleByName(_role);
		}

		#endregion

		#region IEditableObject implementation

		void IEditableObject.BeginEdit()
		{
			// Nested BeginEdit calls are ignored, so the first snapshot survives until CancelEdit
			// or EndEdit.
			if (_inEdit)
				return;

			_inEdit = true;

			// Backup Values
			_emailBackup    = _email;
			_passwordBackup = _password;
			_roleBackup     = _role;
		}

		void IEditableObject.CancelEdit()
		{
			if (_inEdit == false)
				return;

			_inEdit = false;

			// Restore Backups
			_email    = _emailBackup;
			_password = _passwordBackup;
			_role     = _roleBackup;
		}

		void IEditableObject.EndEdit()
		{
			if (_inEdit == false)
				return;

			_inEdit = false;

			// EndEdit keeps the edited values and only releases the snapshot.
			_emailBackup    = null;
			_passwordBackup = null;
			_roleBackup     = null;
		}

		#endregion
	}
}
