/*
 * Decides whether a user-management control is enabled, using the current user from values[0], the
 * selected user from values[1] and the server from the last value. The converter parameter picks
 * one of four rules, and any other parameter enables the control. A current user without
 * CanManageUsers disables every control. Each rule first refuses the "dbo" account, then refuses a
 * selected user whose name equals one of the current user's group names, and only then checks
 * roles.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public class IsEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var outputType = parameter as string;
            var currentUser = values[0] as ManagedUser; //Current User
            var selectedUser = values[1] as ManagedUser; //Selected User
            // The server is taken from the last element rather than index 2, so extra bindings
            // placed between the users and the server do not shift it.
            var server = values.Last() as Server;

            if (string.IsNullOrEmpty(outputType) || (selectedUser is null) || (currentUser is null) || (server is null)) {
                return false;
            }

            if (!currentUser.CanManageUsers) {
                return false;
            }

            // The parameter is lowered first, so "IsDbOwner" and "isdbowner" select the same rule.
            switch (outputType.ToLower())
            {
                case "isdbowner":
                    return EnableForDbOwner(selectedUser, server);
                case "canmanageusers":
                    return EnableForUserManager(selectedUser, server);
                case "cancreateprojects":
                    return EnableForProjectCreator(selectedUser);
                case "issettingsadmin":
                    return EnableForSettingsAdmin(selectedUser);
                default:
                    return true;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private bool EnableForDbOwner(ManagedUser user, Server server)
        {
            var dboName = "dbo";
            var userName = user.User.Name.ToLower();
            if (userName == dboName) {
                return false;
            }
            // Here the current user is read through the selected user's database and server, not
            // from values[0].
            var currentUser = user.User.Database.Server.CurrentUser;
            //Prevent remove roll assignment for role with higher priority
            var usergroup = currentUser.Groups.FirstOrDefault(g => g.Name.Equals(user.User.Name, StringComparison.Ordinal));
            // The group-name match is ordinal and case-sensitive, while the dbo check above
            // ignores case.
            if (usergroup is not null) {
                return false;
            }
            // Enabled only when the selected user is someone else, the server is not Standalone,
            // and the current user is a sysadmin or a database owner.
            return user.User != currentUser && server.Properties.Type != ServerType.Standalone && (currentUser.ServerRoles.HasFlag(ServerRole.SysAdmin) || currentUser.DatabaseRoles.HasFlag(DatabaseRole.Owner));
        }
        
        private bool EnableForUserManager(ManagedUser user, Server server)
        {
            var dboName = "dbo";
            var userName = user.User.Name.ToLower();
            if (userName == dboName) {
                return false;
            }
            var currentUser = user.User.Database.Server.CurrentUser;
            //Prevent remove roll assignment for role with higher priority
            var usergroup = currentUser.Groups.FirstOrDefault(g => g.Name.Equals(user.User.Name, StringComparison.Ordinal));
            if (usergroup is not null) {
                return false;
            }
            // Same as the owner rule, but it also refuses selected users who are already owners
            // and additionally accepts a current user with the UserManager database role.
            return !user.IsDbOwner && user.User != currentUser && server.Properties.Type != ServerType.Standalone && (currentUser.ServerRoles.HasFlag(ServerRole.SysAdmin) || currentUser.DatabaseRoles.HasFlag(DatabaseRole.Owner) || currentUser.DatabaseRoles.HasFlag(DatabaseRole.UserManager));
        }

        private bool EnableForProjectCreator(ManagedUser user)
        {
            var dboName = "dbo";
            var userName = user.User.Name.ToLower();
            if (userName == dboName) {
                return false;
            }
            var currentUser = user.User.Database.Server.CurrentUser;
            //Prevent remove roll assignment for role with higher priority
            var usergroup = currentUser.Groups.FirstOrDefault(g => g.Name.Equals(user.User.Name, StringComparison.Ordinal));
            if (usergroup is not null) {
                return false;
            }
            // No role check on the current user beyond the CanManageUsers test in Convert. The
            // control is disabled for selected owners and for selected users who already manage
            // users.
            return !user.IsDbOwner && user.User != currentUser && !user.CanManageUsers;
        }
        
        private bool EnableForSettingsAdmin(ManagedUser user)
        {
            var dboName = "dbo";
            var userName = user.User.Name.ToLower();
            if (userName == dboName) {
                return false;
            }
            var currentUser = user.User.Database.Server.CurrentUser;
            //Prevent remove roll assignment for role with higher priority
            var usergroup = currentUser.Groups.FirstOrDefault(g => g.Name.Equals(user.User.Name, StringComparison.Ordinal));
            if (usergroup is not null) {
                return false;
            }
            // Only owners and the current user themself are excluded.
            return !user.IsDbOwner && user.User != currentUser;
        }
    }
}
