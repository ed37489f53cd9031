/*
 * Supplies localized texts to the manager's XAML through one shared object. Keys.Default holds a
 * DbServerManagerTexts in ResourceManager, and each property of that object reads its string from
 * a resource class only when a binding asks for it. When LocalizeDictionary.Instance raises
 * PropertyChanged, the handler set up in the constructor puts a new DbServerManagerTexts in
 * ResourceManager and raises PropertyChanged for it. Bindings whose path runs through
 * ResourceManager then read their texts again and pick up the current language.
 */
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

        /// <summary>
        /// Private, so Default is the only instance and the only one that subscribes to
        /// LocalizeDictionary.
        /// </summary>
        private Keys()
        {
            // The handler does not look at e.PropertyName, so any property change of
            // LocalizeDictionary.Instance renews the texts and notifies the bindings, not only a
            // change of culture.
            LocalizeDictionary.Instance.PropertyChanged += (sender, e) =>
            {
                // The new object is in place before the event is raised, so handlers and bindings
                // that read ResourceManager in response already see it.
                ResourceManager = new DbServerManagerTexts();
                // One notification for ResourceManager is enough for every text: a binding path
                // such as ResourceManager.OK resolves again from the changed step, and the text
                // properties keep no cached values.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ResourceManager)));
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created during the class's static initialization, which runs the constructor and so
        /// subscribes to LocalizeDictionary when Keys is first used.
        /// </summary>
        public static Keys Default { get; } = new Keys();

        /// <summary>
        /// Filled from the start so bindings have texts before any language change; only the
        /// handler in the constructor replaces it.
        /// </summary>
        public DbServerManagerTexts ResourceManager { get; private set; } = new DbServerManagerTexts();

        #endregion

        #region Events

        /// <summary>
        /// Raised only by the constructor's handler, and only for ResourceManager.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

    /// <summary>
    /// The strings that the XAML binds to (mostly DbServerManager, a few shared ones), read when the binding asks.
    /// </summary>
    public class DbServerManagerTexts
    {
        /// <summary>
        /// Each member is an expression-bodied getter, so it returns the resource class's string at
        /// the moment a binding reads it rather than a value stored when the object was made. The
        /// member names are what the XAML paths name, so renaming one breaks its bindings without a
        /// compile error.
        /// </summary>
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
        public string DbServerManager_ManageLicense_Column_ConcurrentReaders => DbServerManager.DbServerManager_ManageLicense_Column_ConcurrentReaders;
        public string DbServerManager_ManageLicense_Column_Version => DbServerManager.DbServerManager_ManageLicense_Column_Version;
        public string DbServerManager_ManageLicense_Column_Expires => DbServerManager.DbServerManager_ManageLicense_Column_Expires;
        public string DbServerManager_ManageLicense_PerSeatLicence => DbServerManager.DbServerManager_ManageLicense_PerSeatLicence;
        public string DbServerManager_ManageLicense_Button_Settings => DbServerManager.DbServerManager_ManageLicense_Button_Settings;
        public string DbServerManager_ManageUsers_Column_User => DbServerManager.DbServerManager_ManageUsers_Column_User;
        public string DbServerManager_ManageUsers_Column_Login => DbServerManager.DbServerManager_ManageUsers_Column_Login;
        public string DbServerManager_ManageUsers_DatabaseOwner => DbServerManager.DbServerManager_ManageUsers_DatabaseOwner;
        public string DbServerManager_ManageUsers_ManagesUsers => DbServerManager.DbServerManager_ManageUsers_ManagesUsers;
        public string DbServerManager_ManageUsers_CreatesProjects => DbServerManager.DbServerManager_ManageUsers_CreatesProjects;
        public string DbServerManager_ManageUsers_SettingsAdmin => DbServerManager.DbServerManager_ManageUsers_SettingsAdmin;
        public string DbServerManager_ManageUsers_Button_LoginMode => DbServerManager.DbServerManager_ManageUsers_Button_LoginMode;
        public string DbServerManager_ManageUsers_Button_Refresh => DbServerManager.DbServerManager_ManageUsers_Button_Refresh;
        public string DbServerManager_WizardConnection_Introduction => DbServerManager.DbServerManager_WizardConnection_Introduction;
        public string DbServerManager_WizardConnection_LocalServer => DbServerManager.DbServerManager_WizardConnection_LocalServer;
        public string DbServerManager_WizardConnection_NetworkServer => DbServerManager.DbServerManager_WizardConnection_NetworkServer;
        public string DbServerManager_WizardConnection_Label_Server => DbServerManager.DbServerManager_WizardConnection_Label_Server;
        public string DbServerManager_WizardConnection_Label_Instance => DbServerManager.DbServerManager_WizardConnection_Label_Instance;
        public string DbServerManager_WizardConnection_WindowsAuthentication => DbServerManager.DbServerManager_WizardConnection_WindowsAuthentication;
        public string DbServerManager_WizardConnection_SqlLogin => DbServerManager.DbServerManager_WizardConnection_SqlLogin;
        public string DbServerManager_WizardConnection_Label_Login => DbServerManager.DbServerManager_WizardConnection_Label_Login;
        public string DbServerManager_WizardConnection_Button_Connection => DbServerManager.DbServerManager_WizardConnection_Button_Connection;
        public string DbServerManager_WizardConnection_NewDatabase => DbServerManager.DbServerManager_WizardConnection_NewDatabase;
        public string DbServerManager_WizardConnection_ExistingDatabase => DbServerManager.DbServerManager_WizardConnection_ExistingDatabase;
        public string DbServerManager_WizardConnection_ConvertDatabase => DbServerManager.DbServerManager_WizardConnection_ConvertDatabase;
        public string DbServerManager_WizardConnection_Manual => DbServerManager.DbServerManager_WizardConnection_Manual;
        /// <summary>
        /// From here on the texts come from shared resource classes rather than DbServerManager,
        /// under the same names they have in those classes.
        /// </summary>
        public string BackButton => ControlTexts.BackButton;
        public string NextButton => ControlTexts.NextButton;
        public string FinishButton => ControlTexts.FinishButton;
        public string LicenseDialog_organizationLabel => ControlTexts.LicenseDialog_organizationLabel;
        public string ProxyConfigurationDialog_passwordLabel => ControlTexts.ProxyConfigurationDialog_passwordLabel;
        public string ProxyConfigurationDialog_portLabel => ControlTexts.ProxyConfigurationDialog_portLabel;
        /// <summary>
        /// These two come from Enums and give the display names of the concurrent and per-seat
        /// licence types.
        /// </summary>
        public string DbServerLicenseType_Concurrent => Enums.DbServerLicenseType_Concurrent;
        public string DbServerLicenseType_PerSeat => Enums.DbServerLicenseType_PerSeat;
        public string OK => Strings.OK;
    }
}
