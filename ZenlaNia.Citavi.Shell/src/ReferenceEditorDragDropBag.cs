/*
 * Holds the state of a drag from the reference grid: the project key, the selected rows, and the
 * category, group, keyword or special list they came from. The references are resolved from the
 * rows only on first read.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    internal class ReferenceEditorDragDropBag
    {
        private List<Reference> _references;
        /// <summary>
        /// Gets the references of the selected rows
        /// </summary>
        /// <value>The references.</value>
        public List<Reference> References
        {
            get
            {
                // The list is built from SelectedRows once and then cached. Later changes to
                // SelectedRows are not reflected, so SelectedRows must be set before References is
                // first read.
                if(_references == null)
                    _references = UltraGridUtility.GetSourceItems<Reference, ReferenceNavigationGridDisplayItem>(SelectedRows);
                return _references;
            }
        }
        public string ProjectKey { get; set; }

        public SelectedRowsCollection SelectedRows { get; set; }

        public Category SourceCategory { get; set; }

        public Group SourceGroup { get; set; }


        public bool SourceIsAllReferences { get; set; }

        public bool SourceIsReferencesWithNoCategory { get; set; }

        public bool SourceIsReferencesWithNoGroup { get; set; }

        public bool SourceIsReferencesWithNoKeyword { get; set; }

        public Keyword SourceKeyword { get; set; }
    }
}
