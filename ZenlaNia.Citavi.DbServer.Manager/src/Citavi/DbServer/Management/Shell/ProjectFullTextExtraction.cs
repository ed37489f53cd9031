/*
 * Plain data holder for one project's name and its counts of full-text extraction outcomes: none,
 * error, not extractable and success.
 */
namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public class ProjectFullTextExtraction
    {
        #region Properties
        public string ProjectName { get; set; }
        public int NoneCount { get; set; }
        public int ErrorCount { get; set; }
        public int NotExtractableCount { get; set; }
        public int SuccessCount { get; set; }
        #endregion
    }
}
