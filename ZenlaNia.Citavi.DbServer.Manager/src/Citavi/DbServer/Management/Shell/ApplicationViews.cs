namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// The views that MainViewModel.ShowViewCommand opens.
    /// </summary>
    public enum ApplicationViews
    {
        NoView,
        AboutView,
        ManageConnectionsView,
        HelpView,
        ManageLicenceView,
        ManageUsersView,
        BackupOverview
    }
}
