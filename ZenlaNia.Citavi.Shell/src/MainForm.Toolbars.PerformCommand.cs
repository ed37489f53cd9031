/*
 * Routes toolbar commands by tool key. Keys starting with "Filter_" go to PerformFilterCommand,
 * and keys starting with "ToolGroup_C" go to PerformToolGroupCommand, before any exact key is
 * compared. The remaining keys pick the search-result view or start a deferred UI-language change.
 * FilterOptions supplies, through nameof, key strings compared here.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Collections;
using ZenlaNia.Citavi.Controls;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Ribbons;
using ZenlaNia.Citavi.Shell.Ribbons.Filtering;
using ZenlaNia.Citavi.Shell.Services;
using ZenlaNia.Citavi.Shell.Widgets;
using ZenlaNia.Resources;
using ZenlaNia.Shell;
using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods

        private void PerformCommand(ToolEventArgs e)
        {
            // Dispatch commands starting with "Filter_"
            if (e.Tool.Key.StartsWith("Filter_"))
            {
                PerformFilterCommand(e);
                return;
            }

            // Handle commands starting with "ToolGroup_C"
            if (e.Tool.Key.StartsWith("ToolGroup_C"))
            {
                // Only ListTool instances are handled, and another tool type with this prefix is
                // ignored. A key such as "ToolGroup_ChangeUILanguage" also matches this prefix.
                var listTool = e.Tool as ListTool;
                if (listTool == null)
                    return;

                // If nothing is selected, null is passed as the item tag.
                PerformToolGroupCommand(listTool.Key, listTool.SelectedItem?.Tag);
                return;
            }

            // Exact keys are reached only when neither prefix matched.
            switch (e.Tool.Key)
            {
                case nameof(FilterOptions.Reference_SearchResults):
                    #region Reference_SearchResults
                    {
                        // The list item comes only from a ToolClickEventArgs, and any other event
                        // type ends the command.
                        var listToolItem = (e as ToolClickEventArgs)?.ListToolItem;
                        if (listToolItem is null)
                            return;
                        var name = listToolItem.Key;
                        // The clicked item's key is passed to SetSelectedItemTools before
                        // ApplyReferenceFilter runs.
                        SetSelectedItemTools(name);
                        ApplyReferenceFilter();
                        return;
                    }
                #endregion

                case "ChangeUILanguage":
                    #region ChangeUILanguage
                    {
                        var listToolItem = (e as ToolClickEventArgs)?.ListToolItem;
                        if (listToolItem == null)
                            return;

                        // As in the language click handler, a 1 ms timer applies the culture after
                        // this event returns. The value string is read now and kept in Tag.
                        var timer = new Timer();
                        timer.Interval = 1;
                        timer.Tag = listToolItem.Value.ToString();
                        timer.Tick += (s, i) =>
                        {
                            timer.Enabled = false;
                            if (listToolItem == null)
                                return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;

                                // An unrecognized name throws before the assignment below, so the
                                // UI culture stays unchanged and the error is only logged.
                                var uiCulture = System.Globalization.CultureInfo.GetCultureInfo(timer.Tag.ToString());
                                Program.Engine.Settings.General.UICulture = uiCulture;

                                ZenlaNia.ApplicationInsights.Telemetry.TrackTrace(nameof(ChangeUILanguage), SeverityLevel.Information, ("CurrentUI ISO language name", System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName));
                            }
                            catch (Exception exception)
                            {
                                ZenlaNia.ApplicationInsights.Telemetry.TrackException(exception);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                                // Each command creates its own timer, and that timer disposes
                                // itself here after its single tick.
                                timer.Dispose();
                                timer = null;
                            }
                        };
                        timer.Start();
                        return;
                    }

                #endregion
            }
        }

        #endregion
    }

    #region enum FilterOptions
    /// <summary>
    /// Member names serve as key strings through nameof. For example,
    /// nameof(Reference_SearchResults) is compared with e.Tool.Key, so renaming a member changes
    /// the key it matches.
    /// </summary>
    public enum FilterOptions
    {
        Reference_SearchResults,
        /// <summary>
        /// This and Quotation_ShowVisualizations are matched against the string half of the
        /// quotation filter tuple.
        /// </summary>
        Quotation_ShowDirectQuotations,
        Quotation_ShowVisualizations,
        Reference_FilterBySourceType,
        ProjectVersion_FilterByProjectVersion,
        Category_FilterByCategory,
        Structure_FilterByCitationStyle,
        Table_FilterByOptions,
        Reference_FilterByAutoDetection,
        Reference_FilterByIdentifier,
        Reference_FilterByText,
        Reference_FilterByOne_Default,
        Reference_FilterByOne_ToDo,
        Reference_FilterByOne_Question,
        Reference_FilterByOne_Important,
        Reference_FilterByOne_IndividualCategory
    }
    #endregion
}
