/*
 * A WPF window for administering a server's database users. It seeds an observable user list from
 * the caller, and each command handler calls the Server's async methods and then re-reads state
 * through RefreshCurrentUserAsync or RefreshDataAsync. Users can be added from Active Directory or
 * SQL logins, removed, given or stripped of role memberships, and the server login mode can be
 * switched. IsUpdating is the shared busy flag: every long operation sets it and clears it in a
 * finally block, and it gates the CanExecute handlers, the checkbox handlers and window closing. A
 * failed remove or role change falls back to a full reload through Refresh_Executed so the list
 * matches the server again.
 */
namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.DirectoryServices;
	using System.Linq;
	using System.Text;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Security.Principal;
	using System.Threading;


	using Resources = ZenlaNia.Resources.DbServerManager;
	using ZenlaNia.ApplicationInsights;

	/// <summary>
	/// Interaction logic for ManageUsersView.xaml
	/// </summary>
	public partial class ManageUsersView : Window
	{
		#region Dependency Properties

		/// <summary>
		/// Backs Users. After construction the instance is never replaced: RefreshDataAsync and
		/// Refresh_Executed clear and refill this same collection, so anything bound to it keeps
		/// the same object.
		/// </summary>
		public static readonly DependencyProperty UsersProperty = DependencyProperty.Register(
			name: nameof(Users),
			propertyType: typeof(ObservableCollection<ManagedUser>),
			ownerType: typeof(ManageUsersView),
			typeMetadata: new PropertyMetadata(null));

		/// <summary>
		/// Backs CurrentUser, the selected row that Remove and the checked/unchecked handlers act
		/// on. While it is null, Remove_CanExecute disables Remove and the role handlers return
		/// early.
		/// </summary>
		public static readonly DependencyProperty CurrentUserProperty = DependencyProperty.Register(
			name: nameof(CurrentUser),
			propertyType: typeof(ManagedUser),
			ownerType: typeof(ManageUsersView),
			typeMetadata: new PropertyMetadata(null));

		/// <summary>
		/// Backs Server, which runs every query and change. Add returns at once unless it is a
		/// LocalSqlServer, and BrowseTo casts it to one.
		/// </summary>
		public static readonly DependencyProperty ServerProperty = DependencyProperty.Register(
			name: nameof(Server),
			propertyType: typeof(Server),
			ownerType: typeof(ManageUsersView),
			typeMetadata: new PropertyMetadata(null));

		/// <summary>
		/// Backs RightsManager. Add_CanExecute, BrowseTo_CanExecute and Remove_CanExecute read its
		/// flags, and RefreshCurrentUserAsync pushes the freshly read operator login into it so
		/// those flags follow the operator's current rights.
		/// </summary>
		public static readonly DependencyProperty RightsManagerProperty = DependencyProperty.Register(
			name: nameof(RightsManager),
			propertyType: typeof(RightsManager),
			ownerType: typeof(ManageUsersView),
			typeMetadata: new PropertyMetadata(null));

		/// <summary>
		/// Backs IsUpdating, the busy flag that defaults to false. Handlers set it before server
		/// work and reset it in finally. While it is true, commands are disabled, checkbox handlers
		/// ignore clicks and Window_Closing cancels closing.
		/// </summary>
		public static readonly DependencyProperty IsUpdatingProperty = DependencyProperty.Register(
			name: nameof(IsUpdating),
			propertyType: typeof(bool),
			ownerType: typeof(ManageUsersView),
			typeMetadata: new PropertyMetadata(false));

		/// <summary>
		/// Backs UpdateMessage, which each handler sets from a resource string describing the
		/// running operation.
		/// </summary>
		public static readonly DependencyProperty UpdateMessageProperty = DependencyProperty.Register(
			name: nameof(UpdateMessage),
			propertyType: typeof(string),
			ownerType: typeof(ManageUsersView),
			typeMetadata: new PropertyMetadata(null));

		/// <summary>
		/// Backs ManagedCurrentDbUser, a snapshot of the operator's own database user.
		/// RefreshCurrentUserAsync compares it with a fresh read to detect whether an action
		/// changed the operator's own permissions.
		/// </summary>
		public static readonly DependencyProperty ManagedCurrentDbUserProperty = DependencyProperty.Register(
			name: nameof(ManagedCurrentDbUser),
			propertyType: typeof(ManagedUser),
			ownerType: typeof(ManageUsersView),
			typeMetadata: new PropertyMetadata(null));

		#endregion

		#region Properties

		public ObservableCollection<ManagedUser> Users
		{
			get { return (ObservableCollection<ManagedUser>)GetValue(UsersProperty); }
			set { SetValue(UsersProperty, value); }
		}

		public ManagedUser CurrentUser
		{
			get { return (ManagedUser)GetValue(CurrentUserProperty); }
			set { SetValue(CurrentUserProperty, value); }
		}

		public Server Server
		{
			get { return (Server)GetValue(ServerProperty); }
			set { SetValue(ServerProperty, value); }
		}

		public RightsManager RightsManager
		{
			get { return (RightsManager)GetValue(RightsManagerProperty); }
			set { SetValue(RightsManagerProperty, value); }
		}

		public bool IsUpdating
		{
			get { return (bool)GetValue(IsUpdatingProperty); }
			set { SetValue(IsUpdatingProperty, value); }
		}

		public string UpdateMessage
		{
			get => (string)GetValue(UpdateMessageProperty);
			set => SetValue(UpdateMessageProperty, value);
		}

		public ManagedUser ManagedCurrentDbUser
		{
			get => (ManagedUser)GetValue(ManagedCurrentDbUserProperty);
			set => SetValue(ManagedCurrentDbUserProperty, value);
		}

		/// <summary>
		/// Read only by Remove_Executed (Count() == 1) and UncheckedCommand_Executed (First()).
		/// First() throws on an empty sequence, and that exception lands in the handler's catch
		/// block.
		/// </summary>
		public IEnumerable<Database> Databases { get; private set; }

		#endregion

		/// <summary>
		/// All properties are set before InitializeComponent so the loaded XAML sees them, and
		/// root.DataContext is set afterwards because root exists only once the XAML is loaded. An
		/// empty managedUsers leaves CurrentUser null, and a null one makes the
		/// ObservableCollection constructor throw.
		/// </summary>
		public ManageUsersView(Server server, RightsManager rightsManager, IEnumerable<ManagedUser> managedUsers, IEnumerable<Database> databases)
		{
			Server = server;
			RightsManager = rightsManager;
			Users = new ObservableCollection<ManagedUser>(managedUsers);
			CurrentUser = Users.FirstOrDefault();
			Databases = databases;
			InitializeComponent();
			Title = App.Title;
			root.DataContext = this;

		}

		/// <summary>
		/// Turns one directory path into a database user. It reads displayName and objectSid from
		/// the entry, translates the SID to a domain-qualified login name, creates a database user
		/// from that login, finds it again by SID and grants Citavi use. An empty path is ignored.
		/// Lookup or translation failures propagate to Add_Executed, which collects them per path,
		/// while a user not found after creation is only logged.
		/// </summary>
		private async Task AddAdUser(string adPath, CancellationToken cancellationToken)
		{
			if (string.IsNullOrEmpty(adPath)) { return; }

			var adUser = new DirectoryEntry(adPath);

			string displayName = null;

			// displayName can remain null here; the check after the login name is known replaces a
			// null or empty name with the login name.
			var displayNameProperties = adUser.Properties["displayName"];
			if (displayNameProperties is not null)
			{
				displayName = (string)displayNameProperties.Value;
				Telemetry.TrackTrace("Successfully fetched DisplayName", (nameof(displayName), displayName));
			}

			// Fetch the SID used to access the database
			byte[] objectSid = (byte[])adUser.Properties["objectSid"].Value;
			Telemetry.TrackTrace("Successfully fetched objectSid", (nameof(objectSid) + ".Length", objectSid.Length));

			// Get the NT Name and parse it with the userName and domain
			var sid = new SecurityIdentifier(objectSid, 0);
			if (sid == null)
			{
				throw new ApplicationException("Could not create SecurityIdentifier with this objectSid.");
			}

			NTAccount nTAccount = (NTAccount)sid.Translate(typeof(NTAccount));
			if (nTAccount == null)
			{
				throw new ApplicationException(StringUtility.FormatString("Could not translate Sid \"{0}\" to a NT Account", sid));
			}

			string loginName = nTAccount.ToString();
			Telemetry.TrackTrace("Login Name is", (nameof(loginName), loginName));

			if (string.IsNullOrEmpty(displayName))
			{
				displayName = loginName;
				Telemetry.TrackTrace("Setting displayName to loginName since displayName is null.");
			}

			// To create a database user we need the login name
			Telemetry.TrackTrace("CreatingDatabaseUser", SeverityLevel.Verbose, (nameof(loginName), loginName), (nameof(displayName), displayName));
			// The new user is then looked up by the SID read from the directory, not by name, so
			// the same identifier links the directory entry to the database row.
			await Server.CreateDatabaseUserFromLoginAsync(loginName, displayName, cancellationToken);
			User user = await Server.GetDatabaseUserAsync(objectSid, cancellationToken);
			Telemetry.TrackTrace("Successfully got database user from login server");

			if (user == null)
			{
				Telemetry.TrackTrace("Database user is null", severityLevel: SeverityLevel.Error);
			}
			else
			{
				await Server.AllowUserCitaviUsingAsync(user, cancellationToken);
				Telemetry.TrackTrace("Successfully added user to Citavi users");
			}
		}

		/// <summary>
		/// Has two modes. With checkChanges false it only stores a fresh snapshot in
		/// ManagedCurrentDbUser. With true it compares the snapshot against a fresh read and runs a
		/// full RefreshDataAsync only if permissions differ. That nested call passes false, which
		/// replaces the snapshot and ends the recursion. With true and no change, the snapshot is
		/// left as it was.
		/// </summary>
		private async Task RefreshCurrentUserAsync(CancellationToken cancellationToken, bool checkChanges = true)
		{
			// 1. Refresh CurrentUser
			Server.CurrentUser = await Server.GetCurrentUserAsync(cancellationToken);
			// Keeps RightsManager in step with the server so the next CanExecute pass reflects
			// rights the operator may just have gained or lost.
			RightsManager.CurrentUser = Server.CurrentUser;

			// 2. Refresh CurrentDBUser
			if (checkChanges)
			{
				var current = await Server.GetCurrentUserAsManagedUserAsync(cancellationToken);
				if (UserExtensions.PermissionChanged(ManagedCurrentDbUser, current))
				{
					await RefreshDataAsync(cancellationToken);
				}
			}
			else
			{
				ManagedCurrentDbUser = await Server.GetCurrentUserAsManagedUserAsync(cancellationToken);
			}
		}

		/// <summary>
		/// Full reload: it stores a fresh operator snapshot without comparing, then replaces the
		/// user list and selects its first entry. It is used by Add_Executed and by
		/// RefreshCurrentUserAsync when the operator's own permissions changed.
		/// </summary>
		private async Task RefreshDataAsync(CancellationToken cancellationToken)
		{
			// 1. Refresh CurrentUser
			await RefreshCurrentUserAsync(cancellationToken, false);

			// 2. Get Users
			IEnumerable<ManagedUser> users = await Server.GetManagedUsersAsync(cancellationToken);
			// The selection is cleared before the list is emptied so CurrentUser never refers to a
			// user no longer in Users. Afterwards the first user is selected again, or null if the
			// server returned none.
			CurrentUser = null;
			Users.Clear();
			Users.AddRange(users);

			CurrentUser = Users.FirstOrDefault();
		}

		#region Misc

		/// <summary>
		/// Setting DialogResult on a window opened with ShowDialog closes it, but Window_Closing
		/// still cancels the close while IsUpdating is true.
		/// </summary>
		private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			DialogResult = true;
		}

		private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			DialogResult = false;
		}
		#endregion

		#region Manage Users

		/// <summary>
		/// Adds users to a LocalSqlServer. In Mixed mode the operator picks the login type,
		/// Integrated maps to Active Directory, and any other mode maps to SQL. Each picked account
		/// is added on its own so one failure does not stop the rest. Both branches end in
		/// RefreshDataAsync, and early returns inside try still reach the finally that clears
		/// IsUpdating.
		/// </summary>
		private async void Add_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (Server is not LocalSqlServer localSqlServer) { return; }

			try
			{
				LoginType loginType;

				// if server is "mixed login mode" user can choose
				if (localSqlServer.LoginMode == LoginMode.Mixed)
				{
					var loginTypeView = new LoginTypeView { Owner = this };
					if (!loginTypeView.ShowDialog().GetValueOrDefault()) { return; }

					loginType = loginTypeView.LoginType;
				}
				else
				{
					loginType = localSqlServer.LoginMode == LoginMode.Integrated ? LoginType.ActiveDirectory : LoginType.SQL;
				}

				switch (loginType)
				{
					case LoginType.ActiveDirectory:
						var result = ActiveDirectoryObjectPickerDialog.ShowDialog(this.ToFormsParent());
						// An empty picker result means the operator chose nothing, so nothing is
						// changed and no reload runs.
						if (!result.Any()) { return; }
						IsUpdating = true;
						UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;

						// Created only on the first failure; null means every path succeeded. Each
						// failing path is paired with its exception so a single message can list
						// them all, with two line breaks after each entry.
						List<Tuple<string, Exception>> errors = null;
						foreach (string adPath in result)
						{
							try
							{
								await AddAdUser(adPath, CancellationToken.None);
							}
							catch (Exception ex)
							{
								if (errors == null)
								{
									errors = new List<Tuple<string, Exception>>();
								}
								errors.Add(Tuple.Create(adPath, ex));
								continue;
							}
						}

						if (errors != null && errors.Any())
						{
							var sb = new StringBuilder();
							foreach (var tuple in errors)
							{
								sb.Append(StringUtility.FormatString(ZenlaNia.Resources.DbServerManager.DbServerManager_AddAdUser_Failed, tuple.Item1, tuple.Item2.Message));
								sb.AppendLine();
								sb.AppendLine();
							}
							MessageBox.Show(this, sb.ToString(), App.Title, MessageBoxButton.OK);
						}
						break;

					case LoginType.SQL:
						IsUpdating = true;
						UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_LoadDialog;
						// IsUpdating covers only the loading of unused logins. It is cleared
						// before SqlLoginView opens, and set again only if the operator confirms.
						IEnumerable<string> logins = await Server.GetNotUsedLoginsForDatabaseAccessAsync(CancellationToken.None);

						var view = new SqlLoginView(Server, RightsManager) { Owner = this };
						view.Logins.Clear();
						view.Logins.AddRange(logins);
						IsUpdating = false;

						// Set results
						if (!view.ShowDialog().GetValueOrDefault()) { return; }
						IsUpdating = true;
						UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;
						// The database user gets the login's own name as its display name. A login
						// whose SID or database user comes back null is skipped without a message,
						// while an exception is reported and the loop moves on to the next login.
						foreach (string login in view.Results)
						{
							try
							{
								await localSqlServer.CreateDatabaseUserFromLoginAsync(login, login, CancellationToken.None);
								byte[] sid = await localSqlServer.GetLoginSidAsync(login, CancellationToken.None);
								if (sid != null)
								{
									var currentUser = await localSqlServer.GetDatabaseUserAsync(sid, CancellationToken.None);
									if (currentUser != null)
									{
										await localSqlServer.AllowUserCitaviUsingAsync(currentUser, CancellationToken.None);
									}
								}
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex);
								MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK);
							}
						}
						break;

					default:
						break;
				}

				// Refresh
				await RefreshDataAsync(CancellationToken.None);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK);
			}
			finally
			{
				IsUpdating = false;
			}
		}

		/// <summary>
		/// Adding needs the rights manager's permission and no running operation.
		/// </summary>
		private void Add_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = RightsManager.CanAddOrRemoveUsers && !IsUpdating;
		}

		/// <summary>
		/// Opens LoginModeView preset to the server's current mode. On confirm it applies the new
		/// mode and shows an informational message, or shows the error. InvalidateRequerySuggested
		/// makes WPF re-evaluate command states after IsUpdating clears, instead of waiting for the
		/// next input event.
		/// </summary>
		private async void BrowseTo_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			var dialog = new LoginModeView((Server as LocalSqlServer).LoginMode) { Owner = this };
			if (dialog.ShowDialog().GetValueOrDefault())
			{
				try
				{
					IsUpdating = true;
					UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;
					await Server.ChangeLoginModeAsync(dialog.LoginMode, CancellationToken.None);
					MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_RestartSqlServer,
						App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
					MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				finally
				{
					IsUpdating = false;
					CommandManager.InvalidateRequerySuggested();
				}
			}
		}

		private void BrowseTo_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = RightsManager.CanChangeLoginMode && !IsUpdating;
		}

		/// <summary>
		/// After a Yes confirmation, removal runs in order: revoke Citavi use, move ownership of
		/// any owned databases away, drop the database user (on Azure in master too), then possibly
		/// drop the server login. The user is taken out of the local list without a reload. After
		/// any exception the list is reloaded once IsUpdating has been cleared.
		/// </summary>
		private async void Remove_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			var cancellationToken = CancellationToken.None;
			if (Server == null || CurrentUser == null) { return; }
			string assertMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RemoveLogin;
			if (MessageBox.Show(this, StringUtility.FormatString(assertMessage, CurrentUser.User.DisplayName), App.Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes) { return; }
			var exceptionThrowed = false;
			try
			{
				IsUpdating = true;
				UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;

				// we have to unregister this user with Citavi
				await Server.ForbidUserCitaviUsingAsync(CurrentUser.User, cancellationToken);
				
				// if this user is a database owner
				// he can't be removed without reassigning the database(s)
				if (CurrentUser.User.Ids.ContainsKey("PrincipalId"))
				{
					IEnumerable<string> ownedDatabases = await Server.GetOwnedDatabaseRolesAsync(CurrentUser.User.Ids["PrincipalId"], cancellationToken);
					if (ownedDatabases.Any())
					{
						await Server.AlterAuthorizationAsync(ownedDatabases, cancellationToken);
					}
				}

				// removes database user from database
				await Server.DropDatabaseUserAsync(CurrentUser.User, cancellationToken);
				
				if (Server.Properties.Type == ServerType.Azure)
				{
					// Azure needs to do the same thing on master
					await Server.DropDatabaseUserAsync("master", CurrentUser.User, cancellationToken);
				}

				// The server login is dropped only when exactly one database is known, the
				// operator holds sysadmin, securityadmin, access-admin or owner rights, and the
				// removed user is a SQL user. In every other case the login stays.
				if (Databases.Count() == 1)
				{
					if (Server.CurrentUser.ServerRoles.HasFlag(ServerRole.SysAdmin) 
						|| Server.CurrentUser.ServerRoles.HasFlag(ServerRole.SecurityAdmin) 
						|| Server.CurrentUser.DatabaseRoles.HasFlag(DatabaseRole.AccessAdmin) 
						|| Server.CurrentUser.DatabaseRoles.HasFlag(DatabaseRole.Owner))
					{
						if (CurrentUser.User.Type == UserType.SqlUser)
						{
							if (Server.Properties.Type == ServerType.Azure)
							{
								await Server.DropServerLoginByDbUserOnAzureAsync(CurrentUser.User, cancellationToken);
							}
							else
							{
								await Server.DropServerLoginByDbUserAsync(CurrentUser.User, cancellationToken);
							}
						}
					}
				}

				// RefreshCurrentUserAsync with true reloads the whole list only if removing this
				// user changed the operator's own permissions.
				Users.Remove(CurrentUser);
				await RefreshCurrentUserAsync(cancellationToken, true); //To check if current user is dbOwner changed
			}
			catch (Exception ex)
			{
				exceptionThrowed = true;
				Telemetry.TrackException(ex);
				MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK);
			}
			finally
			{
				IsUpdating = false;
			}

			// Refresh_Executed is async void, so this call is not awaited and the handler returns
			// once the reload reaches its first await.
			if (exceptionThrowed)
			{
				Refresh_Executed(sender, e);
			}
		}

		/// <summary>
		/// Besides rights and the busy flag, this blocks removing the operator's own user or any
		/// group the operator belongs to. Both names are compared ordinally, so names differing
		/// only in case are treated as different.
		/// </summary>
		private void Remove_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = RightsManager.CanAddOrRemoveUsers && !IsUpdating
							&& CurrentUser is not null
							&& !string.Equals(CurrentUser.User.Name, Server.CurrentUser.Name, StringComparison.Ordinal)
							&& Server.CurrentUser.Groups.FirstOrDefault(f => f.Name.Equals(CurrentUser.User.Name)) is null;
		}


		/// <summary>
		/// Grants the role named by the command parameter, lowercased before matching. Granting
		/// db_owner drops the three Citavi roles and sets every local flag true, and
		/// "canmanageusers" also grants project creation. Both throw NotSupportedException on
		/// Azure. An unknown parameter changes nothing but still runs the permission check.
		/// </summary>
		private async void CheckedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Ignores clicks while another operation runs. Returning here, before try, skips the
			// finally, which is fine because nothing has been changed yet.
			if (IsUpdating) { return; }

			bool isExceptionRaised = false;
			try
			{
				if (!(e.Parameter is string parameter) || string.IsNullOrEmpty(parameter) || CurrentUser is null) { return; }

				UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;
				IsUpdating = true;

				switch (parameter.ToLower())
				{
					case "isdbowner":
						if (Server.Properties.Type == ServerType.Azure) { throw new NotSupportedException(); }
						await Server.AddRoleMemberAsync(CurrentUser.User, "db_owner", CancellationToken.None);
						await Server.DropRoleMemberAsync(CurrentUser.User, "Citavi Project Creator", CancellationToken.None);
						await Server.DropRoleMemberAsync(CurrentUser.User, "Citavi User Manager", CancellationToken.None);
						await Server.DropRoleMemberAsync(CurrentUser.User, "Citavi Settings Admin", CancellationToken.None);
						CurrentUser.CanCreateProjects = true;
						CurrentUser.CanManageUsers = true;
						CurrentUser.IsDbOwner = true;
						CurrentUser.IsSettingsAdmin = true;
						break;

					case "canmanageusers":
						if (Server.Properties.Type == ServerType.Azure) { throw new NotSupportedException(); }
						await Server.AddRoleMemberAsync(CurrentUser.User, "Citavi User Manager", CancellationToken.None);
						CurrentUser.CanManageUsers = true;
						await Server.AddRoleMemberAsync(CurrentUser.User, "Citavi Project Creator", CancellationToken.None);
						CurrentUser.CanCreateProjects = true;
						break;

					case "cancreateprojects":
						await Server.AddRoleMemberAsync(CurrentUser.User, "Citavi Project Creator", CancellationToken.None);
						CurrentUser.CanCreateProjects = true;
						break;

					case "issettingsadmin":
						await Server.AddRoleMemberAsync(CurrentUser.User, "Citavi Settings Admin", CancellationToken.None);
						break;
				}

				// If the operator changed their own roles, this triggers a full reload so rights
				// and the list stay consistent.
				await RefreshCurrentUserAsync(CancellationToken.None);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);

				isExceptionRaised = true;
			}
			finally
			{
				IsUpdating = false;
				CommandManager.InvalidateRequerySuggested();
			}

			// Somehow there was an bug error
			// Ensure valid data
			if (isExceptionRaised)
			{
				Refresh_Executed(null, null);
			}
		}

		/// <summary>
		/// Reverses CheckedCommand_Executed. Dropping db_owner also drops the project creator and
		/// user manager roles and clears all four local flags. Dropping user management also drops
		/// project creation. Any exception is reported and followed by a full reload.
		/// </summary>
		private async void UncheckedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (IsUpdating) { return; }

			bool isExceptionRaised = false;
			try
			{
				if (!(e.Parameter is string parameter) || string.IsNullOrEmpty(parameter) || CurrentUser is null) { return; }

				UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;
				IsUpdating = true;

				switch (parameter.ToLower())
				{
					case "isdbowner":
						// The Azure check here goes through the first entry of Databases. An empty
						// Databases makes First() throw InvalidOperationException, which is
						// reported by the catch below.
						if (Databases.First().Server.Properties.Type == ServerType.Azure) { throw new NotSupportedException(); }

						await Server.DropRoleMemberAsync(CurrentUser.User, "Citavi Project Creator", CancellationToken.None);
						await Server.DropRoleMemberAsync(CurrentUser.User, "Citavi User Manager", CancellationToken.None);
						await Server.DropRoleMemberAsync(CurrentUser.User, "db_owner", CancellationToken.None);
						CurrentUser.CanCreateProjects = false;
						CurrentUser.CanManageUsers = false;
						CurrentUser.IsDbOwner = false;
						CurrentUser.IsSettingsAdmin = false;
						break;

					case "canmanageusers":
						if (Databases.First().Server.Properties.Type == ServerType.Azure) { throw new NotSupportedException(); }
						// This allows the user to add/remove other users from Citavi
						await Server.DropRoleMemberAsync(CurrentUser.User, "Citavi Project Creator", CancellationToken.None);
						CurrentUser.CanCreateProjects = false;
						await Server.DropRoleMemberAsync(CurrentUser.User, "Citavi User Manager", CancellationToken.None);
						CurrentUser.CanManageUsers = false;
						break;

					case "cancreateprojects":
						await Server.DropRoleMemberAsync(CurrentUser.User, "Citavi Project Creator", CancellationToken.None);
						CurrentUser.CanCreateProjects = false;
						break;

					case "issettingsadmin":
						await Server.DropRoleMemberAsync(CurrentUser.User, "Citavi Settings Admin", CancellationToken.None);
						CurrentUser.IsSettingsAdmin = false;
						break;
				}

				await RefreshCurrentUserAsync(CancellationToken.None);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);

				isExceptionRaised = true;
			}
			finally
			{
				IsUpdating = false;
				CommandManager.InvalidateRequerySuggested();
			}

			// Somehow there was an bug error
			// Ensure valid data
			if (isExceptionRaised)
			{
				Refresh_Executed(null, null);
			}
		}

		/// <summary>
		/// Reloads the operator snapshot and the user list without comparing permissions. Unlike
		/// RefreshDataAsync it does not reset CurrentUser. The error handlers call it with null
		/// arguments, which is harmless because neither argument is used.
		/// </summary>
		private async void Refresh_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RefreshData;
				IsUpdating = true;
				await RefreshCurrentUserAsync(CancellationToken.None, false);
				
				// first clear list of old users, informs UI state change
				var users = await Server.GetManagedUsersAsync(CancellationToken.None);
				Users.Clear();
				Users.AddRange(users);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
				Telemetry.TrackException(ex);
			}
			finally
			{
				IsUpdating = false;
				CommandManager.InvalidateRequerySuggested();
			}
		}

		/// <summary>
		/// Refreshing is allowed for any operator, but not while another operation runs.
		/// </summary>
		private void Refresh_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !IsUpdating;
		}

		#endregion

		#region Other
		/// <summary>
		/// Cancels every close attempt while IsUpdating is true, including closes triggered by
		/// setting DialogResult, so an operation is never cut off midway.
		/// </summary>
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			if (IsUpdating)
			{
				MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_CancelDialogAfterProcess,
					App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
				e.Cancel = true;
			}
		}
		#endregion Other
	}
}
