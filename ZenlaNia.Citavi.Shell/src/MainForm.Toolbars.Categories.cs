/*
 * Filters the reference list in the content details host by category and keeps the category
 * toolbar's check mark on a single tool. The parameterless ApplyCategoryFilter reads the current
 * value of _readingToolItemsFilter and hands it to the overload. That overload shows all
 * references when the project has no categories, falls back to ApplyNonFilter for a value that is
 * not a Category, and otherwise keeps only references carrying that category.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Ribbons;
using ZenlaNia.Citavi.Shell.Ribbons.Filtering;
using ZenlaNia.Shell;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection, ISupportRibbonUpdates
    {
        #region Methods

        #region Category Filters
        private void ApplyCategoryFilter()
        {
            // Apply basic filtering by Categories.
            ApplyCategoryFilter(_readingToolItemsFilter.Value.Item.Value);

            #region Set RibbonHelp
            if (_activeRibbon != null)
                SetupDynamicRibbon();
            #endregion
        }

        private void ApplyCategoryFilter(object filter)
        {
            // Without any categories, every reference is shown and the overlay is hidden, whatever
            // the filter value is.
            if (!Project.ReferenceCategories.Any())
            {
                if (_activeRibbon != null)
                    SetupDynamicRibbon();

                contentDetailsHost.ReferenceEditor.ApplyFilter<Reference>(new Filter<Reference> { Items = Project.References });

                // Badges are cleared only once the form is visible.
                if (Visible == true)
                {
                    ClearBadgesFromDynamicRibbonItems(ribbonRight);
                }

                transparentOverlayControl.Visible = false;
                return;
            }

            var category = filter as Category;

            // A null filter or any non-Category value goes to ApplyNonFilter, which returns before
            // the ribbon refresh below.
            if (category is null)
            {
                ApplyNonFilter();
                return;
            }

            contentDetailsHost.ReferenceEditor.ApplyFilter<Reference>(new Filter<Reference> { Items = Project.References.Where(i => i.Categories.Contains(category)) });

            #region Set RibbonHelp
            if (_activeRibbon != null)
                SetupDynamicRibbon();
            #endregion
        }
        #endregion

        #endregion

        #region EventHandler
        /// <summary>
        /// Makes the changed tool the checked entry of the list kept in its SharedProps.Tag and
        /// copies its small image onto it. Only the first checked entry is unchecked, and if no key
        /// matches, that entry stays unchecked.
        /// </summary>
        private void catToolbar_Tools_ToolValueChanged(object sender, ToolEventArgs e)
        {
            var tools = e.Tool.SharedProps.Tag as List<ItemTool>;
            if (tools == null)
                return;
            var checkedTool = tools.FirstOrDefault(i => i.Checked);
            if (checkedTool != null)
            {
                checkedTool.Checked = false;
            }
            foreach (ItemTool tool in tools)
            {
                if (tool.SharedProps.Key.Equals(e.Tool.Key))
                {
                    tool.Image = e.Tool.SharedProps.AppearancesSmall.Appearance.Image;
                    tool.Checked = true;
                    break;
                }
            }
        }
        #endregion
    }
}
