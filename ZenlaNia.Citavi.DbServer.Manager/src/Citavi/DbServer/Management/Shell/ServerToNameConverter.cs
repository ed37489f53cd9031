/*
 * Builds a display title from values[0] when it is a Server, and ignores any other values. The
 * status checks run in priority order: re-login needed, server offline, database offline.
 * Otherwise it shows the database name, adding the user and server names when a current user
 * exists. An empty array or a non-Server first value yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public class ServerToNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length > 0) {
                var server = values[0] as Server;
                if (server == null) {
                    return null;
                }
                // OfficeSuite servers skip the authentication check entirely.
                if (server.Properties.Type != ServerType.OfficeSuite && !server.Properties.IsAuthenticated) {
                    return StringUtility.FormatString(DbServerManager.DbServerManager_ServerNeedReLogin, server.Name);
                }
                if (!server.IsOnline) {
                    return StringUtility.FormatString(DbServerManager.DbServerManager_ServerNotAvailable, server.Name);
                }
                if (!server.Database.IsOnline) {
                    return StringUtility.FormatString(DbServerManager.DbServerManager_DatabaseNotAvailable, server.Database.Name, server.Name);
                }
                if (server.CurrentUser == null) {
                    return server.Database.Name;
                }
                // For example, database "Lit", current user display name "Reader" and server
                // "srv01" give "Lit - Reader [srv01]".
                return $"{server.Database.Name} - {server.CurrentUser.DisplayName} [{server.Name}]";
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
