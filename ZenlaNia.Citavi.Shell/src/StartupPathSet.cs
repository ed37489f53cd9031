/*
 * Holds two folder paths, the application folder and the user data folder, each in two linked
 * forms. One form is the full path; the other is a portable form in which known locations are
 * replaced by the tokens %CurrentDrive%\, %DesktopDirectory%\, %Personal%\ and %MyDocuments%\.
 * Only one form of each pair needs to be stored. Setting one form clears the other, and the
 * cleared form is rebuilt from its partner the next time it is read, then cached. The two pairs
 * are independent and follow the same rules.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	internal class StartupPathSet
	{
		#region ApplicationFolderPathWithVariables

		/// <summary>
		/// Cache of the token form; null or empty means it must be rebuilt from
		/// _applicationFolderFullPath.
		/// </summary>
		private string _applicationFolderPathWithVariables;
		public string ApplicationFolderPathWithVariables
		{
			get
			{
				if (string.IsNullOrEmpty(this._applicationFolderPathWithVariables))
				{
					// With neither form known, the getter returns null and caches nothing.
					if (string.IsNullOrEmpty(this._applicationFolderFullPath))
						return null;

					this._applicationFolderPathWithVariables = this._applicationFolderFullPath;

					// Applies only when Environment.DriveType reports a removable drive and the
					// path lies on the drive the application started from. Example: started from
					// E:\ with full path E:\Citavi\Data, the root E:\ is 3 characters long, so
					// Substring(3) gives Citavi\Data and the result is %CurrentDrive%\Citavi\Data.
					if (Environment.DriveType == DriveType.Removable && this._applicationFolderFullPath.StartsWith(Path.GetPathRoot(Application.StartupPath)))
						this._applicationFolderPathWithVariables = "%CurrentDrive%\\" + this._applicationFolderPathWithVariables.Substring(Path.GetPathRoot(Application.StartupPath).Length);

					// The IsNullOrEmpty check matters because Contains of an empty folder path is
					// true for every string, and Replace with an empty old value would throw.
					if (this._applicationFolderPathWithVariables.Contains(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory)) && !String.IsNullOrEmpty(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory)))
						this._applicationFolderPathWithVariables = this._applicationFolderPathWithVariables.Replace(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), "%DesktopDirectory%\\");

					// Replacements run in order on the already changed string, so a desktop folder
					// inside the documents folder is tokenised as desktop first.
					if (this._applicationFolderPathWithVariables.Contains(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)) && !String.IsNullOrEmpty(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)))
						this._applicationFolderPathWithVariables = this._applicationFolderPathWithVariables.Replace(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "%Personal%\\");

					if (this._applicationFolderPathWithVariables.Contains(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)) && !String.IsNullOrEmpty(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)))
						this._applicationFolderPathWithVariables = this._applicationFolderPathWithVariables.Replace(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "%MyDocuments%\\");
				}

				// Once built, the value stays cached; later changes to the drive or special
				// folders are not picked up until a setter clears it.
				return this._applicationFolderPathWithVariables;
			}

			set
			{
				// Assigning a value equal to the cached one, ignoring case, keeps both forms
				// unchanged; two nulls also compare equal.
				if (StringComparer.OrdinalIgnoreCase.Compare(value, this._applicationFolderPathWithVariables) == 0)
					return;

				this._applicationFolderPathWithVariables = value;
				// Clearing the partner makes ApplicationFolderFullPath rebuild itself from this
				// value on its next read.
				this._applicationFolderFullPath = null;
			}
		}
		#endregion

		#region ApplicationFolderFullPath

		/// <summary>
		/// Cache of the expanded path; null or empty means it is rebuilt from the token form.
		/// </summary>
		private string _applicationFolderFullPath;
		public string ApplicationFolderFullPath
		{
			get
			{
				if (string.IsNullOrEmpty(this._applicationFolderFullPath))
				{
					if (string.IsNullOrEmpty(this._applicationFolderPathWithVariables))
						return null;

					this._applicationFolderFullPath = this._applicationFolderPathWithVariables;

					// %CurrentDrive%\ is expanded only on a removable drive, to the root of the
					// drive the application started from. For example, %CurrentDrive%\Citavi\Data
					// becomes E:\Citavi\Data when started from E:\. Otherwise the token is left as
					// it stands.
					if (Environment.DriveType == DriveType.Removable && this._applicationFolderFullPath.Contains("%CurrentDrive%\\"))
						this._applicationFolderFullPath = this._applicationFolderFullPath.Replace("%CurrentDrive%\\", Path.GetPathRoot(Application.StartupPath));

					if (this._applicationFolderFullPath.Contains("%DesktopDirectory%\\"))
						this._applicationFolderFullPath = this._applicationFolderFullPath.Replace("%DesktopDirectory%\\", System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory));

					if (this._applicationFolderFullPath.Contains("%Personal%\\"))
						this._applicationFolderFullPath = this._applicationFolderFullPath.Replace("%Personal%\\", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));

					// %MyDocuments%\ resolves to the same Personal folder as %Personal%\, so
					// strings using either token expand alike.
					if (this._applicationFolderFullPath.Contains("%MyDocuments%\\"))
						this._applicationFolderFullPath = this._applicationFolderFullPath.Replace("%MyDocuments%\\", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
				}

				return this._applicationFolderFullPath;
			}

			set
			{
				// Same rule as the token setter: a value equal ignoring case changes nothing, and
				// any other value clears the token form for rebuilding.
				if (StringComparer.OrdinalIgnoreCase.Compare(value, this._applicationFolderFullPath) == 0)
					return;

				this._applicationFolderFullPath = value;
				this._applicationFolderPathWithVariables = null;
			}
		}
		#endregion

		#region UserDataFolderPathWithVariables

		/// <summary>
		/// The user data pair repeats the application folder logic with its own caches, so the two
		/// folders never affect each other.
		/// </summary>
		private string _userDataFolderPathWithVariables;
		public string UserDataFolderPathWithVariables
		{
			get
			{
				if (string.IsNullOrEmpty(this._userDataFolderPathWithVariables))
				{
					if (string.IsNullOrEmpty(this._userDataFolderFullPath))
						return null;

					this._userDataFolderPathWithVariables = this._userDataFolderFullPath;

					// The %CurrentDrive% token applies only to a path under the startup drive's
					// root; a user data folder on another drive keeps its drive letter.
					if (Environment.DriveType == DriveType.Removable && this._userDataFolderFullPath.StartsWith(Path.GetPathRoot(Application.StartupPath)))
						this._userDataFolderPathWithVariables = "%CurrentDrive%\\" + this._userDataFolderPathWithVariables.Substring(Path.GetPathRoot(Application.StartupPath).Length);

					if (this._userDataFolderPathWithVariables.Contains(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory)) && !String.IsNullOrEmpty(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory)))
						this._userDataFolderPathWithVariables = this._userDataFolderPathWithVariables.Replace(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), "%DesktopDirectory%\\");

					if (this._userDataFolderPathWithVariables.Contains(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)) && !String.IsNullOrEmpty(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)))
						this._userDataFolderPathWithVariables = this._userDataFolderPathWithVariables.Replace(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "%Personal%\\");

					if (this._userDataFolderPathWithVariables.Contains(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)) && !String.IsNullOrEmpty(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)))
						this._userDataFolderPathWithVariables = this._userDataFolderPathWithVariables.Replace(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "%MyDocuments%\\");
				}

				return this._userDataFolderPathWithVariables;
			}

			set
			{
				if (StringComparer.OrdinalIgnoreCase.Compare(value, this._userDataFolderPathWithVariables) == 0)
					return;

				this._userDataFolderPathWithVariables = value;
				this._userDataFolderFullPath = null;
			}
		}
		#endregion

		#region UserDataFolderFullPath

		/// <summary>
		/// Cache of the expanded user data path, cleared whenever UserDataFolderPathWithVariables
		/// is assigned a different value.
		/// </summary>
		private string _userDataFolderFullPath;
		public string UserDataFolderFullPath
		{
			get
			{
				if (string.IsNullOrEmpty(this._userDataFolderFullPath))
				{
					if (string.IsNullOrEmpty(this._userDataFolderPathWithVariables))
						return null;

					this._userDataFolderFullPath = this._userDataFolderPathWithVariables;

					// Tokens are expanded in a fixed order, each Replace acting on the result of
					// the one before.
					if (Environment.DriveType == DriveType.Removable && this._userDataFolderFullPath.Contains("%CurrentDrive%\\"))
						this._userDataFolderFullPath = this._userDataFolderFullPath.Replace("%CurrentDrive%\\", Path.GetPathRoot(Application.StartupPath));

					if (this._userDataFolderFullPath.Contains("%DesktopDirectory%\\"))
						this._userDataFolderFullPath = this._userDataFolderFullPath.Replace("%DesktopDirectory%\\", System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory));

					if (this._userDataFolderFullPath.Contains("%Personal%\\"))
						this._userDataFolderFullPath = this._userDataFolderFullPath.Replace("%Personal%\\", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));

					if (this._userDataFolderFullPath.Contains("%MyDocuments%\\"))
						this._userDataFolderFullPath = this._userDataFolderFullPath.Replace("%MyDocuments%\\", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
				}

				return this._userDataFolderFullPath;
			}

			set
			{
				if (StringComparer.OrdinalIgnoreCase.Compare(value, this._userDataFolderFullPath) == 0)
					return;

				this._userDataFolderFullPath = value;
				// After this, UserDataFolderPathWithVariables recomputes the token form from the
				// new full path on its next read.
				this._userDataFolderPathWithVariables = null;
			}
		}
		#endregion
	}
}
