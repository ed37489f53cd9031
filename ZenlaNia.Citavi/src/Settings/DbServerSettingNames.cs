/*
 * Key strings for the Name column of Citavi6.[Settings], used by DbServerSettings. Stored rows are
 * found by these exact values, so changing one leaves rows under the old key unread.
 */
namespace ZenlaNia.Citavi.Settings
{
    #region using

    #endregion

    public class DbServerSettingNames
    {
        #region Constants

        public const string MaxConcurrentUsersReachedSettingName = "MaxConcurrentUsersReachedSettings";
        public const string RequestKeySettingName = "RequestKey";
        public const string OrganizationSettingXmlSettingName = "OrganizationSettingXml";
        public const string OrganizationSettingUpdatedOnSettingName = "OrganizationSettingUpdatedOn";
        public const string OrganizationSettingKeySettingName = "OrganizationSettingKey";
        public const string DefaultAttachmentPathSettingsName = "DefaultAttachmentPathSettings";

        #endregion
    }
}
