/*
 * Updates references in the open project from a workbook whose first sheet holds edited values and
 * whose second sheet holds the values they are compared against. ImportFromExcel loads every sheet
 * into a DataSet and checks that the first two sheets share their header row.
 * ProcessExcelDataTables and ImportChangedRowsById then build a result table holding the header
 * row plus each first-sheet row that differs from its second-sheet twin. Each result row is
 * matched to a reference by ID, and cells are written through the collection, string and component
 * helpers. These helpers share the rowUpdated and valueChanged fields with the main loop, which
 * gathers a text report and progress.
 */
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Data;

namespace ZenlaNia.Citavi.Shell
{
	public sealed partial class ReferenceGridForm : ProjectShellForm, ISupportReferenceSelection
	{

		#region ImportFromExcel

		/// <summary>
		/// Updates the references in the current project with data from an external Excel file.
		/// Supports validation, updates custom fields and builds report on changes.
		/// </summary>
		/// <param name="excelFilePath">Excel file path to load.</param>
		/// <param name="updateOnlyEmptyFields">If true, only empty fields are updated.</param>
		public void UpdateFromExcel(string excelFilePath, bool updateOnlyEmptyFields)
		{
			// Delegates directly, so both entry points behave identically.
			ImportFromExcel(excelFilePath, updateOnlyEmptyFields);
		}

