/*
 * Code-behind for a panel whose content is defined entirely in its XAML markup.
 */
using System.Windows.Controls;


namespace ZenlaNia.Citavi.DbServer.Management.Shell;

public partial class ActionsPanel
{
    public ActionsPanel()
    {
        InitializeComponent();
    }
}
