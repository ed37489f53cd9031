using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Lets the user choose directory users: each one is entered as its ADsPath (e.g.
    /// "LDAP://CN=Name,OU=Users,DC=domain,DC=local" or "WinNT://DOMAIN/name"), one per line, in place of
    /// the Windows object picker. Cancelling gives no paths.
    /// </summary>
    internal static class ActiveDirectoryObjectPickerDialog
    {
        public static IEnumerable<string> ShowDialog(IWin32Window owner)
        {
            using (var form = new Form { Text = App.Title, Width = 480, Height = 260, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var paths = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, AcceptsReturn = true };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(paths);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                if (form.ShowDialog(owner) != DialogResult.OK)
                    return Enumerable.Empty<string>();

                return paths.Lines.Select(line => line.Trim()).Where(line => line.Length > 0).ToList();
            }
        }
    }
}
