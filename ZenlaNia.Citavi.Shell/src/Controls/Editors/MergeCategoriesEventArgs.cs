/*
 * Carries a source category and a target category for an event about merging one category into
 * another.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    public class MergeCategoriesEventArgs : System.EventArgs
    {
        #region Constructors

        public MergeCategoriesEventArgs(Category source, Category target)
        {
            Source = source;
            Target = target;
        }

        #endregion

        #region Properties

        public Category Source { get; private set; }

        public Category Target { get; private set; }

        #endregion
    }
}