		/// <summary>
		/// Imports Excel rows into Citavi references and shows progress/report in the existing UI.
		/// </summary>
		public void ImportFromExcel(string filePath, bool updateOnlyEmptyFields)
		{
			List<string> worksheets = new List<string>();
			DataTable dtUI = new DataTable();
			DataSet dsSingleSheets = new DataSet();
			string filePathLocal = filePath;
			// Stays 0 unless the first two sheets differ in column count; it bounds the header
			// comparison below.
			int overlapValue = 0;
			var colIndex = 0;
			int progressVal = 0;
			// Running progress value. Each step adds to it, so with two sheets it reaches 1, 3, 5,
			// then 7 after the header check and 9 after the merge.
			int setValue = 0;
			int totalUpdRefe = 0;
			// Collects report lines for result rows whose ID matches no reference in the project.
			List<string> NoFindId = new();

			// A null or empty path returns without any message or progress change.
			if (filePathLocal != "" && filePathLocal != null)
			{
				
				try
				{
					// Any exception while listing sheets hides the progress bar, shows the
					// open-error message and ends the import.
					worksheets = ExcelFetcher.GetWorksheets(filePathLocal);
				}
				catch
				{
					excelFile.mainProgressBar.Visible = false;
					MessageBox.Show(ControlTexts.ImportExcelFiles_OpenExcelFileMessageError, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// The comparison needs a first and a second sheet, so a workbook with fewer than
				// two is rejected as invalid.
				if (worksheets.Count < 2)
				{
					excelFile.mainProgressBar.Visible = false;
					MessageBox.Show(ControlTexts.ImportExcelFiles_InvalidFile, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					setValue = setValue + 1;
					excelFile.ProgressSetValue(setValue);	

					foreach (string sheet in worksheets)
					{
						// Copy yields a table that belongs to no DataSet, which Tables.Add
						// requires. Row 0 of each table still holds the header cells here.
						dtUI = ExcelFetcher.Sheet2DataTable(filePathLocal, sheet, -1).Copy(); // -1 to display all rows and columns
						dtUI.TableName = "dt" + sheet;
						dsSingleSheets.Tables.Add(dtUI);
						setValue = setValue + 2;
						excelFile.ProgressSetValue(setValue);
					}

					// Snapshot of the grid's rows, whose "ID" column is checked against the file's
					// IDs below.
					var gridDataTable = UltraGridToDataTable_ByIterating(mainGrid, true, true, 0);				
					// Reads the first sheet's column whose header cell reads "ID", the last one as
					// for colIndex below, before headers are applied. Without one the set is empty.
					// IDs are trimmed and compared case-insensitively, and the header cell "ID" is
					// also in the set.
					var excelIdColumn = dsSingleSheets.Tables[0].Columns.Cast<DataColumn>().LastOrDefault(c => dsSingleSheets.Tables[0].Rows[0][c].ToString() == "ID");
					HashSet<string> excelIds = new HashSet<string>(excelIdColumn == null ? Enumerable.Empty<string>() : dsSingleSheets.Tables[0].AsEnumerable().Select(r => Convert.ToString(r[excelIdColumn]).Trim()), StringComparer.OrdinalIgnoreCase);
					List<string> missingFromExcel = new List<string>();
					// Grid IDs that are empty or absent from the file's ID set are counted. If
					// every grid row is counted, the file is treated as belonging to another
					// project.
					foreach (DataRow row in gridDataTable.Rows)
					{
						var visibleId = Convert.ToString(row["ID"]).Trim();

						if (string.IsNullOrEmpty(visibleId))
							continue; // skip
						if (!excelIds.Contains(visibleId))
						{
							if (visibleId != "ID")
								missingFromExcel.Add(visibleId);
						}
					}

					// Only a column-count mismatch sets overlapValue. The header check then
					// compares the shared leading columns, and the mismatch note is added to the
					// report.
					if (dsSingleSheets.Tables[0].Columns.Count != dsSingleSheets.Tables[1].Columns.Count)
					{
						excelFile.AddStringBuilder(ControlTexts.ImportExcelFiles_DifferentNumColumns + "\n");
						overlapValue = dsSingleSheets.Tables[0].Columns.Count > dsSingleSheets.Tables[1].Columns.Count ? dsSingleSheets.Tables[1].Columns.Count : dsSingleSheets.Tables[0].Columns.Count;
					}

					// Header rows of the two sheets. dsSingleSheets keeps its header rows because
					// only its copy is changed by the merge helpers.
					var firstRow = dsSingleSheets.Tables[0].Rows[0];
					var secondRow = dsSingleSheets.Tables[1].Rows[0];

					bool finalIfDifferentStruct = false;
					// Runs only when overlapValue is above 0. With equal column counts it is 0 and
					// the loop body never executes.
					for (int col = 0; col < overlapValue; col++)
					{
						if (firstRow[col].ToString() != secondRow[col].ToString())
						{
							finalIfDifferentStruct = true;
							break;
						}
					}
					setValue = setValue + 2;
					excelFile.ProgressSetValue(setValue);
					if (finalIfDifferentStruct)
					{
						excelFile.Cursor = Cursors.Default;
						// A header mismatch ends the import with the different-structure text and
						// a full progress bar.
						excelFile.NoIdColumn(ControlTexts.ImportExcelFiles_DifferentStructure);
						excelFile.ProgressSetValue(100);
					}
					else
					{
						List<string> listID1 = new List<string>();
						List<string> listID2 = new List<string>();
						List<int> customFieldd = new List<int>();
						// Scans the first sheet's header cells. The last column reading "ID" sets
						// colIndex, and header cells containing "Custom field" have their ordinals
						// collected.
						foreach (DataColumn dataC in dsSingleSheets.Tables[0].Columns)
						{
							if (firstRow[dataC.ColumnName].ToString() == "ID")
							{
								colIndex = dataC.Ordinal;
								// Both lists include the header cell "ID" itself, since row 0 is
								// still present in dsSingleSheets.
								listID1 = dsSingleSheets.Tables[0].AsEnumerable().Select(x => x[colIndex].ToString()).ToList();
								listID2 = dsSingleSheets.Tables[1].AsEnumerable().Select(y => y[colIndex].ToString()).ToList();
							}
							else if (firstRow[dataC.ColumnName].ToString().Contains("Custom field"))
							{
								customFieldd.Add(dataC.Ordinal);
							}
						}
						
						// The copy lets the helpers rename columns and drop header rows without
						// disturbing firstRow or the row count used below.
						var dsExcelTemp = dsSingleSheets.Copy();
						var dtResult = new DataTable();

						// Prepare & import changed rows (by ID merge)
						ProcessExcelDataTables(dsExcelTemp, dtResult);
						ImportChangedRowsById(dsExcelTemp, "ID", dtResult);

						setValue = setValue + 2;
						excelFile.ProgressSetValue(setValue);

						// Spreads the remaining percentage over the first sheet's row count,
						// header included. For example, if the bar reads 9 and the sheet has 11
						// rows, each found reference adds 91 / 11 ≈ 8.27.
						int TotalPercToUpdate = 100 - excelFile.ProgressGetValue();
						// Never 0 here, because reading Rows[0] above already required at least
						// one row.
						int numOfRows = dsSingleSheets.Tables[0].Rows.Count;
						
						var progressStep = (double)TotalPercToUpdate / numOfRows;
						double currentProgress = excelFile.ProgressGetValue();
						DataTable dtReport = new DataTable();
						
						DataTable dtReportReadOnly = new DataTable();

						// Layout shared by the error report and its read-only clone.
						dtReport.Columns.Add("PropertyID", typeof(string));
						dtReport.Columns.Add("PropertyName", typeof(string));
						dtReport.Columns.Add("PropertyType", typeof(string));
						dtReport.Columns.Add("Description", typeof(string));

						dtReportReadOnly = dtReport.Clone();

						// listID1 is filled only when an ID header was found, because the first
						// sheet always has at least its header row.
						if (listID1.Count() > 0)
						{
							// IDs in the first sheet with no equal value in the second; Except
							// also removes duplicates. The header "ID" sits in both lists and
							// drops out.
							var differenceQuery = listID1.Except(listID2);
							//Loop on reference.
							int updatedCont = 0;
							if (!(gridDataTable.Rows.Count == missingFromExcel.Count))
							{
								// dtResult starts with the copied header row, whose ID cell "ID"
								// matches no reference and is skipped in the else branch. The
								// remaining rows are the changed ones.
								dtResult.AsEnumerable().Cast<DataRow>().ToList().ForEach(x =>
								{
									// rowUpdated is a field that the helper methods also set, so
									// it is reset for each result row before its cells are
									// applied.
									rowUpdated = false;
									// colIndex indexes dtResult too, because dtResult's columns
									// were added first from the first sheet in the same order.
									var reference = Project.References.SingleOrDefault(s => s.Id.ToString() == x[colIndex].ToString());
									if (reference is not null)
									{
										int columnIndex = 0;
										totalUpdRefe++;

										// columnIndex walks dtResult and firstRow in step, so a
										// cell's header is read from the same position in the
										// first sheet.
										foreach (DataColumn column in dtResult.Columns)
										{																								
											// Columns that only later sheets have lie beyond the first sheet's header row.
											if (columnIndex >= firstRow.Table.Columns.Count)
												break;
											//Get DataGridViewName by header text.
											var headerText = firstRow[columnIndex]?.ToString();

											// Skip if headerText is empty or null
											if (string.IsNullOrWhiteSpace(headerText))
											{
												columnIndex++;
												continue;
											}

											// Maps the sheet header to a grid column by caption,
											// ignoring group-by columns. The first match's key is
											// then looked up as a property name on the reference,
											// ignoring case.
											var gridColumns = mainGrid.DisplayLayout.Bands[0].Columns.All
												.OfType<UltraGridColumn>()
												.Where(y => y.Header.Caption == headerText && !y.Key.Contains("GroupBy"))
												.ToList();
											if (!gridColumns.Any())
											{
												columnIndex++;
												continue;
											}
											// Ignoring case, a key that names no property of the
											// reference leaves propertyInfo null, and the cell is
											// skipped.
											var firstKey = gridColumns.First().Key;
											//Get the property info.
											var propertyInfo = reference.GetType().GetProperties().SingleOrDefault(p => p.Name.Equals(firstKey, StringComparison.OrdinalIgnoreCase));

											//Process property.
											var newValue = x[columnIndex]?.ToString();

											if (propertyInfo != null)
											{
												// True means the switch has dealt with the cell, so
												// the read-only fallback at the end is not used.
												bool nextProperty = false;
												// Collections are replaced as a whole from
												// ';'-separated text. Parsed values are set inside
												// try blocks, and a value the setter rejects is
												// added to dtReport instead of stopping the import.
												switch (propertyInfo.Name)
												{
													case "Authors":
														UpdateCollection(reference.Authors, newValue, z => Person.GetPerson(reference, z), updateOnlyEmptyFields, propertyInfo.Name);
														nextProperty = true;
														break;
													case "Publishers":
														UpdateCollection(reference.Publishers, newValue, z => new Publisher(reference.Project, z), updateOnlyEmptyFields);
														nextProperty = true;
														break;
													case "Editors":
														UpdateCollection(reference.Editors, newValue, z => Person.GetPerson(reference, z), updateOnlyEmptyFields, propertyInfo.Name);
														nextProperty = true;
														break;
													case "Collaborators":
														UpdateCollection(reference.Collaborators, newValue, z => Person.GetPerson(reference, z), updateOnlyEmptyFields, propertyInfo.Name);
														nextProperty = true;
														break;
													case "Groups":
														UpdateCollection(reference.Groups, newValue, z => new Group(reference.Project, z), updateOnlyEmptyFields);
														nextProperty = true;
														break;
													case "Organizations":
														UpdateCollection(reference.Organizations, newValue, z => Person.GetPerson(reference, z), updateOnlyEmptyFields);
														nextProperty = true;
														break;
													case "Translators":
														UpdateCollection(reference.Translators, newValue, z => Person.GetPerson(reference, z), updateOnlyEmptyFields, propertyInfo.Name);
														nextProperty = true;
														break;
													case "OthersInvolved":
														UpdateCollection(reference.OthersInvolved, newValue, z => Person.GetPerson(reference, z), updateOnlyEmptyFields);
														nextProperty = true;
														break;
													case "SeriesTitleEditors":
														UpdateCollection(reference.SeriesTitleEditors, newValue, z => Person.GetPerson(reference, z), updateOnlyEmptyFields);
														nextProperty = true;
														break;
													case "Categories":
														UpdateCollection(reference.Categories, newValue, z => new Category(reference.Project, z), updateOnlyEmptyFields, propertyInfo.Name);
														nextProperty = true;
														break;
													case "Year":
														// Year is compared as text by exact ordinal match,
														// so "2020" and "2020 " count as different.
														if (ShouldUpdate(reference.Year.ToString(), newValue, updateOnlyEmptyFields))
														{
															try
															{
																reference.Year = newValue;
																rowUpdated = true;
															}
															catch
															{
																excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
																rowUpdated = false;
															}
														}
														nextProperty = true;
														break;
													case "PageRange":
														if (ShouldUpdate(reference.PageRange.ToString(), newValue, updateOnlyEmptyFields))
														{
															try
															{
																// The trimmed text goes through PageRange's
																// conversion. If it throws, the reference ID is
																// added to the report.
																reference.PageRange = (PageRange)newValue.Trim();
																rowUpdated = true;
															}
															catch
															{
																excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
																rowUpdated = false;
															}

														}
														nextProperty = true;
														break;
													case "Abstract":
														if (ShouldUpdate(reference.Abstract.Text, newValue, updateOnlyEmptyFields))
														{
															try
															{
																reference.Abstract.Text = newValue;
																rowUpdated = true;
															}
															catch
															{
																excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
																rowUpdated = false;
															}
														}
														nextProperty = true;
														break;

													case "Evaluation":
														if (ShouldUpdate(reference.Evaluation.Text, newValue, updateOnlyEmptyFields))
														{
															try
															{
																reference.Evaluation.Text = newValue;
																rowUpdated = true;
															}
															catch
															{
																excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
															}
														}
														nextProperty = true;
														break;
													case "Isbn":
														if (ShouldUpdate(reference.Isbn.ToString(), newValue, updateOnlyEmptyFields))
														{
															try
															{
																reference.Isbn = new Isbn(newValue);
																rowUpdated = true;
															}
															catch
															{
																excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
																rowUpdated = false;
															}
														}
														nextProperty = true;
														break;
													case "Doi":
														if (ShouldUpdate(reference.Doi.ToString(), newValue, updateOnlyEmptyFields))
														{
															try
															{
																// Whitespace anywhere in the DOI is rejected by
																// throwing, so the shared catch reports it.
																if (newValue.Any(char.IsWhiteSpace))
																{
																	// doiChanged is a field that this method never
																	// resets, so its value carries over to later columns
																	// and later rows.
																	doiChanged = false;
																	throw new ArgumentException($"DOI value contains whitespace, which is not allowed: '{newValue}'", "valueStr");
																}
																reference.Doi = newValue;
																rowUpdated = true;
																// While doiChanged is true, a later Locations cell
																// is not validated.
																doiChanged = true;
															}
															catch
															{
																excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
																rowUpdated = false;
															}
														}
														nextProperty = true;
														break;
													case "Periodical":
														if (ShouldUpdateComponent(reference.Periodical, newValue, updateOnlyEmptyFields))
														{
															try
															{
																reference.Periodical = new Periodical(reference.Project, newValue);
																rowUpdated = true;
															}
															catch
															{
																excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
																rowUpdated = false;
															}
														}
														nextProperty = true;
														break;
													case "SeriesTitle":
														if (ShouldUpdateComponent(reference.SeriesTitle, newValue, updateOnlyEmptyFields))
														{
															try
															{
																reference.SeriesTitle = new SeriesTitle(reference.Project, newValue);
																rowUpdated = true;
															}
															catch
															{
																excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
																rowUpdated = false;
															}
														}
														nextProperty = true;
														break;
													case "ReferenceType":
														// Reference type cannot be set here, so a differing
														// value is only noted in the read-only report, with
														// nextProperty left false.
														if (ShouldUpdateComponent(reference.ReferenceType.NameLocalizedAsChild, newValue, updateOnlyEmptyFields))
														{
															// Cannot change the value, the property is readonly
															ReadOnlyReport(dtReportReadOnly, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReadOnlyField);
														}
														break;
													case "AuthorsOrEditorsOrOrganizations":
														// For this and the similar cases below, a value that
														// would change leaves nextProperty false. The
														// fallback may then report the property as
														// read-only.
														nextProperty = !(ShouldUpdateComponent(reference.AuthorsOrEditorsOrOrganizations, newValue, updateOnlyEmptyFields));
														break;
													case "Locations":
														// Locations depends on the DOI state left by an
														// earlier Doi cell, so column order in the sheet
														// affects the result.
														if (!doiChanged)
															nextProperty = ValidationReadOnlyRef(reference.Locations, newValue, updateOnlyEmptyFields, "Address");
														else
															nextProperty = true;
														break;
													case "Keywords":
														nextProperty = !(ShouldUpdateComponent(reference.Keywords, newValue, updateOnlyEmptyFields));
														break;
													case "ParentReference":
														nextProperty = !(ShouldUpdateComponent(reference.ParentReference, newValue, updateOnlyEmptyFields));
														break;
													case "Tasks":
														nextProperty = !(ShouldUpdateComponent(reference.Tasks, newValue, updateOnlyEmptyFields));
														break;
													case "YearResolved":
														nextProperty = !(ShouldUpdateComponent(reference.YearResolved, newValue, updateOnlyEmptyFields));
														break;
													case "PageCount":
														// Page count is reported as read-only when it
														// differs, in the same way as reference type.
														if (ShouldUpdateComponent(reference.PageCount, newValue, updateOnlyEmptyFields))
														{
															// Cannot change the value, the property is readonly
															ReadOnlyReport(dtReportReadOnly, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReadOnlyField);
														}
														break;
												}


												// This type-based step runs after the switch for
												// every matched property, including those the switch
												// handled. A value already written there compares
												// equal, so it is not written again.
												Type propertyType = propertyInfo.PropertyType;

												//Validate and simple update.
												if (propertyType == typeof(String) && propertyInfo.Name != "Doi")
												{
													UpdateReferenceProperty(propertyInfo, newValue, updateOnlyEmptyFields,
														() => propertyInfo.GetValue(reference),
														v => propertyInfo.SetValue(reference, v));
												}
												else if (propertyType == typeof(DateTime))
												{
													// DateTime.TryParse uses the current culture. A
													// value it cannot parse is reported only when it
													// differs from the current one.
													if (DateTime.TryParse(newValue, out DateTime parsed))
													{
														UpdateReferenceProperty(propertyInfo, parsed, updateOnlyEmptyFields,
															() => propertyInfo.GetValue(reference),
															v => propertyInfo.SetValue(reference, v));
													}
													else
													{
														if (ShouldUpdateComponent(propertyInfo.GetValue(reference), newValue, updateOnlyEmptyFields))
															excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
													}
												}
												else if (propertyType == typeof(short?) || propertyType == typeof(short))
												{
													// Text that does not parse as a short, such as "abc"
													// or "70000", is reported only when it differs from
													// the current value.
													if (short.TryParse(newValue, out short parsed))
													{
														UpdateReferenceProperty(propertyInfo, parsed, updateOnlyEmptyFields,
															() => propertyInfo.GetValue(reference),
															v => propertyInfo.SetValue(reference, v));
													}
													else
													{
														if (ShouldUpdateComponent(propertyInfo.GetValue(reference), newValue, updateOnlyEmptyFields))
															excelFile.GetDataRowToTable(dtReport, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReferenceIncorrect);
													}
												}
												else
												{
													// The fallback covers other property types: a
													// non-writable property not handled by the switch is
													// added once to the read-only report.
													if (x[colIndex].ToString() != "ID" && !propertyInfo.CanWrite && !nextProperty)
													{
														//Cannot change the value, the property is readonly 
														ReadOnlyReport(dtReportReadOnly, x[colIndex].ToString(), propertyInfo, ControlTexts.ImportExcelFiles_ReadOnlyField);
													}
												}
											}
											columnIndex++;
										}
										// A row counts once however many of its cells changed.
										if (rowUpdated)
											updatedCont++;

										currentProgress += progressStep;
										// Rounded and capped at 100, because the step sum can
										// slightly exceed the remaining range. For example, 9 +
										// 8.27 becomes 17.
										progressVal = Math.Min(100, (int)Math.Round(currentProgress));
										excelFile.ProgressSetValue(progressVal);

									}
									else
									{
										if (x[colIndex].ToString() != "ID")
											NoFindId.Add(ControlTexts.ImportExcelFiles_NoReferenceIdFound + x[colIndex].ToString());										
									}

								});

								// The read-only section lists column 1 of each read-only report
								// row under one heading line.
								if (dtReportReadOnly.Rows.Count > 0)
								{
									excelFile.AddStringBuilder(ControlTexts.ImportExcelFiles_ReadOnlyField + "\n");
									foreach (DataRow rowCol in dtReportReadOnly.Rows)
									{
										excelFile.AddStringBuilder(rowCol[1]?.ToString() + "\n");
									}
								}

								if (NoFindId.Count > 0)
								{
									NoFindId.ForEach(x =>
									{
										excelFile.AddStringBuilder($"{x}\n");
									});
								}
								
								// IDs present in the first sheet but absent from the second are
								// reported as not found.
								if (differenceQuery.ToList().Count > 0)
								{
									differenceQuery.ToList().ForEach(z =>
									{
										excelFile.AddStringBuilder(ControlTexts.ImportExcelFiles_NoReferenceIdFound + z.ToString() + "\n");
									});
								}
								if (dtReport.Rows.Count > 0)
								{
									foreach (DataRow rowCol in dtReport.Rows)
									{
										// Each problem line shows report columns 0, 1 and 3,
										// skipping the type column.
										excelFile.AddStringBuilder($"{ControlTexts.ImportExcelFiles_ReferenceIdInfo}: {rowCol[0]?.ToString()} - {rowCol[1]?.ToString()} - {rowCol[3]?.ToString()}\n");
									}
								}

								// The read-only report is passed to UpdateBKSheet only after at
								// least one reference changed.
								if (updatedCont > 0)
									ExcelFetcher.UpdateBKSheet(filePathLocal, dtReportReadOnly);
							}
							else
							{
								// Reached when the grid's row count equals the count of grid IDs
								// missing from the file; an empty grid gives 0 = 0 and lands here
								// too.
								excelFile.AnyIDUpdated(ControlTexts.ImportExcelFile_FileNoBelongToProject);
							}

							excelFile.Cursor = Cursors.Default;
							excelFile.ProgressSetValue(100);
							if (updatedCont > 0 || !(gridDataTable.Rows.Count == missingFromExcel.Count))
							{
								// The denominator excludes the header row. With 11 rows in the
								// first sheet and 3 references changed, the text shows "3/10".
								excelFile.ProcessComplete(ControlTexts.ImportExcelFiles_infoImportTextEditor + " " + string.Format("{0}/{1} ", updatedCont, dsSingleSheets.Tables[0].Rows.Count - 1) + ControlTexts.ImportExcelFiles_infoImportTextEditor2);
							}
							excelFile.Cursor = Cursors.Default;
						}
						else
						{
							excelFile.Cursor = Cursors.Default;
							// No header cell in the first sheet reads "ID", so nothing can be
							// matched.
							excelFile.NoIdColumn(ControlTexts.ImportExcelFiles_NoIdColumn);
						}
					}
				}
			}
		}

		/// <summary>
		/// Processes tables from Excel dataset: sets headers from first row, adds columns if needed,
		/// copies first data row into dtResult.
		/// </summary>
		private static void ProcessExcelDataTables(DataSet dsExcelTemp, DataTable dtResult)
		{
			// Null inputs leave both arguments untouched.
			if (dsExcelTemp == null || dtResult == null) return;

			bool firstRowAdded = false;

			foreach (DataTable dtX in dsExcelTemp.Tables)
			{
				// An empty sheet keeps its default column names and adds no columns to dtResult.
				if (dtX.Rows.Count == 0)
					continue;

				DataRow headerRow = dtX.Rows[0];

				// Set column names from header row
				for (int i = 0; i < dtX.Columns.Count; i++)
				{
					// Empty header cells keep the column's existing name, while others are renamed
					// to the trimmed header text.
					string headerValue = headerRow[i]?.ToString()?.Trim();
					if (!string.IsNullOrEmpty(headerValue))
					{
						dtX.Columns[i].ColumnName = headerValue;
					}

					// Add missing columns to result table
					if (!dtResult.Columns.Contains(dtX.Columns[i].ColumnName))
					{
						// dtResult gathers the union of column names in sheet order, so the first
						// sheet's columns come first and keep their ordinals.
						dtResult.Columns.Add(dtX.Columns[i].ColumnName);
					}
				}

				// Add first data row only once
				if (!firstRowAdded)
				{
					// Only the first non-empty sheet's header row is copied, by position, and it
					// becomes dtResult's row 0.
					DataRow newRow = dtResult.NewRow();
					for (int c = 0; c < dtResult.Columns.Count && c < headerRow.ItemArray.Length; c++)
					{
						newRow[c] = headerRow[c];
					}
					dtResult.Rows.Add(newRow);
					firstRowAdded = true;
				}

				// Remove processed header row
				dtX.Rows.RemoveAt(0);
			}
		}

		/// <summary>
		/// Imports rows from the first sheet whose values differ from the row with the same key column ("ID") value in the second sheet.
		/// </summary>
		private static void ImportChangedRowsById(DataSet dsExcelTemp, string keyColumn, DataTable dtResult)
		{
			// Needs both sheets and a column named by keyColumn in the first, which exists only
			// after ProcessExcelDataTables has applied the header names.
			if (dsExcelTemp == null || dsExcelTemp.Tables.Count < 2 || !dsExcelTemp.Tables[0].Columns.Contains(keyColumn))
				return;

			DataTable dt0 = dsExcelTemp.Tables[0];
			DataTable dt1 = dsExcelTemp.Tables[1];

			foreach (DataRow newRow in dt0.Rows)
			{
				object id = newRow[keyColumn];
				// Single quotes are doubled so the ID is a valid string literal in the
				// DataTable.Select filter. For example, O'Brien becomes O''Brien.
				string escapedId = Convert.ToString(id).Replace("'", "''");
				DataRow[] existing = dt1.Select($"{keyColumn} = '{escapedId}'");

				// First-sheet rows with no twin in the second are left out here; the caller
				// reports them through its list difference.
				if (existing.Length == 0)
					continue;

				// With duplicate IDs in the second sheet, only the first match is compared.
				DataRow oldRow = existing[0];
				bool hasChange = false;

				foreach (DataColumn col in dt0.Columns)
				{
					string colName = col.ColumnName;
					if (!dt1.Columns.Contains(colName))
						continue;

					object newVal = newRow[colName];
					object oldVal = oldRow[colName];

					// DBNull becomes empty and values are trimmed and compared ignoring case.
					// "Smith " and "smith" count as unchanged, so a case-only edit is not
					// imported.
					string newStr = newVal == DBNull.Value ? "" : newVal.ToString().Trim();
					string oldStr = oldVal == DBNull.Value ? "" : oldVal.ToString().Trim();

					if (!newStr.Equals(oldStr, StringComparison.OrdinalIgnoreCase))
					{
						hasChange = true;
						break;
					}
				}

				if (hasChange)
				{
					// ImportRow copies values by column name into dtResult's matching columns.
					dtResult.ImportRow(newRow);
				}
			}
		}

		/// <summary>
		/// Updates a scalar property on a reference when change is permitted (update-only-empty aware).
		/// </summary>
		private void UpdateReferenceProperty(PropertyInfo property, object newValue, bool updateOnlyEmpty, Func<object> getCurrentValue, Action<object> setValue)
		{
			if (property == null || !property.CanWrite)
			{
				// A null or non-writable property is logged to telemetry and left unchanged.
				Telemetry.TrackTrace("Property is null or it is readonly, process can update the values.", SeverityLevel.Warning);
				return;
			}

			object currentValue = getCurrentValue();
			// Treated as empty when the value is null or its text is blank.
			bool isEmpty = currentValue == null || string.IsNullOrWhiteSpace(currentValue.ToString());
			// object.Equals compares values of the same type, so a parsed DateTime or short
			// matches an equal current value.
			bool isDifferent = !object.Equals(currentValue, newValue);
			// valueChanged is shared with the other helpers, and each call overwrites it.
			valueChanged = isDifferent;

			// Reduces to "different, and either overwriting is allowed or the current value is
			// empty". With current "Smith", new "Jones" and only-empty set, nothing is written.
			if ((isEmpty && updateOnlyEmpty && isDifferent) || (!updateOnlyEmpty && isDifferent))
			{
				setValue(newValue);
				rowUpdated = true;
			}
		}

		/// <summary>
		/// Updates a collection (authors/publishers/etc) from an Excel value which is delimited by ';'.
		/// </summary>
		private void UpdateCollection<T>(ICollection<T> collection, string raw, Func<string, T> factory, bool updateOnlyEmpty, string propertyName = "")
		{
			// Calls for Publishers, Groups, Organizations, OthersInvolved and SeriesTitleEditors
			// pass no name. They reach the final branch, which gives the same ToString form.
			var propName =  propertyName;

			if (collection == null)
			{
				// A null collection is logged and left as is.
				Telemetry.TrackTrace("ReferenceGridForm was asked to update the collection to null - not doing that.", SeverityLevel.Warning);
				return;
			}

			// Normalize incoming string: trim tokens and join with ';'
			string newValueStr = string.Join(";", raw.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()));

			// Build normalized joined current string
			string currentValueStr = "";
			if (collection != null)
			{
				// The current items are joined into text of the same shape so the two strings can
				// be compared directly.
				currentValueStr = string.Join(";", collection.Select(item =>
				{
					if (propName == "Categories" && item is Category cat)
						return cat.ToString().Trim();
					else if (propName == "Authors" && item is Person author)
					{
						// People with an abbreviation use their ToString form. Others become
						// "LastName, FirstName", or just the first name when the last name is
						// blank.
						if (!string.IsNullOrEmpty(author.Abbreviation))
							return author.ToString().Trim();
						else
							return $"{(!string.IsNullOrWhiteSpace(author.LastName) ? author.LastName + ", " : "")}{author.FirstName}".Trim();
                    }
                    else if (propName == "Editors" && item is Person editor)
					{
						if (!string.IsNullOrEmpty(editor.Abbreviation))
							return editor.ToString().Trim();
						else
							return $"{(!string.IsNullOrWhiteSpace(editor.LastName) ? editor.LastName + ", " : "")}{editor.FirstName}".Trim();
					}
					else if (propName == "Collaborators" && item is Person collaborator)
					{
						if (!string.IsNullOrEmpty(collaborator.Abbreviation))
							return collaborator.ToString().Trim();
						else
							return $"{(!string.IsNullOrWhiteSpace(collaborator.LastName) ? collaborator.LastName + ", " : "")}{collaborator.FirstName}".Trim();
					}
					else if (propName == "Groups" && item is Group group)
						return group.ToString().Trim();
					else if (propName == "Organizations" && item is Person org)
						return org.ToString().Trim();
					else if (propName == "Publishers" && item is Publisher publ)
						return publ.ToString().Trim();
					else if (propName == "Translators" && item is Person transl)
					{
						if (!string.IsNullOrEmpty(transl.Abbreviation))
							return transl.ToString().Trim();
						else
							return $"{(!string.IsNullOrWhiteSpace(transl.LastName) ? transl.LastName + ", " : "")}{transl.FirstName}".Trim();
					}
					else if (propName == "OthersInvolved" && item is Person oinvol)
						return oinvol.ToString().Trim();
					else if (propName == "SeriesTitleEditors" && item is Person sTitleeditor)
						return sTitleeditor.ToString().Trim();
					else
						return item.ToString().Trim();
				}));
			}
			else
				currentValueStr = "";

			// The ordinal comparison makes order and case significant, so the same names in
			// another order count as a change and rebuild the collection.
			bool isDifferent = !string.Equals(newValueStr, currentValueStr, StringComparison.Ordinal);
			bool isEmpty = (collection == null || collection.Count == 0);
			if ((isEmpty && updateOnlyEmpty && isDifferent) || (!updateOnlyEmpty && isDifferent))
			{
				// The collection is cleared, then rebuilt from the tokens through factory. An
				// empty cell with overwriting allowed leaves the collection empty.
				collection.Clear();
				if (newValueStr.Length > 0)
				{
					foreach (var val in newValueStr.Split(';'))
						collection.Add(factory(val.Trim()));
				}
				rowUpdated = true;
				valueChanged = isDifferent;
			}
		}

		/// <summary>
		/// Helper: should update string-based property.
		/// </summary>
		private bool ShouldUpdate(string currentValue, string newValue, bool updateOnlyEmpty)
		{
			// Same rule as UpdateReferenceProperty but on text. For example, current "" with new
			// "2020" and only-empty set returns true.
			bool isEmpty = currentValue == null || string.IsNullOrWhiteSpace(currentValue);
			bool isDifferent = !string.Equals(currentValue, newValue, StringComparison.Ordinal);
			valueChanged = isDifferent;
			return (isEmpty && updateOnlyEmpty && isDifferent) || (!updateOnlyEmpty && isDifferent);
		}

		/// <summary>
		/// Helper: should update a component that may be null (convert ToString()).
		/// </summary>
		private bool ShouldUpdateComponent(object currentComponent, string newValue, bool updateOnlyEmptyFields)
		{
			// A null component compares as an empty string, so it counts as empty.
			string currentValue = currentComponent?.ToString() ?? string.Empty;
			bool isEmpty = currentValue == null || string.IsNullOrWhiteSpace(currentValue.ToString());
			bool isDifferent = !string.Equals(currentValue, newValue, StringComparison.Ordinal);
			valueChanged = isDifferent;
			return (isEmpty && updateOnlyEmptyFields && isDifferent) || (!updateOnlyEmptyFields && isDifferent);
		}

		/// <summary>
		/// Adds entry to read-only report (dtReportReadOnly) to indicate the field is read-only.
		/// </summary>
		private void ReadOnlyReport(DataTable dtReportReadOnly, string referID, PropertyInfo propertyInfo, string controlText)
		{
			// PageCount is given its display form; other properties keep their own name.
			var propName = 
				propertyInfo.Name == "PageCount"
				? "Page count"
				: propertyInfo.Name;
			// Deduplicates by the report's PropertyName column, so the result depends on what
			// GetDataRowToTable writes there.
			bool alreadyReported = dtReportReadOnly.AsEnumerable().Any(rowCol => rowCol.Field<string>("PropertyName") == propName);
			if (!alreadyReported)
			{
				excelFile.GetDataRowToTable(dtReportReadOnly, referID, propertyInfo, controlText);
			}
		}
		#endregion
	}
}
