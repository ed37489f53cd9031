/*
 * Moves the import wizard one step forward or back by mapping the current `_tabIndex` to the next
 * one. The mapping depends on radio-button choices, the active transformer's record layout and
 * name-parsing settings, and the chosen import source. Forward moves append the new index to
 * `_history`, and backward moves read their target from it. After the index changes,
 * `InititializeTabAsync` builds the page for that tab. Any exception is sent to telemetry and
 * sends the wizard to tab 1000.
 */
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Controls;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Properties;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class ImportWizardDialog : ProjectShellForm
	{
		#region Methods

		/// <summary>
		/// Forward steps choose the next tab from the current one; backward steps take it from
		/// `_history`. Paths that `return` early skip both the history entry and
		/// `InititializeTabAsync`, so the same tab stays shown.
		/// </summary>
		private async Task NavigateAsync(bool forward)
		{
			try
			{
				if (forward)
				{
					switch (_tabIndex)
					{
						case 0:
							// If the NVivo option is chosen but no NVivo importer exists, the
							// choice is recorded as a tagged text file. Case 23 then treats it
							// like any other tagged-text import.
							if (nvivoImportRadioButton.Checked)
							{
								if (NVivioImporter is null)
								{
									_lastImportSourceSelection = ImportSourceSelection.TaggedTextFile;
									_tabIndex = 23;
								}
								else
								{
									_activeTransformer = NVivioImporter;
									_tabIndex = 1;
								}
							}
							else if (applicationImportRadioButton.Checked)
								_tabIndex = 23;
							else if (textImportRadioButton.Checked)
								_tabIndex = 23;
							else if (tabularImportRadioButton.Checked)
								_tabIndex = 8;
							else if (bibliographyImportRadioButton.Checked)
							{
								_tabIndex = 1;
								_activeTransformer = null;
							}
							else if (pdfImportRadioButton.Checked)
								_tabIndex = 24;
							else
							{
								// The last option closes the wizard with OK instead of moving to a
								// tab, and returns before anything is added to history.
								this.DialogResult = DialogResult.OK;
								this.Close();
								_showOnlineSearchDialog = true;
								return;
							}
							break;
						case 1:
							if (_activeTransformer is null)
							{
								_tabIndex = 22;
							}
							else if ((_activeTransformer.RecordLayout.Encoding == "?" || _activeTransformer.IsInEditMode) && !clipboardRadioButton.Checked)
							{
								_tabIndex = 2;
							}
							else if (_activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Sequence == PersonNameSequence.None)
							{
								_tabIndex = 3;
							}
							else if (_activeTransformer.Id.ToString().ToLower() == "9706f3c1-af51-445b-9b69-3ce37d6173d7")
							{
								_tabIndex = 7;
							}
							else
							{
								if (_activeTransformer.RecordLayout.Encoding != "?")
									_dataExchangeProperty.CodePage = Convert.ToInt32(_activeTransformer.RecordLayout.Encoding);

								_tabIndex = 100;
							}
							break;
						case 2:
							if (_activeTransformer.IsInEditMode)
							{
								_tabIndex = 20;
							}
							else if (_activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Sequence == PersonNameSequence.None)
							{
								// Moving from 2 to 3 opens the author name-order page, as case 1
								// does directly when the sequence is None.
								_tabIndex++;
							}
							else if (_activeTransformer.Id.ToString().ToLower() == "9706f3c1-af51-445b-9b69-3ce37d6173d7")
							{
								_tabIndex = 7;
							}
							else
							{
								_dataExchangeProperty.PersonTextParserSettings = _activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author);

								_tabIndex = 100;
							}
							break;
						case 3:
							if (_activeTransformer.RecordLayout.Format == ImportRecordFormat.FixedLengthField)
							{
								_tabIndex = 7;
							}
							else
							{
								_tabIndex = 100;
							}
							break;
						case 4:
							// Reads the first transformer id without a count check. An empty list
							// throws, and the outer catch handles it.
							if (_dataExchangeProperty.TransformerIdList[0].Equals(ZenlaNia.Citavi.DataExchange.EndNoteImport.Id))
							{
								_tabIndex = 5;
							}
							else
								if (_dataExchangeProperty.TransformerIdList[0].Equals(ZenlaNia.Citavi.DataExchange.ZoteroImport.Id))
							{
								_tabIndex = 27;
							}
							else
								if (_dataExchangeProperty.TransformerIdList[0].Equals(ZenlaNia.Citavi.DataExchange.MendeleyImport.Id))
							{
								_tabIndex = 28;
							}
							else
							{
								_tabIndex = 100;
							}
							break;
						case 5:
							_tabIndex = 100;
							break;
						case 6:
							_tabIndex = 100;
							break;
						case 7:
							_tabIndex = 100;
							break;
						case 9:
							if (_dataExchangeProperty.Format == ImportRecordFormat.Bibliography)
							{
								_tabIndex = 11;
							}
							else
								if (_dataExchangeProperty.Format == ImportRecordFormat.RtfFileAttachment)
							{
								_tabIndex = 20;
							}
							else
							{
								_tabIndex = 10;
							}
							break;
						case 10:
							// Plain text skips the steps in between and goes straight to the
							// preview on tab 14. The preview is built from the current property
							// and transformer.
							if (_dataExchangeProperty.Format == ImportRecordFormat.TextOnly)
							{
								_tabIndex = 14;
								_previewAssistant = new ImportPreview();
								_previewAssistant.Create(_dataExchangeProperty, _activeTransformer);
							}
							else
							{
								_tabIndex = 13;
							}
							break;
						case 16:
							// Stays on tab 16 while fields remain, showing the next field and its
							// caption. Only after the last field is the mapping applied and tab 17
							// opened.
							if (!fieldMappingEditor.IsLastField)
							{
								fieldMappingEditor.InititializeNextField();
								titleLabel.Text = string.Format(fieldMappingEditor.Caption, _selectedReferenceType.NameLocalized);
								return;
							}
							fieldMappingEditor.Apply();
							_tabIndex = 17;
							break;
						case 17:
							if (fieldMappingFinishNewFieldMappingRadioButton.Checked)
							{
								_tabIndex = 15;
							}
							else
							{
								_tabIndex = 18;
							}
							break;
						case 18:
							_tabIndex = 100;
							break;
						case 21:
							_previewAssistant = new ImportPreview();
							_previewAssistant.Create(_dataExchangeProperty, _activeTransformer);
							_tabIndex = 14;
							break;
						case 23:
							if (_lastImportSourceSelection == ImportSourceSelection.Bibliograhy)
							{
								_tabIndex = 100;
							}
							else if (_lastImportSourceSelection == ImportSourceSelection.TaggedTextFile)
							{
								// Direct imports check the same conditions in the same order as
								// case 1. The encoding conversion in the last branch is only
								// reached when the encoding is not "?", because the first branch
								// catches that value.
								if (_isDirectImport)
								{
									_dataExchangeProperty.Transformer = _activeTransformer;
									if (_activeTransformer.RecordLayout.Encoding == "?" || _activeTransformer.IsInEditMode)
									{
										_tabIndex = 2;
									}
									else if (_activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Sequence == PersonNameSequence.None)
									{
										_tabIndex = 3;
									}
									else if (_activeTransformer.Id.ToString().ToLower() == "9706f3c1-af51-445b-9b69-3ce37d6173d7")
									{
										_tabIndex = 7;
									}
									else
									{
										_dataExchangeProperty.CodePage = Convert.ToInt32(_activeTransformer.RecordLayout.Encoding);
										_tabIndex = 100;
									}
								}
								else
								{
									_tabIndex = 1;
								}
							}
							else if (_lastImportSourceSelection == ImportSourceSelection.Application)
							{
								if (_activeTransformer != null && _activeTransformer.Id == ZenlaNia.Citavi.DataExchange.ZoteroImport.Id)
								{
									// Zotero and Mendeley each get a new file-import property
									// bound to the active transformer. This property is then
									// filled with API arguments on its own tab.
									_dataExchangeProperty = new FileImportDataExchangeProperty();
									_dataExchangeProperty.Transformer = _activeTransformer;
									_dataExchangeProperty.TransformerIdList.Add(_activeTransformer.Id);
									_tabIndex = ZOTERO_API_TAB_INDEX;
								}
								else if (_activeTransformer != null && _activeTransformer.Id == ZenlaNia.Citavi.DataExchange.MendeleyImport.Id)
								{
									_dataExchangeProperty = new FileImportDataExchangeProperty();
									_dataExchangeProperty.Transformer = _activeTransformer;
									_dataExchangeProperty.TransformerIdList.Add(_activeTransformer.Id);
									_tabIndex = MENDELEY_API_TAB_INDEX;
								}
								else
								{
									_tabIndex = 4;
								}
							}
							break;
						case 25:
							_tabIndex = 100;
							break;
						case 26:
							_lastImportSourceSelection = ImportSourceSelection.Bibliograhy;
							// The pasted text is parsed into entries, and one data-exchange
							// property per entry replaces the single property. Both 26 and then 23
							// are added to history.
							_bibliography = bibliographyRichTextBox.Text;
							_blibliographyDocument = new BibliographyDocument(_bibliography, Project.Engine);
							_blibliographyDocument.FindBibliograhyEntries();
							_dataExchangeProperty = null;
							DataExchangeProperties = _blibliographyDocument.CreateDataExchangeProperties();
							_history.Add(26);
							_tabIndex = 23;
							break;
						case ZOTERO_API_TAB_INDEX:
							// If the user id or API key is missing, the index stays the same, so
							// the Zotero tab is set up again. The `Args` order (user id, key,
							// attachments, annotations) is positional.
							if ((_zoteroUserId is not null && _zoteroApiKey is not null))
							{
								_dataExchangeProperty.Args = new object[4] {
									_zoteroUserId,
									_zoteroApiKey,
									_zoteroDownloadAttachments,
									_zoteroDownloadAnnotations
								};
								_tabIndex = 100;
							}
							break;
						case MENDELEY_API_TAB_INDEX:
							// All four Mendeley credentials must be present. Otherwise the tab
							// stays where it is, and the six `Args` keep their listed order.
							if ((_mendeleyClientId is not null && _mendeleyClientSecret is not null && _mendeleyAccessToken is not null && _mendeleyRefreshToken is not null))
							{
								_dataExchangeProperty.Args = new object[6] {
									_mendeleyClientId,
									_mendeleyClientSecret,
									_mendeleyAccessToken,
									_mendeleyRefreshToken,
									_mendeleyDownloadAttachments,
									_mendeleyDownloadAnnotations
								};
								_tabIndex = 100;
							}
							break;
						case 100:
							// The copy is taken before the key setting below is changed; if
							// _dataExchangeProperty is null here, no copy is kept.
							LastDataExchangeProperty = _dataExchangeProperty?.Clone() as FileImportDataExchangeProperty;
							try
							{
								if (_dataExchangeProperty is not null && _dataExchangeProperty.Transformer is not null)
								{
									// For a non-built-in transformer, the BibTeX key override is
									// switched off when its mapping contains a BibTeXKey field.
									// For example, override on plus a mapped BibTeXKey gives
									// false; without that field it stays true. Failures here are
									// only logged and do not stop the import.
									if (!_dataExchangeProperty.Transformer.BuiltIn && Project.Engine.Settings.BibTeXCitationKey.OverrideImportedBibTeXKeys)
										Project.Engine.Settings.BibTeXCitationKey.OverrideImportedBibTeXKeys = !_dataExchangeProperty.Transformer.Mapping.FieldMappingCollection.ContainsFieldType(ImportFieldType.BibTeXKey);
								}
							}
							catch (Exception ignored)
							{
								Telemetry.TrackException(ignored);
							}
							break;
						case 1000:
							// Drops the newest history entry before the error page is shown; the
							// 1000 added after the switch takes its place.
							_history.RemoveAt(_history.Count - 1);
							mainTabControl.SelectedTab = mainTabControl.Tabs["ErrorMessageTab"];
							errorMessageTextEditor.Text = _errorMessage;
							errorMessageTextEditor.ReadOnly = true;
							break;
						default:
							// Indices not listed above, such as 8 or 11, simply move on to the
							// next number.
							_tabIndex++;
							break;
					}

					_history.Add(_tabIndex);
				}
				else
				{
					switch (_tabIndex)
					{
						case 16:
							// On the first field, the current entry is removed from history and
							// the wizard returns to the tab before it. On later fields it steps
							// back one field and stays on tab 16.
							if (fieldMappingEditor.IsFirstField)
							{
								_history.RemoveAt(_history.Count - 1);
								_tabIndex = _history[_history.Count - 1];
							}
							else
							{
								fieldMappingEditor.InititializePreviousField();
								titleLabel.Text = string.Format(fieldMappingEditor.Caption, _selectedReferenceType.NameLocalized);
								return;
							}
							break;
						default:
							_tabIndex = _history[_history.Count - 1];
							break;

					}
				}

				await InititializeTabAsync();
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				// The error path neither writes to history nor catches errors thrown while setting
				// up tab 1000.
				_tabIndex = 1000;
				await InititializeTabAsync();
			}
		}

		#endregion

	}
}
