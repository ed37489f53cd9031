using System;
using System.Windows.Forms;
using Microsoft.Data.ConnectionUI;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Lets the user enter the connection to an SQL Server in the data connection dialog.
    /// </summary>
    internal static class ServerConnectionDialog
    {
        /// <summary>
        /// The dialog starts from the given connection string; the result is the entered connection
        /// string, or null when the dialog was cancelled.
        /// </summary>
        public static string Show(IWin32Window owner, string connectionString)
        {
            using (var dialog = new DataConnectionDialog())
            {
                DataSource.AddStandardDataSources(dialog);
                dialog.SelectedDataSource = DataSource.SqlDataSource;
                dialog.SelectedDataProvider = DataProvider.SqlDataProvider;
                if (!string.IsNullOrEmpty(connectionString))
                {
                    try
                    {
                        dialog.ConnectionString = connectionString;
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                return DataConnectionDialog.Show(dialog, owner) == DialogResult.OK ? dialog.ConnectionString : null;
            }
        }
    }
}
