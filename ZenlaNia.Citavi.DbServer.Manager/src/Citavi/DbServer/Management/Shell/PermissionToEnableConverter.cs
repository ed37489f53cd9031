/*
 * Decides whether a permission entry can be edited, returning true unless it targets a database
 * owner, or targets the current user while that user is a sysadmin or an owner. Non-Permission
 * values give false. If the role checks throw, it logs the error and falls back to checking only
 * the permission's user for the Owner flag.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public class PermissionToEnableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Permission permission) {
                var currentUser = permission.Schema.Database.Server.CurrentUser;
                try {
                    // Identity is by object reference, not by name, so a different object for the
                    // same login counts as another user.
                    var isCurrentUser = ReferenceEquals(currentUser, permission.User);
                    if (isCurrentUser) {
                        if (currentUser.ServerRoles.HasFlag(ServerRole.SysAdmin)) {
                            return false;
                        }
                        if (currentUser.DatabaseRoles.HasFlag(DatabaseRole.Owner)) {
                            return false;
                        }
                    }
                    else {
                        if (permission.User.DatabaseRoles.HasFlag(DatabaseRole.Owner))
                        {
                            return false;
                        }
                    }
                    return true;
            
                }
                catch(Exception ex) {
                    Telemetry.TrackException(ex);
                    // Same result as !HasFlag(DatabaseRole.Owner) on the permission's user,
                    // without the current-user branch.
                    return !((permission.User.DatabaseRoles & DatabaseRole.Owner) == DatabaseRole.Owner);
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
