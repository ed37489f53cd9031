/*
 * Holds the string keys that tag desktop alerts by kind; the link-click handler below switches on
 * these keys to choose what a clicked alert opens.
 */
namespace ZenlaNia.Citavi.Shell
{
    using Controls.Preview;
    using Infragistics.Win;
    using ZenlaNia.Controls;
    using System.Windows.Forms;
    public partial class MainForm
    {
        #region Desktop Alert Information

        /// <summary>
        /// Each key must be unique, because a switch on WindowInfo.Key compares them as case
        /// labels.
        /// </summary>
        private const string NewChatMessageAlertKey = "NewChatMessage";
        private const string CloudConnectivityAlertKey = "CloudConnectivityAlert";
        private const string PdfExportFinishedAlertKey = "PdfExportFinishedAlertKey ";
        private const string AttachmentCachingStartedAlertKey = "AttachmentCachingStarted";
        private const string SaveFaultedAlertKey = "SaveFaulted";
        private const string DesktopAlertCloudAlertKey = "CloudAlert";
        #endregion
    }
}
