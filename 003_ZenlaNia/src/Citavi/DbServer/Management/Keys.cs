using System.ComponentModel;
using WPFLocalizeExtension.Engine;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DbServer.Management
{
    /// <summary>
    /// The texts the manager's XAML binds to (Keys.Default.ResourceManager.Name) in the current UI
    /// language; a change of language (LocalizeDictionary's culture) renews them.
    /// </summary>
    public class Keys : INotifyPropertyChanged
    {
        #region Constructors

        private Keys()
        {
            LocalizeDictionary.Instance.PropertyChanged += (sender, e) =>
            {
                ResourceManager = new DbServerManagerTexts();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ResourceManager)));
            };
        }

        #endregion

        #region Properties

        public static Keys Default { get; } = new Keys();

        public DbServerManagerTexts ResourceManager { get; private set; } = new DbServerManagerTexts();

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

    /// <summary>
    /// The DbServerManager strings that the XAML binds to, read when the binding asks.
    /// </summary>
    public class DbServerManagerTexts
    {
        public string DbServerManager_ListConnections_Body => DbServerManager.DbServerManager_ListConnections_Body;
        public string DbServerManager_ListConnections_Button_Add => DbServerManager.DbServerManager_ListConnections_Button_Add;
        public string DbServerManager_ListConnections_Button_Cancel => DbServerManager.DbServerManager_ListConnections_Button_Cancel;
        public string DbServerManager_ListConnections_Button_Close => DbServerManager.DbServerManager_ListConnections_Button_Close;
        public string DbServerManager_ListConnections_Button_Confirm => DbServerManager.DbServerManager_ListConnections_Button_Confirm;
        public string DbServerManager_ListConnections_Button_Remove => DbServerManager.DbServerManager_ListConnections_Button_Remove;
        public string DbServerManager_ListConnections_Column_Authentication => DbServerManager.DbServerManager_ListConnections_Column_Authentication;
        public string DbServerManager_ListConnections_Column_Database => DbServerManager.DbServerManager_ListConnections_Column_Database;
        public string DbServerManager_ListConnections_Column_Server => DbServerManager.DbServerManager_ListConnections_Column_Server;
        public string DbServerManager_ListConnections_Footer_Text_UpdateServerList => DbServerManager.DbServerManager_ListConnections_Footer_Text_UpdateServerList;
        public string DbServerManager_ListConnections_Header => DbServerManager.DbServerManager_ListConnections_Header;
        public string DbServerManager_ManageRunInfo_DialogHeader => DbServerManager.DbServerManager_ManageRunInfo_DialogHeader;
        public string DbServerManager_SelectDatabase_HeaderText => DbServerManager.DbServerManager_SelectDatabase_HeaderText;
    }
}
