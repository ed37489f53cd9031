/*
 * Carries one progress report of an import: a percentage and a state text, fixed by the
 * constructor.
 */
namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public class ProjectImportProcessState
    {
        /// <summary>
        /// Neither argument is checked, so any double or a null string is stored as given.
        /// </summary>
        public ProjectImportProcessState(double percentage, string state)
        {
            this.Percentage = percentage;
            this.State = state;
        }
        public double Percentage
        {
            get;
            private set;
        }
        public string State
        {
            get;
            private set;
        }
    }
}
