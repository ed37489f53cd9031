/*
 * Page model for the licence step: it counts as completed once the SQL Server licence is accepted,
 * and it holds the licence text read from a file.
 */
using System.IO;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    public class LicenceViewModel : PageViewModelBase
    {
        #region Constructors

        public LicenceViewModel(SetupParameters parameters) : base(parameters)
        {
        }

        #endregion

        #region Properties

        public override bool IsCompleted
        {
            get => Parameters.IsSqlServerLicenceAccepted;
        }

        private string _rtf;
        public string Rtf
        {
            get => _rtf;
            set => _rtf = value;
        }

        #endregion


        internal override void StartProcess()
        {
            // Reads the file only once, and only when its path is set and the file exists;
            // otherwise Rtf stays as it is.
            if (string.IsNullOrEmpty(Rtf) &&
                !string.IsNullOrEmpty(Parameters.LicenceTermsFile) &&
                 File.Exists(Parameters.LicenceTermsFile))
            {
                Rtf = File.ReadAllText(Parameters.LicenceTermsFile);
            }
        }

    }
}
