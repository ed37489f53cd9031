/*
 * Prepares the wizard page selected by _tabIndex just before it is shown. It fills option lists on
 * the first visit, restores earlier choices and detects encodings, formats and person-name order.
 * It also works out what to show from shared state in _activeTransformer, _dataExchangeProperty,
 * LastImportFileFormat, _previewAssistant and _encodingDic. Later pages depend on earlier ones:
 * pages 14 and 16 read the field list that page 13's preview builds. Some pages do not display
 * themselves. Instead they redirect through NavigateAsync, for example by setting _tabIndex to
 * 1000 with _errorMessage, or they run a modal dialog and return, which skips the tab selection at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Aspose.Words;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell;

public partial class ImportWizardDialog : ProjectShellForm
{
	#region Methods

	/// <summary>
	/// Runs once per page change. Any early return skips the tab selection, the back-button update
	/// and the help refresh at the end, but the finally block still resumes the tab control's
	/// layout.
	/// </summary>
	private async Task InititializeTabAsync()
	{
		try
		{
			// Suspended here and resumed in the finally block, so every exit path, including
			// exceptions such as an uncaught SQLite read failure on page 10, ends with the layout
			// resumed.
			mainTabControl.SuspendLayout();

			switch (_tabIndex)
			{
				#region Allgemeine Einstellunge

				case 0:
					try
					{
						NVivioImporter = await Program.Engine.TransformerManager.GetByIdAsync(Transformer.NVivoImportTransformerId);
					}
					catch { }
					// Restores the source chosen on an earlier run; if _lastImportSourceSelection
					// matches none of these values, no radio button is checked here.
					if (_lastImportSourceSelection == ImportSourceSelection.Application)
						applicationImportRadioButton.Checked = true;
					else if (_lastImportSourceSelection == ImportSourceSelection.TaggedTextFile)
						textImportRadioButton.Checked = true;
					else if (_lastImportSourceSelection == ImportSourceSelection.Online)
						onlineRequestRadioButton.Checked = true;
					else if (_lastImportSourceSelection == ImportSourceSelection.Bibliograhy)
						bibliographyImportRadioButton.Checked = true;
					else if (_lastImportSourceSelection == ImportSourceSelection.TabularTextFile)
						tabularImportRadioButton.Checked = true;
					else if (_lastImportSourceSelection == ImportSourceSelection.PdfDocuments)
						pdfImportRadioButton.Checked = true;
					else if (_lastImportSourceSelection == ImportSourceSelection.NVivo)
						nvivoImportRadioButton.Checked = true;
					break;
				#endregion

				#region File Selection
				case 1:
					// An empty remembered file name defaults the source to the clipboard;
					// otherwise the radio state from earlier visits is left unchanged.
					if (LastImportFileFormat.FileName == string.Empty)
					{
						clipboardRadioButton.Checked = true;
					}

					break;
				#endregion

				#region Edit Encoding and Autodetect Transformer
				case 2:
					encodingSelectionTextEditor.SuspendLayout();

					// The encoding dictionary is filled once and shared with page 11. It is keyed
					// by DisplayName, and when two encodings share a display name, the first one
					// returned by Encoding.GetEncodings wins.
					if (!_encodingDic.Any())
					{
						foreach (var ei in Encoding.GetEncodings())
							if (!_encodingDic.ContainsKey(ei.DisplayName))
							{
								_encodingDic.Add(ei.DisplayName, ei);
							}
					}

					encodingSelectionTextEditor.ListItems = _encodingDic.Keys;
					try
					{
						// Format sniffing runs only for the two tagged transformers checked here;
						// for every other transformer, the encoding comes straight from
						// LastImportFileFormat or from plain detection below.
						if (_activeTransformer.Id == Transformer.RISTransformerId || _activeTransformer.Id == Transformer.EndNoteTaggedTransformerId)
						{
							var detectFormatResult = await new FileImportSupport().DetectTaggedFileFormatAsync(Program.Engine.TransformerManager, fileNameTextEditor.Text, true);
							if (detectFormatResult != null)
							{
								LastImportFileFormat.Encoding = detectFormatResult.Encoding;

								// A detected transformer replaces the active one everywhere it is
								// held, and the id list is reset so that it contains only that one
								// transformer id.
								if (detectFormatResult.Transformer != null)
								{
									Telemetry.TrackTrace("Change Transformer", SeverityLevel.Verbose, ("importFileFormat.Transformer.Name", detectFormatResult.Transformer.Name));
									_activeTransformer = detectFormatResult.Transformer;
									LastImportFileFormat.FormatId = _activeTransformer.Id;
									_dataExchangeProperty.Transformer = _activeTransformer;
									_dataExchangeProperty.TransformerIdList.Clear();
									_dataExchangeProperty.TransformerIdList.Add(_activeTransformer.Id);
								}
								// A file recognised as the reference-manager format skips this
								// page: navigation moves forward and the method returns before the
								// tab is selected.
								if (detectFormatResult.FormatId == Transformer.ReferenceManagerTransformerId)
								{
									await NavigateAsync(true);
									return;
								}
							}
						}
					}
					catch (Exception exception)
					{
						// Detection errors are logged and swallowed, so the page still opens with
						// the encoding fallback below.
						Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
					}

					// Chooses the encoding in this order: a stored encoding, then the one detected
					// from the file's content, then code page 28591, the same page that page 11
					// labels ISO-8859-1.
					if (LastImportFileFormat.Encoding == null)
					{
						var detectedEncoding = new FileImportSupport().DetectEncoding(fileNameTextEditor.Text);
						if (detectedEncoding != null)
						{
							encodingSelectionTextEditor.SelectedItem = detectedEncoding.EncodingName;
						}
						else
						{
							encodingSelectionTextEditor.SelectedItem = Encoding.GetEncoding(28591).EncodingName;
						}
					}
					else
					{
						encodingSelectionTextEditor.SelectedItem = LastImportFileFormat.Encoding.EncodingName;
					}


					encodingSelectionTextEditor.ResumeLayout();

					// While the transformer is being edited, the save-for-session option is hidden
					// and also unchecked, so a hidden checked value cannot carry over.
					if (_activeTransformer.IsInEditMode)
					{
						encodingSaveForSessionCheckBox.Visible = false;
						encodingSaveForSessionCheckBox.Checked = false;
					}
					else
					{
						encodingSaveForSessionCheckBox.Visible = true;
					}
					break;
				#endregion

				#region Edit Person Name Settings
				case 3:

					var personNameParseSettingsPreviewText = string.Empty;

					// Chooses the preview source in this order: text already shown on the encoding
					// page, then the clipboard, then the file. The file is read with the
					// transformer's resolved encoding unless its layout encoding is "?", in which
					// case the encoding chosen for this import is used.
					if (encodingPreviewTextEditor.TextLength == 0)
					{
						if (clipboardRadioButton.Checked)
						{
							personNameParseSettingsPreviewText = Clipboard.GetText();
						}
						else if (_activeTransformer.RecordLayout.Encoding != "?") // AUTO
						{
							personNameParseSettingsPreviewText = ReadFile(fileNameTextEditor.Text, _activeTransformer.RecordLayout.EncodingResolved);
						}
						else
						{
							personNameParseSettingsPreviewText = ReadFile(fileNameTextEditor.Text, _dataExchangeProperty.Encoding);
						}
					}
					else
					{
						personNameParseSettingsPreviewText = encodingPreviewTextEditor.Text;
					}

					// Normalises line breaks so that the editor and the pattern match below see
					// the same text; for example, "a\r\nb\rc" becomes "a\nb\nc".
					personNameParseSettingsPreviewTextEditor.Text = personNameParseSettingsPreviewText.Replace("\r\n", "\n").Replace("\r", "\n");

					// The list offers only the two name orders passed here.
					personNameParseSettingsSequenceTextEditor.SetListItemsFromEnum(typeof(PersonNameSequence), true, PersonNameSequence.LastnameFirstnameWithComma, PersonNameSequence.FirstnameLastname);

					// A value of 0 means no order was stored, so detection decides; a detection
					// result of 0 is shown as None rather than as an empty selection.
					if (LastImportFileFormat.PersonNameSequence != 0)
					{
						personNameParseSettingsSequenceTextEditor.SelectedItem = LastImportFileFormat.PersonNameSequence;
					}
					else
					{
						var detectedPersonNameSequence = new FileImportSupport().DetectPersonNameSequence(_activeTransformer, personNameParseSettingsPreviewTextEditor.Text);
						personNameParseSettingsSequenceTextEditor.SelectedItem = detectedPersonNameSequence == 0 ? PersonNameSequence.None : detectedPersonNameSequence;
					}

					// Highlights the first person-name match in red, so the user can see which
					// text the chosen order will be applied to.
					var match = _activeTransformer.Mapping.GetFirstPersonMatch(personNameParseSettingsPreviewTextEditor.Text);

					if (match != null)
					{
						personNameParseSettingsPreviewTextEditor.SelectionStart = match.Index;
						personNameParseSettingsPreviewTextEditor.SelectionLength = match.Length;
						personNameParseSettingsPreviewTextEditor.SelectionColor = Color.Red;
					}

					break;
				#endregion

				#region Edit Citavi Mapping
				case 5:

					// The empty list on the first custom-field editor serves as the flag for the
					// first visit. All 15 editors then share one list instance and start on the
					// accession-number item; if the list has no such item, Find returns null and
					// nothing is preselected.
					if (!citaviCustom1FieldTextEditor.ListItems.Any())
					{
						var importFieldList = ImportFieldTypeListItem.CreateTypeEndNoteImportFieldTypeList(Project);
						var selectedItem = importFieldList.Find((ImportFieldTypeListItem e) => e.ImportFieldType == ImportFieldType.AccessionNumber);

						citaviAccessionNumberFieldTextEditor.ListItems = importFieldList;
						citaviAccessionNumberFieldTextEditor.SelectedItem = selectedItem;

						citaviCustom1FieldTextEditor.ListItems = importFieldList;
						citaviCustom1FieldTextEditor.SelectedItem = selectedItem;

						citaviCustom2FieldTextEditor.ListItems = importFieldList;
						citaviCustom2FieldTextEditor.SelectedItem = selectedItem;

						citaviCustom3FieldTextEditor.ListItems = importFieldList;
						citaviCustom3FieldTextEditor.SelectedItem = selectedItem;

						citaviCustom4FieldTextEditor.ListItems = importFieldList;
						citaviCustom4FieldTextEditor.SelectedItem = selectedItem;

						citaviCustom5FieldTextEditor.ListItems = importFieldList;
						citaviCustom5FieldTextEditor.SelectedItem = selectedItem;

						citaviCustom6FieldTextEditor.ListItems = importFieldList;
						citaviCustom6FieldTextEditor.SelectedItem = selectedItem;

						citaviCustom7FieldTextEditor.ListItems = importFieldList;
						citaviCustom7FieldTextEditor.SelectedItem = selectedItem;

						citaviCustom8FieldTextEditor.ListItems = importFieldList;
						citaviCustom8FieldTextEditor.SelectedItem = selectedItem;

						citaviLabelFieldTextEditor.ListItems = importFieldList;
						citaviLabelFieldTextEditor.SelectedItem = selectedItem;

						citaviCaptionFieldTextEditor.ListItems = importFieldList;
						citaviCaptionFieldTextEditor.SelectedItem = selectedItem;

						citaviSectionFieldTextEditor.ListItems = importFieldList;
						citaviSectionFieldTextEditor.SelectedItem = selectedItem;

						citaviReprintEditionFieldTextEditor.ListItems = importFieldList;
						citaviReprintEditionFieldTextEditor.SelectedItem = selectedItem;

						citaviRecordNumberFieldTextEditor.ListItems = importFieldList;
						citaviRecordNumberFieldTextEditor.SelectedItem = selectedItem;

						citaviResearchNotesFieldTextEditor.ListItems = importFieldList;
						citaviResearchNotesFieldTextEditor.SelectedItem = selectedItem;

						PolishScaling([
							citaviAccessionNumberFieldTextEditor,
							citaviCaptionFieldTextEditor,
							citaviCustom1FieldTextEditor,
							citaviCustom2FieldTextEditor,
							citaviCustom3FieldTextEditor,
							citaviCustom4FieldTextEditor,
							citaviCustom5FieldTextEditor,
							citaviCustom6FieldTextEditor,
							citaviCustom7FieldTextEditor,
							citaviCustom8FieldTextEditor,
							citaviLabelFieldTextEditor,
							citaviSectionFieldTextEditor,
							citaviResearchNotesFieldTextEditor,
							citaviRecordNumberFieldTextEditor,
							citaviReprintEditionFieldTextEditor
						]);
					}
					break;
				#endregion

				#region Bibtex Settings
				case 7:

					// Mirrors the engine's BibTeX setting on each visit, so changes made elsewhere
					// are picked up.
					tagDefinitionBibTeXReplaceKeyCheckBox.Checked = Project.Engine.Settings.BibTeXCitationKey.OverrideImportedBibTeXKeys;

					break;
				#endregion

				#region Import Header
				case 8:
					// The options are built only once, with three fixed entries followed by one
					// entry per named custom tabular transformer. Null or unnamed transformers are
					// skipped, and the first entry is checked only during this first fill.
					if (tabularDefinitionOptionSet.Items.Count == 0)
					{
						tabularDefinitionOptionSet.Items.Add("Excel", "Excel");
						tabularDefinitionOptionSet.Items.Add("SQLite", "SQLite");
						tabularDefinitionOptionSet.Items.Add("TextFile", Strings.ImportWizardTextFile);

						foreach (var transformer in Program.Engine.TransformerManager.CustomTabularTransformers)
						{
							if (transformer == null || string.IsNullOrEmpty(transformer.Name)) continue;
							tabularDefinitionOptionSet.Items.Add(transformer, string.Format("{0} {1}", Strings.CustomImportDefinition, transformer.Name));
						}

						tabularDefinitionOptionSet.CheckedIndex = 0;
					}
					break;
				#endregion

				#region Tabular Definition - Table Selection
				case 10:
					if (tabularDefinitionTableSelectionOptionSet.Items.Count == 0)
					{
						// Tables are read only when the list is empty. Only Excel and SQLite
						// sources add entries here; any other format leaves the list empty and
						// takes the error path below.
						switch (_dataExchangeProperty.Format)
						{
							#region Excel

							case ImportRecordFormat.Excel:
								// Excel read errors are logged as warnings and leave the list as
								// far as it was filled; SQLite errors are not caught here and
								// propagate to the caller.
								try
								{
									foreach (var sheetName in ExcelFetcher.GetWorksheets(_dataExchangeProperty.FileName))
									{
										tabularDefinitionTableSelectionOptionSet.Items.Add("ExcelSheet", sheetName);
									}
								}
								catch (Exception ignored)
								{
									// all fields are optional - better ignore read exceptions
									Telemetry.TrackTrace(ignored.Message, SeverityLevel.Warning);
								}
								break;

							#endregion
							#region SQLite

							case ImportRecordFormat.SQLite:
								foreach (var tableName in await SQLiteFetcher.GetTableNamesAsync(_dataExchangeProperty.FileName))
								{
									tabularDefinitionTableSelectionOptionSet.Items.Add("Table", tableName);
								}
								break;

							#endregion
						}
					}

					// The first table is preselected on every visit. With no tables at all,
					// navigation is sent to the error page (index 1000) together with the
					// incomplete-data message.
					if (tabularDefinitionTableSelectionOptionSet.Items.Count > 0)
					{
						tabularDefinitionTableSelectionOptionSet.CheckedItem = tabularDefinitionTableSelectionOptionSet.Items[0];
					}
					else if (tabularDefinitionTableSelectionOptionSet.Items.Count == 0)
					{
						_errorMessage = Strings.ImportWizard_DataIncomplete;
						_tabIndex = 1000;
						await NavigateAsync(true);
						return;
					}
					break;
				#endregion

				#region Tabular Definition - Character Encoding Selection
				case 11:
					// Fills the dictionary on the first visit and, during that same fill, defaults
					// a missing stored encoding to ISO-8859-1. If page 2 has already filled the
					// dictionary, this default is not applied.
					if (!_encodingDic.Any())
					{
						foreach (var ei in Encoding.GetEncodings())
							if (!_encodingDic.ContainsKey(ei.DisplayName))
							{
								_encodingDic.Add(ei.DisplayName, ei);


								if (ei.CodePage == 28591) // ISO-8859-1
								{
									if (LastImportFileFormat.Encoding == null)
									{
										LastImportFileFormat.Encoding = ei.GetEncoding();
									}
								}
							}
					}
					tabularDefinitionEncodingTextEditor.ListItems = _encodingDic.Keys;

					// A layout encoding of "?" means automatic, so the stored import encoding is
					// shown instead of the transformer's own encoding.
					if (_activeTransformer.RecordLayout.Encoding != "?")
					{
						tabularDefinitionEncodingTextEditor.SelectedItem = _activeTransformer.RecordLayout.EncodingResolved.EncodingName;
					}
					else
					{
						tabularDefinitionEncodingTextEditor.SelectedItem = LastImportFileFormat.Encoding.EncodingName;
					}

					break;
				#endregion

				#region Tabular Definition - Tag Delimiter Selection
				case 12:

					// Maps the stored delimiter to a radio button; any other non-empty delimiter
					// goes into the free-text box, and a null or empty delimiter leaves the radio
					// buttons unchanged.
					if (_activeTransformer.RecordLayout.TagDelimiter == ",")
					{
						tabularDefinitionDelimiterCommaRadioButton.Checked = true;
					}
					else if (_activeTransformer.RecordLayout.TagDelimiter == ";")
					{
						tabularDefinitionDelimiterSemiColonRadioButton.Checked = true;
					}
					else if (_activeTransformer.RecordLayout.TagDelimiter == "\t")
					{
						tabularDefinitionDelimiterTabRadioButton.Checked = true;
					}
					else if (!string.IsNullOrEmpty(_activeTransformer.RecordLayout.TagDelimiter))
					{
						tabularDefinitionDelimiterOtherRadioButton.Checked = true;
						tabularDefinitionDelimiterOtherTextEditor.Text = _activeTransformer.RecordLayout.TagDelimiter;
					}

					break;
				#endregion

				#region Tabular Definition - Tag Preview
				case 13:

					// The preview helper and the read-only, non-selectable grid look are set up
					// only once; the data source below is rebuilt on every visit, so changes to
					// settings on earlier pages are reflected.
					if (_previewAssistant == null)
					{
						_previewAssistant = new ImportPreview();
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Override.AllowGroupBy = DefaultableBoolean.False;
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Override.AllowColMoving = AllowColMoving.NotAllowed;
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Override.AllowColSwapping = AllowColSwapping.NotAllowed;
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Override.RowSelectors = DefaultableBoolean.False;
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Override.SelectTypeRow = SelectType.None;
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Override.SelectTypeCell = SelectType.None;
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Override.CellClickAction = CellClickAction.RowSelect;
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Override.AllowUpdate = DefaultableBoolean.False;
						var gridBagLayoutPanel = tabularDefinitionPreviewUltraGrid.DisplayLayout.GroupByBox;
						gridBagLayoutPanel.Hidden = true;
						tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
					}

					tabularDefinitionPreviewUltraGrid.DataSource = _previewAssistant.Create(_dataExchangeProperty, _activeTransformer);

					// An empty or missing preview table means no usable records, so the wizard
					// jumps to the error page instead of showing an empty grid.
					if (_previewAssistant.DataTable == null || _previewAssistant.DataTable.Rows.Count == 0)
					{
						_errorMessage = Strings.ImportWizard_DataIncomplete;
						_tabIndex = 1000;
						await NavigateAsync(true);
						return;
					}

					// Only switches the header flag on; a transformer without this setting leaves
					// the previous choice in the grid and in the radio buttons as it was.
					if (_activeTransformer.FileImportSettings.FirstLineIsHeader)
					{
						_previewAssistant.FirstLineIsHeader = true;
						tabularDefinitionFirstLineIsHeaderYesRadioButton.Checked = true;
					}

					UpdatePreviewGrid();
					break;
				#endregion

				#region Tabular Definition - Field Mapping
				case 14:
					// Relies on the field list built by the page 13 preview, so page 13 must have
					// been visited first.
					referenceTypeMappingControl.Initialize(_activeTransformer.Mapping.ReferenceTypeMapping, _previewAssistant.SimpleFieldMappingList);
					break;
				#endregion

				#region XML Definition - Reference Type Selection
				case 15:
					// Filled once, with reference types sorted by their localized child names in
					// the current culture.
					if (!referenceTypeSelectionTextEditor.ListItems.Any())
					{
						var referenceTypes = ReferenceType.GetReferenceTypes().ToList();
						referenceTypes.Sort(delegate (ReferenceType x, ReferenceType y)
											{
												return StringComparer.CurrentCulture.Compare(x.NameLocalizedAsChild, y.NameLocalizedAsChild);
											});

						referenceTypeSelectionTextEditor.ListItems = referenceTypes;

						// Ignore is not a valid choice for a default, so it is shown as
						// EncyclopediaArticle. Matching compares the enum's string form with the
						// type id, for example "EncyclopediaArticle".
						var selectedReferenceType = _activeTransformer.Mapping.ReferenceTypeMapping.DefaultReferenceType == ImportReferenceType.Ignore ? ImportReferenceType.EncyclopediaArticle.ToString() : _activeTransformer.Mapping.ReferenceTypeMapping.DefaultReferenceType.ToString();

						foreach (ReferenceType referenceType in referenceTypeSelectionTextEditor.ListItems)
						{
							if (referenceType.ReferenceTypeId.ToString() == selectedReferenceType)
							{
								referenceTypeSelectionTextEditor.SelectedItem = referenceType;
								break;
							}
						}
					}


					break;
				#endregion

				#region Reference Type Field Mapping
				case 16:

					// Without preview columns there is nothing to map, so the wizard goes to the
					// error page.
					if (!_previewAssistant.SimpleFieldMappingList.Any())
					{
						_errorMessage = Strings.ImportWizard_DataIncomplete;
						_tabIndex = 1000;
						await NavigateAsync(true);
						return;
					}

					fieldMappingEditor.Inititialize(_selectedReferenceType, Project, _activeTransformer, _previewAssistant.SimpleFieldMappingList);
					break;
				#endregion

				#region Create Custom Transformer - Transformer Mapping Preview
				case 18:
					// The proposed name is the transformer's file name with every exact,
					// case-sensitive ".CitaviTX" removed; for example, "MyFormat.CitaviTX" becomes
					// "MyFormat".
					customTransformerNameTextEditor.Text = _activeTransformer.FileName.Replace(".CitaviTX", string.Empty);

					var helpContextRtf = _activeTransformer.GetHelpContext(TransformerType.TextFile);
					// Text that is not RTF is not shown at all; the editor is cleared so that no
					// raw markup appears.
					if (RtfUtility.IsRtf(helpContextRtf))
					{
						customTransformerHelpContextTextEditor.Rtf = helpContextRtf;
					}
					else
					{
						customTransformerHelpContextTextEditor.Text = string.Empty;
					}
					break;
				#endregion

				#region Import Bibliography
				case 22:
					referenceListDocumentLayoutControl.ChangeColorScheme(ColorScheme);
					if (fileImportRadioButton.Checked) // file import
					{
						try
						{
							// Opens and immediately closes the file only to check that it can be
							// read; on failure, the error is shown and the wizard steps back
							// before the layout control is given the path.
							using (File.OpenRead(fileNameTextEditor.Text)) { }
						}
						catch (Exception exception)
						{
							MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							backButton_Click(null, EventArgs.Empty);
							return;
						}
					}


					// When bibliography text exists, the layout control gets the rich text box's
					// content rather than _bibliography itself; otherwise it gets the file path,
					// or an empty path when the source is not a file.
					if (!string.IsNullOrEmpty(_bibliography))
					{
						referenceListDocumentLayoutControl.BibliographyText = bibliographyRichTextBox.Text;
					}
					else
					{
						referenceListDocumentLayoutControl.FileName = fileImportRadioButton.Checked ? fileNameTextEditor.Text : string.Empty;
					}
					break;
				#endregion

				#region Transformer Selection

				case 23:
					transformerList.DrawBorder = false;

					// Only these three sources have a favourites list; for any other source, the
					// list is not initialised here.
					switch (_lastImportSourceSelection)
					{
						case ImportSourceSelection.Application:
							transformerList.Initialize(TransformerFavoriteType.Application);
							break;
						case ImportSourceSelection.TaggedTextFile:
							transformerList.Initialize(TransformerFavoriteType.Text);
							break;
						case ImportSourceSelection.Bibliograhy:
							transformerList.Initialize(TransformerFavoriteType.Bibliography);
							break;
					}
					break;
				#endregion

				#region Pdf Import

				case 25:

					// Fill File Grid
					InitPdfFilesGrid();

					// Reset Background Worker Console
					pdfImportProgressBar.Visible = false;
					pdfImportProgressBar.Value = 0;
					// Both navigation buttons are disabled while the background search for PDF
					// files runs.
					backButton.Enabled = false;
					nextButton.Enabled = false;

					// Background Worker
					pdfImportProgressBar.MarqueeAnimationSpeed = IMPORT_FINISH_TAB_INDEX;
					// The subfolder checkbox decides whether the search recurses below the root
					// folder.
					SearchOption pdfImportSearchOption = pdfImportIncludeSubfoldersCheckBox.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

					_doWorkArgument = new DoWorkArgument
					{
						FilePaths = new List<string>(),
						RootFolderPath = pdfImportMultipleFilesEditor.Text,
						SearchOption = pdfImportSearchOption
					};

					// The worker receives a fresh argument object with an empty path list, which
					// the search fills in.
					_pdfImportBackgroundWorker.RunWorkerAsync(_doWorkArgument);

					// Checks the running search every 2000 ms through pdfSearchTimer_Tick; nothing
					// in this method stops the timer.
					Timer pdfSearchTimer = new() { Interval = 2000 };
					pdfSearchTimer.Tick += pdfSearchTimer_Tick;
					pdfSearchTimer.Start();

					break;

				#endregion

				case 100: // Completed
					// Setting DialogResult closes a modal WinForms dialog, so this completion page
					// is never selected as a tab.
					DialogResult = DialogResult.OK;
					return;

				case 1000:
					// The error page exits without selecting a tab; any message has already been
					// set by the page that redirected here.
					return;

				#region Import from Bibliography
				case 26:

					// Builds an Aspose.Words document whose paragraph spacing equals the default
					// RTF font size, writes the bibliography text into it and converts it to RTF
					// for display.
					Document doc = RtfUtility.CreateDocument(true);

					DocumentBuilder builder = new(doc)
					{
						ParagraphFormat =
						{
							SpaceAfter = Environment.DefaultFontForRtf.SizeInPoints
						}
					};
					builder.Write(_bibliography);

					bibliographyRichTextBox.Rtf = RtfUtility.DocumentToRtf(doc);
					break;
				#endregion


				#region Import from Zotero

				case 27:
					// The dialog is seeded with the stored values and writes them back only on OK.
					// Apply must succeed before navigation moves forward, and cancelling steps
					// back; in every case, the method returns without selecting a tab.
					using (ZoteroImportDialog zoteroImportDialog = new(ProjectShell))
					{
						zoteroImportDialog.UserId = _zoteroUserId ?? string.Empty;
						zoteroImportDialog.ApiKey = _zoteroApiKey ?? string.Empty;
						zoteroImportDialog.DownloadAttachments = _zoteroDownloadAttachments;
						zoteroImportDialog.DownloadAnnotations = _zoteroDownloadAnnotations;

						if (zoteroImportDialog.ShowDialog(this) == DialogResult.OK)
						{
							_zoteroUserId = zoteroImportDialog.UserId;
							_zoteroApiKey = zoteroImportDialog.ApiKey;
							_zoteroDownloadAttachments = zoteroImportDialog.DownloadAttachments;
							_zoteroDownloadAnnotations = zoteroImportDialog.DownloadAnnotations;

							if (Apply())
							{
								await NavigateAsync(true);
							}
						}
						else
						{
							backButton_Click(null, EventArgs.Empty);
						}
					}
					return;

				#endregion

				#region Import from Mendeley

				case 28:
					// Only the two download flags are passed in; the credentials and tokens are
					// read back from the dialog on OK and then kept for the import.
					using (MendeleyImportDialog mendeleyImportDialog = new(ProjectShell))
					{
						mendeleyImportDialog.DownloadAttachments = _mendeleyDownloadAttachments;
						mendeleyImportDialog.DownloadAnnotations = _mendeleyDownloadAnnotations;

						if (mendeleyImportDialog.ShowDialog(this) == DialogResult.OK)
						{
							_mendeleyClientId = mendeleyImportDialog.ClientId;
							_mendeleyClientSecret = mendeleyImportDialog.ClientSecret;
							_mendeleyAccessToken = mendeleyImportDialog.AccessToken;
							_mendeleyRefreshToken = mendeleyImportDialog.RefreshToken;
							_mendeleyDownloadAttachments = mendeleyImportDialog.DownloadAttachments;
							_mendeleyDownloadAnnotations = mendeleyImportDialog.DownloadAnnotations;

							if (Apply())
							{
								await NavigateAsync(true);
							}
						}
						else
						{
							backButton_Click(null, EventArgs.Empty);
						}
					}
					return;

				#endregion

			}

			// Shows the page for the final _tabIndex. Back is enabled only when the history holds
			// more than one page, so the first page cannot go back.
			mainTabControl.SelectedTab = mainTabControl.Tabs[_tabIndex];
			backButton.Enabled = _history.Count > 1;

			RefreshHelpContext();

		}
		finally
		{
			mainTabControl.ResumeLayout();
		}
	}

	#endregion
}
