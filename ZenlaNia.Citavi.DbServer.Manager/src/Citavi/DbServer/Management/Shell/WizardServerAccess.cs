namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// The login page of the connection wizard: Windows sign-in or an SQL login with its password.
    /// </summary>
    public class WizardServerAccess : EntityBase
    {
        #region Fields

        private LoginType _loginType = LoginType.ActiveDirectory;
        private string _sqlLoginName;
        private string _sqlLoginPassword;

        #endregion

        #region Properties

        public LoginType LoginType
        {
            get => _loginType;
            set => Set(ref _loginType, value);
        }

        public string SqlLoginName
        {
            get => _sqlLoginName;
            set => Set(ref _sqlLoginName, value);
        }

        public string SqlLoginPassword
        {
            get => _sqlLoginPassword;
            set => Set(ref _sqlLoginPassword, value);
        }

        #endregion
    }
}
