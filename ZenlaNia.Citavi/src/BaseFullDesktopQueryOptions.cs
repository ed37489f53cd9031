/*
 * Holds query options and builds view names by adding a suffix that depends on InternalStatus.
 */
namespace ZenlaNia.Citavi
{
    public class BaseFullDesktopQueryOptions
    {
        #region Properties

        public bool IsTempTable { get; set; }

        public InternalStatus InternalStatus { get; set; }

        public string GetViewName(string baseName)
        {
            return baseName + InternalStatus.GetViewExtension();
        }

        #endregion
    }

    public static class InternalStatusExtension
    {
        public static string GetViewExtension(this InternalStatus internalStatus)
        {
            // Only Deleted adds a suffix: "X" becomes "X_Deleted". Every other status returns
            // null, and appending null leaves the base name unchanged.
            switch (internalStatus)
            {
                case InternalStatus.Deleted:
                    return "_Deleted";
                default:
                    return null;
            }
        }
    }
}
