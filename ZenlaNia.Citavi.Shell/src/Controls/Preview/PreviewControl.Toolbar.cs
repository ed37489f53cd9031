/*
 * Routes a preview command, identified by a string key, to the matching action on the preview
 * control, and picks the concrete routine from the active preview type. Before routing, previews
 * hosted in a main form (styles MainFormPreview, New and Pinned) let the top-level MainForm see
 * the command first and cancel it by setting Handled. After that, a large switch on the key either
 * calls a helper, changes a setting, or works directly on shared state such as _activeLocation,
 * _activeUri, _activeReference, _pdfViewControl, _webView2Browser and Program.Settings. Many
 * branches catch and show their own errors. Any exception that reaches the outer handler is
 * rethrown wrapped in an ApplicationException that names the key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenlaNia;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using System.Linq.Expressions;
using NRtfTree.Core;
using IdentityModel.Client;
using Infragistics.Win.SpellChecker;
using ContentType = ZenlaNia.Citavi.Controls.Wpf.ContentType;
using Infragistics.Win.Misc;
using NRtf.Core;
using NRtf.Core.Layout;
using System.Text.Json;
using ZenlaNia.Citavi.Controls.Wpf;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl  : IObserveChildControls
	{
		#region Methods

			#region PublicMethods

				/// <summary>
				/// Unknown keys match no case and do nothing. Because the method is async, callers
				/// see the wrapped ApplicationException only when they await the returned task.
				/// </summary>
				private async System.Threading.Tasks.Task PerformCommand(string key)
				{
					try
					{
						// Only the three main-form styles give the host a first look; other styles
						// go straight to the key switch. The cast is explicit, so a top-level
						// control that is not a MainForm throws here, and the outer catch wraps
						// that exception.
						switch (Style)
						{
							case PreviewControlStyle.MainFormPreview:
							case PreviewControlStyle.New:
							case PreviewControlStyle.Pinned:
							{
								var mainForm = (MainForm)TopLevelControl;
								var e = new BeforePerformingCommandEventArgs(mainForm, key, null, this);
								mainForm.OnBeforePerformingPreviewCommand(e);

								// When the host marks the command handled, the key's own action is
								// skipped entirely.
								if (e.Handled)
									return;
								break;
							}
						}

						switch (key)
						{

							case "AiKeyFindings":
								// The AI action runs only when the terms check returns true.
								// Otherwise the command ends silently.
								if (await EnsureAiTermsAcceptedForCurrentLicenseAsync())
								{
									GenerateKeyFindings();
								}
								break;
							case "BatchAssignCategories":
								BatchAssignCategories();
								break;
							case "BatchApplyGroups":
								BatchApplyGroups();
								break;
							case "BatchApplyKeywords":
								BatchApplyKeywords();
								break;
							case "browserSaveLocalCopyAsPdfLabel":
								SaveHtmlAsLocalPdf();
								break;
							case "Back":
								Back();
								break;
							case "Copy":
								Copy();
								break;
							case "Paste":
								Paste();
								break;
							case "CopyPlaceholder":
								CopyPlaceholder();
								break;
							case "CopyToProject":
								// A remote URI cannot be attached as a file, so a local copy is
								// saved instead, and return skips the attach path below.
								if (_addressOwner.Address.LinkedResourceType == LinkedResourceType.RemoteUri)
								{
									SaveLocalCopy();
									return;
								}

								try
								{
									// The wait cursor is reset in finally, so it returns to the
									// default even when attaching fails. Failures are shown to the
									// user and are not rethrown.
									TopLevelControl.Cursor = Cursors.WaitCursor;

									// The only difference from MoveToProject is that this call
									// passes false where MoveToProject passes true.
									await _addressOwner.Address.AttachLinkedFileAsync(false);
								}
								catch (Exception ex)
								{
									MessageBox.Show(TopLevelControl, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
								finally
								{
									TopLevelControl.Cursor = Cursors.Default;
								}
								break;
							case "Delete":
								Delete();
								break;
							case "DrawAnnotations":
								// Flips the stored setting. Nothing else in this method redraws,
								// so applying the change is left to whoever observes the setting.
								Program.Settings.Preview.DrawAnnotations = !Program.Settings.Preview.DrawAnnotations;
								break;
							case "EditItem":
								EditItem();
								break;
							case "ExportFile":
								ShowPdfExportDialog();
								break;
							case "Fifty":
								// The zoom keys spell out percentages, so "Fifty" becomes Zoom(50)
								// and "HundredTwentyFive" becomes Zoom(125). FitHeight and
								// FitWidth use PageZoom modes instead of a number.
								Zoom(50);
								break;
							case "FitHeight":
								Zoom(PageZoom.FitHeight);
								break;
							case "FitWidth":
								Zoom(PageZoom.FitWidth);
								break;
							case "FiveHundred":
								Zoom(500);
								break;
							case "GoToNextAnnotation":
								GoToNextAnnotation();
								break;
							case "GoToPreviousAnnotation":
								GoToPreviousAnnotation();
								break;
							case "Hundred":
								Zoom(100);
								break;
							case "HundredFifty":
								Zoom(150);
								break;
							case "HundredTwentyFive":
								Zoom(125);
								break;
							case "InsertPlaceholder":
								InsertPlaceholder();
								break;
							case "InsertPlaceholderAsFootnote":
								InsertPlaceholder(true);
								break;
							case "KnowledgeItemsSwitchShortTitleFullReference":
								KnowledgeItemsSwitchShortTitleFullReference();
								break;
							case "MoveToProject":
								// Unlike CopyToProject, this case has no remote-URI check and no
								// catch, so an attach failure propagates to the outer handler and
								// is wrapped.
								try
								{
									TopLevelControl.Cursor = Cursors.WaitCursor;

									await _addressOwner.Address.AttachLinkedFileAsync(true);
								}
								finally
								{
									TopLevelControl.Cursor = Cursors.Default;
								}
								break;
							case "NewCommentOnQuotation":
								NewCommentOnQuotation();
								break;
							case "NewKeyword":
								CreateKeywordsFromCurrentSelection();
								break;
							case "NewQuotationComment":
								// The four quotation commands share one routing pattern. Browser,
								// Epub and TextFile use the browser selection, PDF uses the PDF
								// selection, and WindowsPreview uses its own selection routine.
								// Any other preview type does nothing.
								switch (ActivePreviewType)
								{
									case PreviewType.Browser:
									case PreviewType.Epub:
									case PreviewType.TextFile:
										await CreateKnowledgeItemFromBrowserSelection(QuotationType.Comment);
										break;

									case PreviewType.Pdf:
										await CreateKnowledgeItemFromPdfSelectionAsync(QuotationType.Comment);
										break;

									case PreviewType.WindowsPreview:
										CreateAndOpenKnowledgeItemFromWindowsPreviewSelection(QuotationType.Comment);
										break;
								}
								break;
							case "NewQuotationDirect":
								switch (ActivePreviewType)
								{
									case PreviewType.Browser:
									case PreviewType.Epub:
									case PreviewType.TextFile:
										await CreateKnowledgeItemFromBrowserSelection(QuotationType.DirectQuotation);
										break;

									case PreviewType.Pdf:
										await CreateKnowledgeItemFromPdfSelectionAsync(QuotationType.DirectQuotation);
										break;

									case PreviewType.WindowsPreview:
										CreateAndOpenKnowledgeItemFromWindowsPreviewSelection(QuotationType.DirectQuotation);
										break;
								}
								break;
							case "NewQuotationIndirect":
								switch (ActivePreviewType)
								{
									case PreviewType.Browser:
									case PreviewType.Epub:
									case PreviewType.TextFile:
										await CreateKnowledgeItemFromBrowserSelection(QuotationType.IndirectQuotation);
										break;

									case PreviewType.Pdf:
										await CreateKnowledgeItemFromPdfSelectionAsync(QuotationType.IndirectQuotation);
										break;

									case PreviewType.WindowsPreview:
										CreateAndOpenKnowledgeItemFromWindowsPreviewSelection(QuotationType.IndirectQuotation);
										break;
								}
								break;
							case "NewQuotationSummary":
								switch (ActivePreviewType)
								{
									case PreviewType.Browser:
									case PreviewType.Epub:
									case PreviewType.TextFile:
										await CreateKnowledgeItemFromBrowserSelection(QuotationType.Summary);
										break;

									case PreviewType.Pdf:
										await CreateKnowledgeItemFromPdfSelectionAsync(QuotationType.Summary);
										break;

									case PreviewType.WindowsPreview:
										CreateAndOpenKnowledgeItemFromWindowsPreviewSelection(QuotationType.Summary);
										break;
								}
								break;
							case "NewQuotationAiSummary":
								// Terms are checked before any selection is read. Only
								// browser-like and PDF previews are handled here, so a
								// WindowsPreview does nothing after the check passes.
								if (!await EnsureAiTermsAcceptedForCurrentLicenseAsync())
									break;

								switch (ActivePreviewType)
								{
									case PreviewType.Browser:
									case PreviewType.Epub:
									case PreviewType.TextFile:
										await CreateKnowledgeItemFromBrowserSelection(QuotationType.Summary, true);
										break;

									case PreviewType.Pdf:
										// For PDF, the extra flag is passed as the third argument
										// with false in the second, while the browser call passes
										// it as the second argument.
										await CreateKnowledgeItemFromPdfSelectionAsync(QuotationType.Summary, false, true);
										break;
								}
								break;	
							case "NewReferenceTask":
								NewReferenceTask();
								break;
							case "NewReferenceTaskDiscuss":
								// Discuss is the only task preset that passes a second argument,
								// true.
								NewReferenceTask(KnownTaskName.Discuss, true);
								break;
							case "NewReferenceTaskGoThroughBibliography":
								NewReferenceTask(KnownTaskName.GoThroughBibliography);
								break;
							case "NewReferenceTaskRead":
								NewReferenceTask(KnownTaskName.Read);
								break;
							case "NewReferenceTaskExamineAndAssess":
								NewReferenceTask(KnownTaskName.ExamineAndAssess);
								break;
							case "Open":
								// A PDF stored as an attachment file is first copied to a location
								// the user picks and then opened from there. Every other case,
								// including non-attachment PDFs, opens ActiveUri directly.
								switch (ActivePreviewType)
								{
									case PreviewType.Pdf:
									{
										if (_activeLocation is not null && _activeLocation.Address.LinkedResourceType == LinkedResourceType.AttachmentFile)
										{
											try
											{
												// The source path is the local path of the active
												// URI. The name offered in the dialog comes from the
												// location's stored file name.
												var localFilePath = _activeUri.GetLocalPathSafe();
												var saveFilePath = string.Empty;

												using (var saveFileDialog = new SaveFileDialog())
												{
													saveFileDialog.DefaultExt = Path.GetExtension(localFilePath);

													// The dialog starts in the directory remembered for
													// the PreviewSaveCopyAs context.
													saveFileDialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.PreviewSaveCopyAs);
													saveFileDialog.FileName = Path.Combine(saveFileDialog.InitialDirectory, ActiveLocation.Address.Properties.FileName);
													// The filter is built from the extension of the
													// source file and the localized word for files.
													saveFileDialog.Filter = StringUtility.FormatString("{0} {1}|*.{2}", saveFileDialog.DefaultExt.ToUpperInvariant(), Strings.Files, saveFileDialog.DefaultExt);

													// Cancelling ends the command before anything is
													// copied or remembered.
													if (saveFileDialog.ShowDialog(TopLevelControl) != DialogResult.OK)
														return;

													// The chosen directory is stored only after the user
													// confirms, so a cancel leaves the remembered
													// directory unchanged.
													Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.PreviewSaveCopyAs, saveFileDialog);

													saveFilePath = saveFileDialog.FileName;
												}

												try
												{
													// Copying overwrites an existing file at the target,
													// then the copy is opened with the system's
													// associated program.
													File.Copy(localFilePath, saveFilePath, true);

													Program.StartProcessSafe(TopLevelControl, saveFilePath);
												}
												catch (Exception exception)
												{
													// Copy or open failures get an exclamation box and
													// no telemetry. Failures from the dialog or path
													// handling fall to the outer catch, which uses an
													// error box and tracks the exception.
													MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
													return;
												}
											}
											catch (Exception ex)
											{
												MessageBox.Show(TopLevelControl, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
												Telemetry.TrackException(ex);
											}
										}
										else
										{
											Program.StartProcessSafe(TopLevelControl, ActiveUri, this);
										}
										break;
									}
									default:
										Program.StartProcessSafe(TopLevelControl, ActiveUri, this);
										break;
								}
								break;
							case "OpenAssignedReference":
								OpenAssignedReference();
								break;
							case "OpenAssignedReferenceInNewWindow":
								OpenAssignedReferenceInNewWindow();
								break;
							case "Pan":
								// The PDF tool commands need a loaded PDF view. Return and break
								// end the command the same way here, because nothing follows the
								// key switch.
								if (_pdfViewControl is null)
									return;

								_pdfViewControl.ActivateTool(ToolType.Pan, ToolSettings.Default, 0, ToolMode.Persistent);
								break;
							case "PdfPageDown":
								if( _pdfViewControl is null)
									return;

								_pdfViewControl.NextPage();
								break;
							case "PdfPageUp":
								if (_pdfViewControl is null)
									return;

								_pdfViewControl.PreviousPage();
								break;
							case "Print":
								// Printing always goes through the WebView2 browser's print UI,
								// whatever the preview type.
								_webView2Browser.CoreWebView2.ShowPrintUI();
								break;
							case "QuoteAbstract":
							case "QuoteAbstractMenu":
								// QuoteAbstract and QuoteAbstractMenu share this handler. It needs
								// a ProjectShellForm as top-level control and quietly does nothing
								// otherwise.
								var projectShellForm = TopLevelControl as ProjectShellForm;

								if (projectShellForm is null)
									return;

								var rtf = string.Empty;

								Annotation annotation = null;

								// Starts empty so the relink step below has an empty source set
								// when the selection supplies none.
								IEnumerable<Annotation> sources = new List<Annotation>();

								// Each preview type fills rtf, annotation and sources from its
								// current selection. Exceptions outside the browser branch are
								// tracked but not shown, and processing goes on with whatever was
								// gathered.
								try
								{
									switch (ActivePreviewType)
									{
										case PreviewType.Browser:
											try
											{
												rtf = _webView2Browser.GetSelectedRtf(true);
											}
											catch (Exception exception)
											{
												Telemetry.TrackException(exception, SeverityLevel.Warning);
												MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
												return;
											}
											break;
										case PreviewType.Pdf:
										{
											// Quoting from a PDF requires a loaded document whose
											// permissions allow content extraction.
											if (_pdfViewControl == null || _pdfViewControl.Document == null || !_pdfViewControl.Document.PermissionExtractContent)
												return;

											// Selections are tried in a fixed order: annotation,
											// text, notes, then screenshot. The first non-null
											// result wins, and if all four are null the command
											// ends.
											var selectionInfo = _pdfViewControl.GetSelectedContentFromType(ContentType.Annotation);

											if (selectionInfo is null)
											{
												selectionInfo = _pdfViewControl.GetSelectedContentFromType(ContentType.Text);

												if (selectionInfo is null)
												{
													selectionInfo = _pdfViewControl.GetSelectedContentFromType(ContentType.Notes);

													if (selectionInfo is null)
													{
														selectionInfo = _pdfViewControl.GetSelectedContentFromType(ContentType.Screenshot);

														if (selectionInfo is null)
															return;
													}
												}
											}
											
											// Only text content carries RTF. A screenshot or
											// annotation selection may supply just an annotation,
											// which still counts as something to add.
											var textInfo = selectionInfo as TextContent;

											if (textInfo is not null)
												rtf = textInfo.Rtf;

											annotation = selectionInfo.Annotation;

											sources = selectionInfo.Sources;
										}
										break;
										case PreviewType.WindowsPreview:
										{
											// The Windows preview reports whether its text is RTF,
											// and RTF is stripped to plain text. When the result
											// is empty, the info box appears and the empty check
											// below then ends the command.
											rtf = CopyFromWindowsPreview(out var isRtf);

											if (isRtf)
												rtf = rtf.StripRtf();

											if (string.IsNullOrEmpty(rtf))
											{
												MessageBox.Show(TopLevelControl, Strings.AddAbstractFromWindowsPreviewFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
											}
										}
										break;
									}
								}
								catch (Exception exception)
								{
									Telemetry.TrackException(exception);
								}

								// With neither text nor an annotation there is nothing to add, so
								// the abstract and its links stay untouched.
								if (string.IsNullOrEmpty(rtf) && annotation is null)
									return;

								// Existing entity links from the abstract are removed before new
								// content is merged, and any annotation found here is then linked
								// again.
								RemoveEntityLinksFromSource(_activeReference.Abstract);

								if (!string.IsNullOrEmpty(rtf))
								{
									// The selection is merged into the existing abstract RTF. If
									// the merged value is not recognized as RTF, the plain Text
									// property is cleared.
									_activeReference.Abstract.TextRtf = _activeReference.Abstract.TextRtf.MergeRtf(rtf);

									if (!_activeReference.Abstract.TextRtf.IsRtf())
										_activeReference.Abstract.Text = string.Empty;
								}

								if (annotation is not null)
								{
									// An annotation not yet bound is first added to its location's
									// annotation list, so the link below points at an annotation
									// stored in the project.
									if (!annotation.IsBound)
										annotation.Location.Annotations.Add(annotation);

									// Links held by the selection's source annotations are moved
									// onto the new annotation, after which the reference gets its
									// own link tagged "PdfAbstract".
									RelinkEntityLinkFromSources(sources, annotation);

									var entityLink = new EntityLink(Project)
									{
										Source = _activeReference,
										Target = annotation,
										Indication = "PdfAbstract"
									};

									Project.EntityLinks.Add(entityLink);
								}

								// When the preview lives in a separate shell form, the project's
								// primary main form is used to show the result.
								var mainForm = TopLevelControl as MainForm;

								if (mainForm is null)
									mainForm = projectShellForm.ProjectShell.PrimaryMainForm;

								// In workspace 0 with the center pane visible, the Content tab
								// opens and the abstract editor takes focus. In every other case
								// the abstract opens in its own form.
								if (mainForm.ActiveWorkspace == 0 && !mainForm.IsCenterPaneCollapsed)
								{
									mainForm.ActiveReferenceEditorTabPage = MainFormReferencesTabPage.Content;
									mainForm.AbstractEditor.Focus();
								}
								else
								{
									mainForm.ProjectShell.ShowAbstractForm(_activeReference);
								}
								break;
							case "QuoteTableOfContents":
								// Mirrors the abstract handler step for step, but targets
								// TableOfContents, uses its own failure message and tags the link
								// "PdfTableOfContents".
								var projectShellForm2 = TopLevelControl as ProjectShellForm;

								if (projectShellForm2 is null)
									return;

								var rtf2 = string.Empty;

								Annotation annotation2 = null;

								IEnumerable<Annotation> sources2 = new List<Annotation>();

								try
								{
									switch (ActivePreviewType)
									{
										case PreviewType.Browser:
											try
											{
												rtf2 = _webView2Browser.GetSelectedRtf(true);
											}
											catch (Exception exception)
											{
												Telemetry.TrackException(exception, SeverityLevel.Warning);
												MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
												return;
											}
											break;
										case PreviewType.Pdf:
											{
												if (_pdfViewControl == null || _pdfViewControl.Document == null || !_pdfViewControl.Document.PermissionExtractContent)
													return;

												var selectionInfo = _pdfViewControl.GetSelectedContentFromType(ContentType.Annotation);

												if (selectionInfo is null)
												{
													selectionInfo = _pdfViewControl.GetSelectedContentFromType(ContentType.Text);

													if (selectionInfo is null)
													{
														selectionInfo = _pdfViewControl.GetSelectedContentFromType(ContentType.Notes);

														if (selectionInfo is null)
														{
															selectionInfo = _pdfViewControl.GetSelectedContentFromType(ContentType.Screenshot);

															if (selectionInfo is null)
																return;
														}
													}
												}
												
												var textInfo = selectionInfo as TextContent;

												if (textInfo is not null)
													rtf2 = textInfo.Rtf;

												annotation2 = selectionInfo.Annotation;

												sources2 = selectionInfo.Sources;
											}
											break;
										case PreviewType.WindowsPreview:
											{
												rtf2 = CopyFromWindowsPreview(out var isRtf);

												if (isRtf)
													rtf2 = rtf2.StripRtf();

												if (string.IsNullOrEmpty(rtf2))
												{
													MessageBox.Show(TopLevelControl, Strings.AddTocFromWindowsPreviewFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
												}
											}
											break;
									}
								}
								catch (Exception exception)
								{
									Telemetry.TrackException(exception);
								}

								if (string.IsNullOrEmpty(rtf2) && annotation2 is null)
									return;

								RemoveEntityLinksFromSource(_activeReference.TableOfContents);

								if (!string.IsNullOrEmpty(rtf2))
								{
									_activeReference.TableOfContents.TextRtf = _activeReference.TableOfContents.TextRtf.MergeRtf(rtf2);

									if (!_activeReference.TableOfContents.TextRtf.IsRtf())
										_activeReference.TableOfContents.Text = string.Empty;
								}

								if (annotation2 is not null)
								{
									if (!annotation2.IsBound)
										annotation2.Location.Annotations.Add(annotation2);

									RelinkEntityLinkFromSources(sources2, annotation2);

									var entityLink = new EntityLink(Project)
									{
										Source = _activeReference,
										Target = annotation2,
										Indication = "PdfTableOfContents"
									};

									Project.EntityLinks.Add(entityLink);
								}

								var mainForm2 = TopLevelControl as MainForm;

								if (mainForm2 is null)
									mainForm2 = projectShellForm2.ProjectShell.PrimaryMainForm;

								if (mainForm2.ActiveWorkspace == 0 && !mainForm2.IsCenterPaneCollapsed)
								{
									mainForm2.ActiveReferenceEditorTabPage = MainFormReferencesTabPage.Content;
									mainForm2.TableOfContentsEditor.Focus();
								}
								else
								{
									mainForm2.ProjectShell.ShowTableOfContentsForm(_activeReference);
								}
								break;
							case "SaveCopyAs":
								try
								{
									using (var saveFileDialog = new SaveFileDialog())
									{
										// The default extension is taken from the local path of
										// the active URI and is used both for the proposed name
										// and for the filter.
										saveFileDialog.DefaultExt = Path.GetExtension(_activeUri.GetLocalPathSafe());

										// When the path has no extension, the URI's file name is
										// passed as the default extension instead.
										var defaultExt = string.IsNullOrEmpty(saveFileDialog.DefaultExt) ? _activeUri.GetFileInfo().Name : saveFileDialog.DefaultExt;

										string recommendedFilePath;
										// The proposed path comes from the active reference first
										// and otherwise from the active knowledge item. With
										// neither, the command ends before any dialog opens.
										if (_activeReference is not null)
											recommendedFilePath = _activeReference.ProposeLocalFilePath(defaultExt: defaultExt, recallPreselectionPreferences: true);
										else if (_activeKnowledgeItem is not null)
											recommendedFilePath = _activeKnowledgeItem.ProposeLocalFilePath(defaultExt: defaultExt, recallPreselectionPreferences: true);
										else
											return;

										saveFileDialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.PreviewSaveCopyAs);
										// Only the file name of the proposal is kept and combined
										// with the remembered directory, so the proposal's own
										// folder is ignored.
										saveFileDialog.FileName = Path.Combine(saveFileDialog.InitialDirectory, Path.GetFileName(recommendedFilePath));
										saveFileDialog.Filter = StringUtility.FormatString("{0} {1}|*.{2}", saveFileDialog.DefaultExt.ToUpperInvariant(), Strings.Files, saveFileDialog.DefaultExt);

										if (saveFileDialog.ShowDialog(TopLevelControl) != DialogResult.OK)
											return;

										Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.PreviewSaveCopyAs, saveFileDialog);

										try
										{
											// The file is copied again from the URI's local path,
											// and any existing file at the target is overwritten.
											File.Copy(_activeUri.GetLocalPathSafe(), saveFileDialog.FileName, true);
										}
										catch (Exception exception)
										{
											MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
											return;
										}
									}
								}
								catch (Exception exception)
								{
									MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
									Telemetry.TrackException(exception);
								}
								break;
							case "SaveLocalPdfCopy":
								SaveLocalCopy();
								break;
							case "Screenshot":
								if (_pdfViewControl is null)
									return;

								_pdfViewControl.ActivateTool(ToolType.Screenshot, ToolSettings.Selection, 0, ToolMode.Persistent);
								break;
							case "ScriptErrorsSuppressed":
								// This key is accepted but performs no action.
								break;
							case "Search":
								// Search toggles the sidebar and stores the new visibility in the
								// settings. Epub and text previews use the split container's first
								// panel, and PDF uses the view's own sidebar. Other types fall
								// through unchanged.
								switch (ActivePreviewType)
								{
									case PreviewType.Epub:
									case PreviewType.TextFile:
										browserSplitContainer.Panel1Collapsed = !browserSplitContainer.Panel1Collapsed;
										Program.Settings.Preview.IsSidebarVisible = !browserSplitContainer.Panel1Collapsed;
										return;
									case PreviewType.Pdf:
										if (_pdfViewControl is null)
											return;

										_pdfViewControl.IsSidebarVisible = !_pdfViewControl.IsSidebarVisible;
										Program.Settings.Preview.IsSidebarVisible = _pdfViewControl.IsSidebarVisible;
										return;
								}
								break;
							case "SeventyFive":
								Zoom(75);
								break;
							case "SetFocusToSearchInputBox":
								// The search box focus only works for a PDF whose sidebar is
								// already visible. Otherwise nothing happens.
								if (ActivePreviewType != PreviewType.Pdf)
									return;

								if (_pdfViewControl is not null && _pdfViewControl.IsSidebarVisible)
									_pdfViewControl.SetFocusToSearchInputBox();
								break;
							case "ShowAllKnowledgeItemFields":
								ShowAllKnowledgeItemFields();
								break;
							case "ShowFullScreen":
								ShowInFullScreenMode();
								break;
							case "ShowFullScreenReferenceInPrimaryMainForm":
								ShowFullScreenReferenceInPrimaryMainForm();
								break;
							case "ShowNewFullScreen":
								ShowInFullScreenMode(true);
								break;
							case "ShowHideKnowledgeItemsCategories":
								ShowHideKnowledgeItemsCategories();
								break;
							case "ShowHideKnowledgeItemsImageDescription":
								ShowHideKnowledgeItemsImageDescription();
								break;
							case "ShowHideKnowledgeItemsKeywords":
								ShowHideKnowledgeItemsKeywords();
								break;
							case "ShowHideKnowledgeItemsModificationText":
								ShowHideKnowledgeItemsModificationText();
								break;
							case "ShowHideSearchBar":
								// The click handler is reused with a null sender and empty
								// arguments.
								searchButton_Click(null, EventArgs.Empty);
								break;
							case "ShowMinimumKnowledgeItemFields":
								ShowMinimumKnowledgeItemFields();
								break;
							case "SkipPreviewEntryPage":
								if (_activeLocation is null)
									return;

								// This is a two-way toggle on the resolved behaviour:
								// ShowEntryPage becomes SkipEntryPage, and any other resolved
								// value becomes ShowEntryPage.
								var previewBehaviour = _activeLocation.GetPreviewBehaviourResolved();

								if (previewBehaviour == PreviewBehaviour.ShowEntryPage)
									_activeLocation.PreviewBehaviour = PreviewBehaviour.SkipEntryPage;
								else
									_activeLocation.PreviewBehaviour = PreviewBehaviour.ShowEntryPage;
								break;
							case "TextMarkerRed":
								if (_pdfViewControl is null)
									return;

								// Without a current selection (None or Unknown), the red marker
								// becomes the persistent tool with relevance 1. With a selection,
								// a highlight knowledge item is created from it and the current
								// tool is then reactivated.
								var activeContentType = _pdfViewControl.GetSelectedContentType();

								if (activeContentType == ContentType.None || activeContentType == ContentType.Unknown)
									_pdfViewControl.ActivateTool(ToolType.Marker, ToolSettings.IndentationRed, 1, ToolMode.Persistent);
								else
								{
									await CreateKnowledgeItemFromPdfSelectionAsync(QuotationType.Highlight);
									// The current tool is reactivated with its own type, settings
									// and relevance, but in persistent mode.
									_pdfViewControl.ActivateTool(_pdfViewControl.Tool.ToolType, _pdfViewControl.Tool.ToolSettings, _pdfViewControl.Tool.Relevance, ToolMode.Persistent);
								}
								break;
							case "TextMarkerYellow":
								if (_pdfViewControl is null)
									return;

								var activeContentType2 = _pdfViewControl.GetSelectedContentType();

								// Follows the red marker pattern, but with the Highlight tool at
								// relevance 0. With a selection it calls CreateColoredHighlight,
								// which is not awaited, instead of the awaited PDF selection
								// routine.
								if (activeContentType2 == ContentType.None || activeContentType2 == ContentType.Unknown)
									_pdfViewControl.ActivateTool(ToolType.Highlight, ToolSettings.IndentationYellow, 0, ToolMode.Persistent);
								else
								{
									CreateColoredHighlight(QuotationType.Highlight);
									_pdfViewControl.ActivateTool(_pdfViewControl.Tool.ToolType, _pdfViewControl.Tool.ToolSettings, _pdfViewControl.Tool.Relevance, ToolMode.Persistent);
								}
								break;
							case "TextSelectionPlus":
								if (_pdfViewControl is null)
									return;

								// TextSelectionPlus and TextSelectionRectangle both use selection
								// settings at relevance 0 and differ only in tool type: Selection
								// versus Marquee.
								_pdfViewControl.ActivateTool(ToolType.Selection, ToolSettings.Selection, 0, ToolMode.Persistent);
								break;
							case "TextSelectionRectangle":
								if (_pdfViewControl is null)
									return;

								_pdfViewControl.ActivateTool(ToolType.Marquee, ToolSettings.Selection, 0, ToolMode.Persistent);
								break;
							case "Thousand":
								Zoom(1000);
								break;
							case "TwoHundred":
								Zoom(200);
								break;
						}
					}
					catch (Exception exception)
					{
						// The original exception is kept as the inner exception, and the localized
						// message is formatted with the key that failed.
						throw new ApplicationException(string.Format(Strings.PerformCommandException, key), exception);
					}
				}

			#endregion

		#endregion
	}
}
