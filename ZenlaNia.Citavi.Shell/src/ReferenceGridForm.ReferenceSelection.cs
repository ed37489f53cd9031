/*
 * Provides the reference grid's helpers for reading references out of grid rows, validating
 * reference values, exporting a band to a DataTable, tracking group-by columns and localizing the
 * grid. Reference lists are taken from the rows of mainGrid and mapped back to Reference objects
 * through UltraGridUtility.GetSourceItem and ReferenceTableDisplayItem. Duplicates are removed
 * when grouping can repeat a reference. Group-by handling maps column keys to companion "GroupBy"
 * keys and compares the current leading group-by columns with _previousGroupByColumns, which it
 * reads but does not store. Localize sets resource strings, column formats and captions, then
 * refreshes grouped row descriptions and the status bar before it calls the base implementation.
 */
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public sealed partial class ReferenceGridForm
    {
        #region ISupportReferenceSelection Members

        /// <summary>
        /// Validates whether a reference's property should be updated.
        /// </summary>
        /// <param name="reference">
        /// The reference's items to be validated.
        /// </param>
        /// <param name="valueStr">
        /// The value to compare.
        /// </param>
        /// <param name="updateOnlyEmptyFields">The update only empty fields setting</param>
        /// <param name="propertyName">
        /// The name of the item property to be compared.
        /// </param>
        /// <returns>Success of validation</returns>
        private bool ValidationReadOnlyRef(object reference, string valueStr, bool updateOnlyEmptyFields, string propertyName)
        {
            // A null or non-enumerable reference fails the pattern test and is reported as not
            // validated.
            if (reference is not IEnumerable items)
                return false;

            // The sequence is read into a list once, so the count check and the indexed loop below
            // see the same items, even if some are null.
            var itemList = items.Cast<object>().ToList();
            bool itemsExist = itemList.Count > 0;
            var newValues = string.IsNullOrWhiteSpace(valueStr)
                ? new List<string>()
                : valueStr.Split(['\u0001', ';'])
                          .Select(s => s.Trim())
                          .Where(s => !string.IsNullOrWhiteSpace(s))
                          .ToList();

            // When both sides are empty, the checks below pass, the loop runs zero times and the
            // method returns true.
            bool newValuesExist = newValues.Count > 0;

            // Early exit if empty check does not match
            if (itemsExist != newValuesExist)
                return false;

            // Early exit if item count does not match
            if (itemsExist && itemList.Count != newValues.Count)
                return false;

            // Iterate over items and compare
            for (int i = 0; i < itemList.Count; i++)
            {
                // The property is looked up on each item's runtime type, so a list of mixed item
                // types resolves the name per item. A null item or a missing property yields ""
                // through the null-conditional chain.
                object referenceItem = itemList[i];
                var refItemProp = referenceItem?.GetType().GetProperty(propertyName);
                var actualValue = refItemProp?.GetValue(referenceItem)?.ToString()?.Trim() ?? "";

                // The fallback to FullName runs only when the named property gave an empty value
                // and the reference's string form has at least one character.
                if (reference.ToString().Count() > 0 && actualValue == string.Empty)
                {
                    // Had to switch Address: property from Article, NewsPaper, Interview, etc. to FullName: from Person and Organizations
                    refItemProp = referenceItem?.GetType().GetProperty("FullName");
                    actualValue = refItemProp?.GetValue(referenceItem)?.ToString()?.Trim() ?? string.Empty;

                    if (actualValue == string.Empty)
                    {
                        // The comparison still goes ahead with an empty actual value after this
                        // trace. If FullName was not found, refItemProp is null and the
                        // interpolated name is blank.
                        Telemetry.TrackTrace($"Failed to get reference address & had to set as an empty string for addressProp: {refItemProp}");
                    }
                }

                // Items and values are paired by position, so the same names in a different order
                // can fail validation.
                string expectedValue = newValues[i];

                // The first pair for which ShouldUpdateComponent returns true ends the check with
                // false; true is returned only if no pair triggers it.
                if (ShouldUpdateComponent(actualValue, expectedValue, updateOnlyEmptyFields))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Shows a modal file dialog limited to Excel workbooks. The chosen path is returned on OK,
        /// and null is returned on any other result, so callers must test for null rather than for
        /// an empty string.
        /// </summary>
        public static string GetExcelPathFile()
        {
            string path = "";
            // The using block disposes the dialog after FileName has been copied into path.
            using (OpenFileDialog file = new OpenFileDialog())
            {
                file.InitialDirectory = "c:\\";
                // The filter format is "label|patterns", with several patterns separated by
                // semicolons, so both .xls and .xlsx files are listed.
                file.Filter = "Excel Files|*.xls; *.xlsx";
                if (file.ShowDialog() == DialogResult.OK)
                {
                    path = file.FileName;
                }
                else
                {
                    path = null;
                }
            }
            return path;
        }

        /// <summary>
        /// Iterate through each data row and each column of a band to build a DataTable.
        /// </summary>
        /// <param name="grid">The UltraGrid to export</param>
        /// <param name="respectGridFilters">Whether to respect grid filters (default true)</param>
        /// <param name="visibleColumnsOnly">Whether to export only visible columns (default true)</param>
        /// <param name="bandIndex">The band index to export (default 0)</param>
        /// <returns>A DataTable populated with grid data</returns>
        private static DataTable UltraGridToDataTable_ByIterating(Infragistics.Win.UltraWinGrid.UltraGrid grid,
                                                                         bool respectGridFilters = true,
                                                                         bool visibleColumnsOnly = true,
                                                                         int bandIndex = 0)
        {
            // Columns come from the requested band, but rows come from grid.Rows, so the two must
            // describe the same band for cells to be found by key.
            var band = grid.DisplayLayout.Bands[bandIndex];
            var dataTable = new DataTable("FromUltraGrid");

            // Create DataColumns based on Band Columns
            foreach (var col in band.Columns)
            {
                // Skip hidden columns if needed
                if (visibleColumnsOnly && col.Hidden)
                    continue;

                // Determine DataType. If null, assign 'object'.
                var dataType = col.DataType ?? typeof(object);

                // Avoid potential key collisions if multiple columns share Key names
                var columnName = dataTable.Columns.Contains(col.Key)
                                 ? col.Key + "_" + col.Index
                                 : col.Key;

                dataTable.Columns.Add(columnName, dataType);
            }

            // GetAllNonGroupByRows flattens the group-by levels, so a grouped grid still yields
            // its data rows, and IsDataRow drops rows that carry no data item.
            var dataRows = grid.Rows.GetAllNonGroupByRows().Cast<UltraGridRow>()
                               .Where(r => r.IsDataRow);

            foreach (var gridRow in dataRows)
            {
                // Optionally skip rows that are filtered out
                if (respectGridFilters && gridRow.IsFilteredOut)
                    continue;

                var dataRow = dataTable.NewRow();

                // This uses the same hidden-column test as the header loop, so only columns that
                // received a DataColumn are written.
                foreach (var col in band.Columns)
                {
                    if (visibleColumnsOnly && col.Hidden)
                        continue;

                    var cellValue = gridRow.Cells[col.Key]?.Value;
                    // A null cell value is stored as DBNull.Value, the marker a DataRow uses for a
                    // missing value.
                    dataRow[col.Key] = (cellValue ?? DBNull.Value);
                }

                dataTable.Rows.Add(dataRow);
            }

            return dataTable;
        }

        /// <summary>
        /// With an empty filter set, every project reference is returned in project order
        /// regardless of what the grid shows. Otherwise only references behind visible data rows
        /// are returned.
        /// </summary>
        public IList<Reference> GetFilteredReferences()
        {
            if (_parentMainForm.ReferenceEditorFilterSet.IsEmpty)
                return Project.References.ToList();

            // Rows with no Reference behind them are dropped. Distinct keeps a single entry when
            // the same reference sits under several visible rows.
            return mainGrid.Rows.GetAllNonGroupByRows()
                .Where(row => !row.Hidden && row.IsDataRow)
                .Select(row => new { row, reference = UltraGridUtility.GetSourceItem<Reference, ReferenceTableDisplayItem>(row) })
                .Where(a => a.reference is not null)
                .Select(a => a.reference)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// For multi-valued columns this returns the companion key, so "Authors" becomes
        /// "GroupByAuthors". Any other key, including null or a key with different letter case,
        /// gives an empty string, which callers can test to see that no replacement exists.
        /// </summary>
        public static string GetGroupByFanOutReplacement(string columnKey)
        {
            if (columnKey == null) return string.Empty;
            switch (columnKey)
            {
                case "Authors":
                case "AuthorsOrEditorsOrOrganizations":
                case "Categories":
                case "Collaborators":
                case "Editors":
                case "Groups":
                case "Keywords":
                case "Locations":
                case "LocationsElectronic":
                case "LocationsInLibrary":
                case "LocationsInPrivateCollection":
                case "Organizations":
                case "OthersInvolved":
                case "Publishers":
                case "Tasks":
                case "Translators":
                    {
                        return "GroupBy" + columnKey;
                    }
            }
            return string.Empty;
        }

        /// <summary>
        /// This is the same mapping for a second set of columns, so "Year" becomes "GroupByYear".
        /// None of these keys appears in GetGroupByFanOutReplacement, so at most one of the two
        /// methods returns a non-empty key for a column.
        /// </summary>
        public static string GetGroupByModeReplacement(string columnKey)
        {
            if (columnKey == null) return string.Empty;
            switch (columnKey)
            {
                case "AccessDate":
                case "Cover":
                case "Date":
                case "Date2":
                case "OnlineAddress":
                case "OriginalCheckedBy":
                case "OriginalPublication":
                case "Year":
                case "YearResolved":
                    {
                        return "GroupBy" + columnKey;
                    }
            }
            return string.Empty;
        }

        /// <summary>
        /// Counts every group-by column in band 0's sorted columns, wherever it sits in the list.
        /// IsGroupByChange, by contrast, stops at the first non-group-by column.
        /// </summary>
        public int GetGroupByLevelsCount()
        {
            int        levelsCount = 0;
            foreach (UltraGridColumn column in mainGrid.DisplayLayout.Bands[0].SortedColumns)
            {
                if (column.IsGroupByColumn)
                    levelsCount++;
            }
            return levelsCount;
        }

        /// <summary>
        /// A selected row may be a group-by row, so each selection is expanded into its visible
        /// descendant data rows before the references are read.
        /// </summary>
        public IList<Reference> GetSelectedReferences()
        {
            var referencesSelectedR =
                from row in mainGrid.Selected.Rows.Cast<UltraGridRow>()
                from dataRow in UltraGridUtility.GetVisibleChildDataRowsRecursively(row).Cast<UltraGridRow>() // first selected row might have a group, which needs to be expanded to get all children
                let reference = UltraGridUtility.GetSourceItem<Reference, ReferenceTableDisplayItem>(dataRow)
                where reference is not null
                select reference;

            // Without grouping, the references come back with no deduplication, one per visible
            // data row reached from the selection.
            if (mainGrid.IsGrouped) // group by might create a cross-product of data rows and we need to remove any duplicates
                referencesSelectedR = referencesSelectedR.Distinct();

            return referencesSelectedR.ToList();
        }

        /// <summary>
        /// Compares the leading run of group-by columns with _previousGroupByColumns by count, then
        /// by key in order. For example, previous [Year, Authors] and current [Authors, Year]
        /// differ at index 0 and return true. The stored list is not updated here.
        /// </summary>
        private bool IsGroupByChange(SortedColumnsCollection sortedColumns)
        {
            List<UltraGridColumn> currentGroupByColumns = [];
            foreach (UltraGridColumn column in sortedColumns)
            {
                if (column.IsGroupByColumn)
                {
                    currentGroupByColumns.Add(column);
                }
                else
                {
                    // Collection stops at the first column that is not a group-by column, so any
                    // group-by column after it is ignored.
                    break;
                }
            }

            if (!currentGroupByColumns.Any())
            {
                // With no current grouping, a change is reported only if the previous list existed
                // and held at least one column.
                return _previousGroupByColumns != null && _previousGroupByColumns.Any();
            }

            if (_previousGroupByColumns == null || currentGroupByColumns.Count != _previousGroupByColumns.Count)
                return true;

            for (int index = 0; index < currentGroupByColumns.Count; index++)
            {
                // Keys are compared ordinally, so a difference in case alone also counts as a
                // change.
                if (string.CompareOrdinal(_previousGroupByColumns[index].Key, currentGroupByColumns[index].Key) != 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Refreshes every user-visible grid text for the current UI language: the group-by prompt,
        /// the grid library's resource strings, column formats and captions, and then the grouped
        /// row labels and the status bar.
        /// </summary>
        public override void Localize()
        {
            mainGrid.DisplayLayout.GroupByBox.Prompt = Strings.UltraGrid_GroupByBoxPrompt;
            // Resources.Customizer is a static member of the grid library, so the strings set on
            // it are not tied to mainGrid alone.
            var customizer = Infragistics.Win.UltraWinGrid.Resources.Customizer;
            customizer.SetCustomizedString("GroupByButtonToolTip", Strings.GroupByButtonToolTip);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_BeyondNextMonth", Strings.Outlook_GroupByMode_Description_BeyondNextMonth);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_EarlierThisMonth", Strings.Outlook_GroupByMode_Description_EarlierThisMonth);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_LastMonth", Strings.Outlook_GroupByMode_Description_LastMonth);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_LastWeek", Strings.Outlook_GroupByMode_Description_LastWeek);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_LaterThisMonth", Strings.Outlook_GroupByMode_Description_LaterThisMonth);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_NextMonth", Strings.Outlook_GroupByMode_Description_NextMonth);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_NextWeek", Strings.Outlook_GroupByMode_Description_NextWeek);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_None", Strings.Outlook_GroupByMode_Description_None);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_Older", Strings.Outlook_GroupByMode_Description_Older);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_ThreeWeeksAgo", Strings.Outlook_GroupByMode_Description_ThreeWeeksAgo);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_ThreeWeeksAway", Strings.Outlook_GroupByMode_Description_ThreeWeeksAway);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_Today", Strings.Outlook_GroupByMode_Description_Today);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_TwoWeeksAgo", Strings.Outlook_GroupByMode_Description_TwoWeeksAgo);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_TwoWeeksAway", Strings.Outlook_GroupByMode_Description_TwoWeeksAway);
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_Yesterday", Strings.Outlook_GroupByMode_Description_Yesterday);
            // This format string is not localized. The "{0:dddd}" part gives the full weekday name
            // in the culture used for formatting.
            customizer.SetCustomizedString("Outlook_GroupByMode_Description_DayOfWeekFormatString", @"[DayOfWeek]{0:dddd}");
            // Every column gets the UI culture as FormatInfo. Only the date columns listed below
            // also get the configured date-time format string.
            foreach (UltraGridColumn column in mainGrid.DisplayLayout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "AccessDate":
                    case "CreatedOn":
                    case "ModifiedOn":
                    case "GroupByAccessDate":
                    case "GroupByOriginalCheckedBy":
                        {
                            column.FormatInfo = Program.Engine.Settings.General.UICulture;
                            column.Format = Program.Engine.Settings.General.DateTimeFormat;
                            break;
                        }
                    default:
                        {
                            column.FormatInfo = Program.Engine.Settings.General.UICulture;
                            break;
                        }
                }
                switch (column.Key)
                {
                    case "Cover":
                    case "GroupByCover":
                        {
                            column.Header.Caption = Entities.Reference_Cover;
                            break;
                        }
                    // These columns keep whatever caption they already have.
                    case HasAttachmentKey:
                    case HasLabel1Key:
                    case HasLabel2Key:
                        break;
                    case "Eissn":
                        {
                            column.Header.Caption = Entities.Periodical_Eissn;
                            break;
                        }
                    case "CustomField1":
                    case "CustomField2":
                    case "CustomField3":
                    case "CustomField4":
                    case "CustomField5":
                    case "CustomField6":
                    case "CustomField7":
                    case "CustomField8":
                    case "CustomField9":
                        {
                            // The project's name for the field is shown alone when it matches the
                            // built-in name. Otherwise both appear, so a project name "Reviewer"
                            // and a built-in name "Custom field 1" give "Reviewer (= Custom field
                            // 1)". This branch uses the descriptor without a null check, unlike
                            // the default branch.
                            var    descriptor      = ReferenceTableDisplayItem.GetColumnPropertyDescriptor(column.Key);
                            string nameByLanguage  = descriptor.GetNameLocalized(Project);
                            string nameByAssembly  = descriptor.GetNameLocalized(false);
                            column.Header.Caption = nameByLanguage.Equals(nameByAssembly, StringComparison.Ordinal) ? nameByAssembly : nameByLanguage + @" (= " + nameByAssembly + @")";
                            break;
                        }
                    case "Library":
                        {
                            column.Header.Caption = Strings.ReferenceGrid_VirtualColumnLabel_Library;
                            break;
                        }
                    case "LocationsElectronic":
                    case "GroupByLocationsElectronic":
                        {
                            column.Header.Caption = Strings.ReferenceGrid_VirtualColumnLabel_LocationsElectronic;
                            break;
                        }
                    case "LocationsInLibrary":
                    case "GroupByLocationsInLibrary":
                        {
                            column.Header.Caption = Strings.ReferenceGrid_VirtualColumnLabel_LocationsInLibrary;
                            break;
                        }
                    case "LocationsInLibraryCallNumber":
                        {
                            column.Header.Caption = Strings.ReferenceGrid_VirtualColumnLabel_LocationsInLibraryCallNumber;
                            break;
                        }
                    case "LocationsInPrivateCollection":
                    case "GroupByLocationsInPrivateCollection":
                        {
                            column.Header.Caption = Strings.ReferenceGrid_VirtualColumnLabel_LocationsInPrivateCollection;
                            break;
                        }
                    case "LocationsInPrivateCollectionAddress":
                        {
                            column.Header.Caption = Strings.ReferenceGrid_VirtualColumnLabel_LocationsInPrivateCollectionAddress;
                            break;
                        }
                    case "LocationsInPrivateCollectionCallNumber":
                        {
                            column.Header.Caption = Strings.ReferenceGrid_VirtualColumnLabel_LocationsInPrivateCollectionCallNumber;
                            break;
                        }
                    case "SourceEntityLinks":
                        {
                            column.Header.Caption = Strings.ReferenceGrid_VirtualColumnLabel_EntityLinksAsSource;
                            break;
                        }
                    case "TargetEntityLinks":
                        {
                            column.Header.Caption = Strings.ReferenceGrid_VirtualColumnLabel_EntityLinksAsTarget;
                            break;
                        }
                    default:
                        // Columns for which no descriptor is found keep their current caption.
                        var descriptorS = ReferenceTableDisplayItem.GetColumnPropertyDescriptor(column.Key);
                        if (descriptorS != null)
                        {
                            column.Header.Caption = descriptorS.GetNameLocalized(Project);
                        }

                        break;
                }
            }
            // When the grid is grouped, the display collection is refreshed first, and then every
            // group-by row is given a fresh description so its label uses the new strings.
            if (mainGrid.IsGrouped) _displayCollection.Refresh();
            if (mainGrid.IsGrouped)
            {
                const GridRowType kUltraGridGroupByRowsOfBand0OnlyRows = GridRowType.GroupByRow;
                // The enumerator is asked for group-by rows only, with null for both band
                // arguments.
                var rowEnum = mainGrid.Rows.GetRowEnumerator(kUltraGridGroupByRowsOfBand0OnlyRows,
                                                              null,
                                                              null);
                foreach (UltraGridGroupByRow row in rowEnum)
                {
                    RefreshGroupByRowDescription(row);
                }
            }
            // The status bar is updated after the captions and group labels change, and the base
            // Localize runs last.
            UpdateStatusBar();
            base.Localize();
        }
        #endregion
    }
}
