/*
 * Code-behind that only loads the panel's XAML-defined content.
 */
using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Management.Shell;

public partial class MenuPanel
{
    public MenuPanel()
    {
        InitializeComponent();
    }
}
