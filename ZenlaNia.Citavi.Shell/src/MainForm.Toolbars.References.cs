/*
 * Keeps the search-results list tools in step with the project. When the Reference_SearchResults
 * tool changes value, each ListToolItem with that key is shown only while Project.SearchResults
 * has entries, and its display style is reset to Standard.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Controls;
using ZenlaNia.Citavi.Controls.ProjectItemsOverview;
using ZenlaNia.Citavi.Metadata.Standards;
using ZenlaNia.Citavi.Shell.Ribbons;
using ZenlaNia.Citavi.Shell.Ribbons.Filtering;
using ZenlaNia.Citavi.Shell.Services;
using ZenlaNia.Controls;
using ZenlaNia.Shell;
using System;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region EventHandlers
        private void ultraToolbarsManager_ToolValueChanged(object sender, ToolEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case nameof(FilterOptions.Reference_SearchResults):
                    // OfType<ListToolItem> skips any tool of another type held in the
                    // Tools collection.
                    foreach (ListToolItem item in toolbarsManager.Tools.OfType<ListToolItem>().Where(item => item.Key.Equals(nameof(FilterOptions.Reference_SearchResults))))
                    {
                        // An empty result set hides these items rather than disabling them.
                        item.SharedProps.Visible = Project.SearchResults.Any();
                        item.SharedProps.DisplayStyle = ToolDisplayStyle.Standard;
                    }
                    break;
            }
        }

        #endregion
    }
}
