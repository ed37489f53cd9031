namespace ZenlaNia.Citavi.DbServer.Management
{
	public static class UserExtensions
	{
		#region Methods

		/// <summary>
		/// True when the two snapshots of a user differ in any of the program's roles, or only one exists.
		/// </summary>
		public static bool PermissionChanged(ManagedUser before, ManagedUser after)
		{
			if (before == null || after == null)
				return before != after;

			return before.IsDbOwner != after.IsDbOwner ||
				   before.CanManageUsers != after.CanManageUsers ||
				   before.CanCreateProjects != after.CanCreateProjects ||
				   before.IsSettingsAdmin != after.IsSettingsAdmin;
		}

		#endregion
	}
}
