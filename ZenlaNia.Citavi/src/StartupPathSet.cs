using System;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// StartupPathSet holds the ApplicationFolder and UserDataFolder. With Environment.CollapseEnvironmentVariables
	/// and Environment.ExpandEnvironmentVariables these folders gain a version independence.
	/// </summary>
	internal class StartupPathSet
	{
		#region Fields

		/// <summary>
		/// Each folder is kept in two forms, with variables and fully expanded. Setting one form
		/// clears the other, and the cleared form is rebuilt lazily from the one that remains on
		/// the next read.
		/// </summary>
		private String _applicationFolderWithVariables;
		private String _applicationFolderFullPath;

		private String _userDataFolderWithVariables;
		private String _userDataFolderFullPath;
	
		#endregion

		#region Properties

		/// <summary>
		/// The application folder with '%' encapsulated variables where the version number is possibly present.
		/// </summary>
		public String ApplicationFolderWithVariables
		{
			get
			{
				// Empty counts the same as unset, so an empty cached value is recomputed rather
				// than returned.
				if (String.IsNullOrEmpty(_applicationFolderWithVariables))
				{
					// With neither form known, the result is null, not an empty string.
					if (String.IsNullOrEmpty(_applicationFolderFullPath)) return null;
					_applicationFolderWithVariables = Environment.CollapseEnvironmentVariables(_applicationFolderFullPath);
				}

				return _applicationFolderWithVariables;
			}
			set
			{
				// Paths differing only in letter case count as equal. Such an assignment is
				// ignored, so the old casing stays and the expanded form is not cleared.
				if (StringComparer.OrdinalIgnoreCase.Compare(value, _applicationFolderWithVariables) == 0)
					return;

				_applicationFolderWithVariables = value;
				// Drop the stale expanded path; ApplicationFolderFullPath expands this new value
				// on its next read.
				_applicationFolderFullPath = null;
			}
		}

		/// <summary>
		/// The application folder path with all variables expanded.
		/// </summary>
		public String ApplicationFolderFullPath
		{
			get
			{
				if (String.IsNullOrEmpty(_applicationFolderFullPath))
				{
					if (String.IsNullOrEmpty(_applicationFolderWithVariables)) return null;
					_applicationFolderFullPath = Environment.ExpandEnvironmentVariables(_applicationFolderWithVariables);
				}

				return _applicationFolderFullPath;
			}
			set
			{
				if (StringComparer.OrdinalIgnoreCase.Compare(value, _applicationFolderFullPath) == 0)
					return;

				_applicationFolderFullPath = value;
				// Drop the stale variable form; ApplicationFolderWithVariables collapses this new
				// path on its next read.
				_applicationFolderWithVariables = null;
			}
		}

		public bool IsFirstStartDefaultFolder { get; set; }

		public bool IsOverridingFolder { get; set; }

		/// <summary>
		/// The user data folder with '%' encapsulated variables.
		/// </summary>
		public String UserDataFolderWithVariables
		{
			get
			{
				// Same lazy two-way cache as the application folder: empty means unset, and null
				// is returned when both forms are missing.
				if (String.IsNullOrEmpty(_userDataFolderWithVariables))
				{
					if (String.IsNullOrEmpty(_userDataFolderFullPath)) return null;
					_userDataFolderWithVariables = Environment.CollapseEnvironmentVariables(_userDataFolderFullPath);
				}

				return _userDataFolderWithVariables;
			}
			set
			{
				// Case-insensitive no-op check; an equal value keeps the cached full path.
				if (StringComparer.OrdinalIgnoreCase.Compare(value, _userDataFolderWithVariables) == 0)
					return;

				_userDataFolderWithVariables = value;
				_userDataFolderFullPath = null;
			}
		}

		/// <summary>
		/// The user data folder with all variables expanded.
		/// </summary>
		public String UserDataFolderFullPath
		{
			get
			{
				if (String.IsNullOrEmpty(_userDataFolderFullPath))
				{
					if (String.IsNullOrEmpty(_userDataFolderWithVariables)) return null;
					_userDataFolderFullPath = Environment.ExpandEnvironmentVariables(_userDataFolderWithVariables);
				}

				return _userDataFolderFullPath;
			}
			set
			{
				if (StringComparer.OrdinalIgnoreCase.Compare(value, _userDataFolderFullPath) == 0)
					return;

				_userDataFolderFullPath = value;
				// Clear the variable form so it is collapsed again from the new full path.
				_userDataFolderWithVariables = null;
			}
		}
	}
	#endregion
}
