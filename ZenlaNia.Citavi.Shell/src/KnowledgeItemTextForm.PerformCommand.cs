/*
 * Dispatches toolbar and menu commands of the knowledge item text form by their key string. Each
 * command goes to the word processor, the font name and size toolbar boxes, the focused text
 * editor, the working knowledge item or a project shell dialog. Every call runs with toolbar
 * events switched off, and the outer finally block switches them back on even when a case returns
 * early. Cases that end with break go on to the base class PerformCommand, while cases that return
 * skip it. Several editing cases set _dirty directly, and any exception thrown in the switch or
 * the base call goes to HandlePerformCommandException along with the key and tool.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
	{
		/// <summary>
		/// key selects the case. listToolItem is read only by the language, spell suggestion and
		/// window list cases, and tag is only passed on to the base class.
		/// </summary>
		protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{
			try
			{
				// We temporarily set AllEventsEnabled to false to avoid rapid-fire calls
				// from applying different styles to the current selection (tables).
				toolbarsManager.EventManager.AllEventsEnabled = false;

				// The clipboard and delete cases check the font name and font size boxes before
				// the focused control. While one of those boxes is in edit mode, the command acts
				// on the box's text instead of the document.
				switch (key)
				{
					case "Close":
						// If a close is already in progress, this call returns at once instead of
						// calling Close a second time.
						if (_inPlaceEditorClosing) return;
						var inPlaceEditorClosing = _inPlaceEditorClosing;
						try
						{
							_inPlaceEditorClosing = true;
							Close();
						}
						finally
						{
							// The previous flag value is restored in finally, so the flag is
							// cleared again even when Close throws, and a later Close command is
							// not blocked.
							_inPlaceEditorClosing = inPlaceEditorClosing;
						}
						break;

					case "Copy":
						if (FontNameTool.IsActiveTool && FontNameTool.IsInEditMode)
						{
							// An empty box selection does nothing, so Clipboard2 is never given
							// empty text from here.
							if (string.IsNullOrEmpty(FontNameTool.SelectedText)) return;
							Clipboard2.SetText(FontNameTool.SelectedText);
							return;
						}
						if (FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
						{
							if (string.IsNullOrEmpty(FontSizeTool.SelectedText)) return;
							Clipboard2.SetText(FontSizeTool.SelectedText);
							return;
						}
						// When neither box is in edit mode, the command goes to the focused
						// control only if it implements ITextEditor; other controls are ignored.
						var copyEditor = ActiveControl as ITextEditor;
						if (copyEditor is null) return;
						if (copyEditor.CanCopy) copyEditor.Copy();
						break;

					case "Cut":
						if (FontNameTool.IsActiveTool && FontNameTool.IsInEditMode)
						{
							if (string.IsNullOrEmpty(FontNameTool.SelectedText)) return;

							// Cut is a copy of the box selection followed by replacing that
							// selection with an empty string.
							Clipboard2.SetText(FontNameTool.SelectedText);
							FontNameTool.SelectedText = string.Empty;
							return;
						}
						if (FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
						{
							if (string.IsNullOrEmpty(FontSizeTool.SelectedText)) return;
							Clipboard2.SetText(FontSizeTool.SelectedText);
							FontSizeTool.SelectedText = string.Empty;
							return;
						}
						var cutEditor = ActiveControl as ITextEditor;
						if (cutEditor is null) return;
						if (cutEditor.CanCut) cutEditor.Cut();
						break;

					case "Delete":
						if (FontNameTool.IsActiveTool && FontNameTool.IsInEditMode)
						{
							// An empty selection is widened to one character, so assigning an
							// empty string removes that character instead of doing nothing.
							if (FontNameTool.SelectionLength == 0) FontNameTool.SelectionLength = 1;
							FontNameTool.SelectedText = string.Empty;
							return;
						}
						if (FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
						{
							// Same widening as for the font name box.
							if (FontSizeTool.SelectionLength == 0) FontSizeTool.SelectionLength = 1;
							FontSizeTool.SelectedText = string.Empty;
							return;
						}

						var deleteEditor = ActiveControl as ITextEditor;
						if (deleteEditor is null) return;
						// Unlike copy and cut, there is no capability check here: Delete is called
						// on any focused ITextEditor.
						deleteEditor.Delete();
						break;

					case "FileDelete":
						// Nothing is removed unless the user confirms with OK; any other answer
						// returns and skips the base class.
						if (MessageBox.Show(this, ZenlaNia.Resources.Strings.DeleteKnowledgeItemFromForm, ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK) return;
						// An item with a Reference is removed from that reference's Quotations
						// collection, and one without a Reference from the project's Thoughts
						// collection.
						if (_originalKnowledgeItem.Reference is null)
							Project.Thoughts.Remove(_originalKnowledgeItem);
						else
							_originalKnowledgeItem.Reference.Quotations.Remove(_originalKnowledgeItem);
						break;

					case "FormatAllCaps":
						// Simple character and paragraph formats are applied by assigning a
						// StandardCommands value to the editor's Command property. These cases
						// leave _dirty unchanged.
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.ALLCAPS;
						break;

					case "FormatBold":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.BOLD;
						break;

					case "FormatBullets":
						// The LISTBULLET state is read before anything changes and decides the
						// direction. If bullets are already on, they are switched off and the
						// indents reset to zero; otherwise bullets are switched on with the fixed
						// values below. Both calls act on the current selection.
						if (wordProcessor.Editor.TerMenuSelect2((int)ToolbarsManager.StandardCommands.LISTBULLET))
						{
							wordProcessor.Editor.TerSetListBullet2(false, 0, 0, 0, string.Empty, string.Empty, string.Empty, useSelection: true);
							wordProcessor.Editor.TerSetParaIndent(0, 0, 0, useSelection: true);
						}
						else
						{
							wordProcessor.Editor.TerSetListBullet2(true, 23, 0, 0, string.Empty, string.Empty, string.Empty, useSelection: true);
							wordProcessor.Editor.TerSetParaIndent(720, 0, -360, useSelection: true);
						}
						break;

					case "FormatBulletsAndNumbering":
						// This key is accepted without any local action and then passed on to the
						// base class.
						break;

					case "FormatCharacter":
						wordProcessor.Editor.ShowCharacterFormatDialog();
						break;

					case "FormatChangeTextCaseInitialUppercase":
						// The three text case commands differ only in the TextCaseType they pass
						// to the focused ITextEditor; without one they return.
						var textCaseInitialUppercaseEditor = ActiveControl as ITextEditor;
						if (textCaseInitialUppercaseEditor is null) return;
						textCaseInitialUppercaseEditor.ChangeSelectionTextCase(TextCaseType.Initials);

						break;
					case "FormatChangeTextCaseLowercase":
						var textCaseLowercaseEditor = ActiveControl as ITextEditor;
						if (textCaseLowercaseEditor is null) return;
						textCaseLowercaseEditor.ChangeSelectionTextCase(TextCaseType.LowerCase);
						break;

					case "FormatChangeTextCaseUppercase":
						var textCaseUppercaseEditor = ActiveControl as ITextEditor;
						if (textCaseUppercaseEditor is null) return;
						textCaseUppercaseEditor.ChangeSelectionTextCase(TextCaseType.UpperCase);

						break;

					case "FormatDoubleUnderline":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.DOUBLEUNDERLINE;
						break;

					case "FormatTextColorDarkRed":
					case "FormatTextColorRed":
					case "FormatTextColorOrange":
					case "FormatTextColorYellow":
					case "FormatTextColorLightGreen":
					case "FormatTextColorGreen":
					case "FormatTextColorLightBlue":
					case "FormatTextColorBlue":
					case "FormatTextColorDarkBlue":
					case "FormatTextColorPurple":
					case "FormatTextColorBlack":
						// The color name is the key minus its 15-character FormatTextColor prefix.
						// For example, FormatTextColorDarkRed passes DarkRed and
						// FormatTextColorBlack passes Black.
						wordProcessor.Editor.Selection.SetForeColorWithName(key.Substring(15));
						_dirty = true;
						break;

					case "FormatFontName":
						// The font name is taken from the font name box's Text and applied to the
						// current selection.
						wordProcessor.Editor.Selection.FontName = FontNameTool.Text;
						_dirty = true;
						break;

					case "FormatFontSize":
						try
						{
							// Convert.ToSingle throws for a value that is not numeric. The catch
							// below only reports it to telemetry, so the size stays unchanged and
							// the outer handler is not reached. For example, 11.46 rounds to 11.5,
							// which at 20 twips per point becomes 230 twips.
							var number = Convert.ToSingle(FontSizeTool.Value);
							//Round to 1 decimal place
							number = Convert.ToSingle(Math.Round(number, 1));
							// The size the user typed in points is converted to the editor's twips.
							wordProcessor.Editor.Selection.FontSize = Convert.ToInt32(MeasurementUnit.Points.ConvertValue(number, MeasurementUnitType.Twips));
							_dirty = true;
						}
						catch (Exception ex)
						{
							Telemetry.TrackException(ex);
						}
						break;

					case "FormatIndentDecreaseLevel":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.DECREASEINDENT;
						break;

					case "FormatIndentIncreaseLevel":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.INCREASEINDENT;
						break;

					case "FormatHidden":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.HIDDEN;
						break;

					case "FormatItalic":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.ITALIC;
						break;

					case "FormatNumbering":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.LISTNUM;
						// Here the numbering command is applied first and its state is read
						// afterwards, so the indent follows the new state. If numbering is now on,
						// the item gets the indented values; if it is now off, it gets zero
						// indents.
						if (wordProcessor.Editor.TerMenuSelect2((int)ToolbarsManager.StandardCommands.LISTNUM))
						{
							wordProcessor.Editor.TerSetParaIndent(720, 0, -360, useSelection: true);
						}
						else
						{
							wordProcessor.Editor.TerSetParaIndent(0, 0, 0, useSelection: true);
						}
						break;

					case "FormatParagraph":
						wordProcessor.Editor.ShowParagraphFormatDialog();
						break;

					case "FormatParagraphAlignmentCenter":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.PARACENTER;
						break;

					case "FormatParagraphAlignmentJustify":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.PARAJUSTIFY;
						break;

					case "FormatParagraphAlignmentLeft":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.PARALEFT;
						break;

					case "FormatParagraphAlignmentRight":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.PARARIGHT;
						break;

					case "FormatParagraphFlowDefault":
						try
						{
							// The three text flow cases differ only in the second argument to
							// TerSetParaTextFlow. A failure is sent to telemetry, and the command
							// still reaches the base class.
							wordProcessor.Editor.TerSetParaTextFlow(false, 0);
						}
						catch (Exception ex)
						{
							Telemetry.TrackException(ex);
						}
						break;

					case "FormatParagraphFlowLeftToRight":
						try
						{
							wordProcessor.Editor.TerSetParaTextFlow(false, 1);
						}
						catch (Exception ex)
						{
							Telemetry.TrackException(ex);
						}
						break;

					case "FormatParagraphFlowRightToLeft":
						try
						{
							wordProcessor.Editor.TerSetParaTextFlow(false, 2);
						}
						catch (Exception ex)
						{
							Telemetry.TrackException(ex);
						}
						break;

					case "FormatResetAll":
						// Resetting formatting and removing returns and tabs set _dirty directly,
						// as do the color, font, size and paste cases.
						wordProcessor.Editor.ResetFormatting();
						_dirty = true;
						break;

					case "FormatRemoveReturnsAndTabs":
						wordProcessor.Editor.RemoveReturnsAndTabs();
						_dirty = true;
						break;

					case "FormatSmallCaps":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.SMALLCAPS;
						break;

					case "FormatTabStop":
						wordProcessor.Editor.ShowTabStopDialog();
						break;

					case "FormatUnderline":
						wordProcessor.Editor.Command = (int)ToolbarsManager.StandardCommands.UNDERLINE;
						break;

					case "GenerateCoreStatementAutomatically":
						// Only the update type on the working copy changes; this method does not
						// recompute the core statement.
						_workingKnowledgeItem.CoreStatementUpdateType = UpdateType.Automatic;
						break;

					case "SwitchSpellCheck":
						// Flips the spell check setting in Program.Settings rather than a property
						// of this form.
						Program.Settings.ProofingTools.IsSpellCheckEnabled = !Program.Settings.ProofingTools.IsSpellCheckEnabled;
						break;

					case "LanguageList":
						// Without a list item there is no culture name to apply, so the command
						// returns and skips the base class.
						if (listToolItem == null) return;
						// An empty selection means the whole text: everything is selected, the
						// culture from the item's Key is applied, and the caret is put back at its
						// old start with zero length. An unknown culture name makes GetCultureInfo
						// throw, which the outer catch handles.
						if (wordProcessor.Editor.Selection.Length == 0)
						{
							var start = wordProcessor.Editor.Selection.Start;
							wordProcessor.Editor.SelectAll();
							wordProcessor.Editor.Selection.Culture = CultureInfo.GetCultureInfo(listToolItem.Key);
							wordProcessor.Editor.Select(start, 0);
						}
						else
						{
							wordProcessor.Editor.Selection.Culture = CultureInfo.GetCultureInfo(listToolItem.Key);
						}

						break;

					case "NewCommentOnQuotation":
						if (_isNew)
						{
							// A new item is saved first, because it is passed on below as the item
							// the comment refers to. If Save fails, no form opens.
							if (!Save()) return;
						}
						ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.Comment, _originalKnowledgeItem, null, null, null, KnowledgeItemFormInheritType.CommentOnQuotation);
						break;

					case "NewQuotationComment":
						KnowledgeItemFormInheritType inheritTypeComment;
						// The inherit type follows a fixed precedence: category, then group, then
						// keyword, else None. For example, with both a group and a keyword set,
						// ActiveGroup is chosen, while all three inherit values are still passed
						// along in the order category, keyword, group. The same chain is repeated
						// in the new item cases below.
						if (_inheritCategory != null) inheritTypeComment = KnowledgeItemFormInheritType.ActiveCategory;
						else if (_inheritGroup != null) inheritTypeComment = KnowledgeItemFormInheritType.ActiveGroup;
						else if (_inheritKeyword != null) inheritTypeComment = KnowledgeItemFormInheritType.ActiveKeyword;
						else inheritTypeComment = KnowledgeItemFormInheritType.None;
						ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.Comment, null, _inheritCategory, _inheritKeyword, _inheritGroup, inheritTypeComment);
						break;

					case "NewQuotationFile":
						// File quotations are opened as direct quotations and inherit nothing from
						// this form.
						ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.File, QuotationType.DirectQuotation, null, null, null, null, KnowledgeItemFormInheritType.None);
						break;

					case "NewQuotationDirect":
						KnowledgeItemFormInheritType inheritTypeDirect;
						if (_inheritCategory != null) inheritTypeDirect = KnowledgeItemFormInheritType.ActiveCategory;
						else if (_inheritGroup != null) inheritTypeDirect = KnowledgeItemFormInheritType.ActiveGroup;
						else if (_inheritKeyword != null) inheritTypeDirect = KnowledgeItemFormInheritType.ActiveKeyword;
						else inheritTypeDirect = KnowledgeItemFormInheritType.None;
						ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.DirectQuotation, null, _inheritCategory, _inheritKeyword, _inheritGroup, inheritTypeDirect);
						break;

					case "NewQuotationIndirect":
						KnowledgeItemFormInheritType inheritTypeIndirect;
						if (_inheritCategory != null) inheritTypeIndirect = KnowledgeItemFormInheritType.ActiveCategory;
						else if (_inheritGroup != null) inheritTypeIndirect = KnowledgeItemFormInheritType.ActiveGroup;
						else if (_inheritKeyword != null) inheritTypeIndirect = KnowledgeItemFormInheritType.ActiveKeyword;
						else inheritTypeIndirect = KnowledgeItemFormInheritType.None;
						ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.IndirectQuotation, null, _inheritCategory, _inheritKeyword, _inheritGroup, inheritTypeIndirect);
						break;

					case "NewQuotationSummary":
						KnowledgeItemFormInheritType inheritTypeSummary;
						if (_inheritCategory != null) inheritTypeSummary = KnowledgeItemFormInheritType.ActiveCategory;
						else if (_inheritGroup != null) inheritTypeSummary = KnowledgeItemFormInheritType.ActiveGroup;
						else if (_inheritKeyword != null) inheritTypeSummary = KnowledgeItemFormInheritType.ActiveKeyword;
						else inheritTypeSummary = KnowledgeItemFormInheritType.None;
						ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.Summary, null, _inheritCategory, _inheritKeyword, _inheritGroup, inheritTypeSummary);
						break;

					case "NewThoughtFile":
						KnowledgeItemFormInheritType inheritTypeFile;
						if (_inheritCategory != null) inheritTypeFile = KnowledgeItemFormInheritType.ActiveCategory;
						else if (_inheritGroup != null) inheritTypeFile = KnowledgeItemFormInheritType.ActiveGroup;
						else if (_inheritKeyword != null) inheritTypeFile = KnowledgeItemFormInheritType.ActiveKeyword;
						else inheritTypeFile = KnowledgeItemFormInheritType.None;
						// New thoughts are opened without a reference, using the same inheritance
						// chain as the quotations.
						ProjectShell.ShowKnowledgeItemFormForNewThought(KnowledgeItemType.File, null, _inheritCategory, _inheritKeyword, _inheritGroup, inheritTypeFile);
						break;

					case "NewThoughtMenu":
					// Both keys open the same text thought form.
					case "NewThoughtText":
						KnowledgeItemFormInheritType inheritTypeText;
						if (_inheritCategory != null) inheritTypeText = KnowledgeItemFormInheritType.ActiveCategory;
						else if (_inheritGroup != null) inheritTypeText = KnowledgeItemFormInheritType.ActiveGroup;
						else if (_inheritKeyword != null) inheritTypeText = KnowledgeItemFormInheritType.ActiveKeyword;
						else inheritTypeText = KnowledgeItemFormInheritType.None;
						ProjectShell.ShowKnowledgeItemFormForNewThought(KnowledgeItemType.Text, null, _inheritCategory, _inheritKeyword, _inheritGroup, inheritTypeText);
						break;

					case "NoSpellCheckForSelection":
						try
						{
							// BeginUpdate and EndUpdate bracket the select-all and reselect steps.
							// EndUpdate runs in finally even if setting NoSpellCheck throws.
							wordProcessor.BeginUpdate();
							// As in the language case, an empty selection applies the flag to the
							// whole text and then restores the caret.
							if (wordProcessor.Editor.Selection.Length == 0)
							{
								var start = wordProcessor.Editor.Selection.Start;
								wordProcessor.Editor.SelectAll();
								wordProcessor.Editor.Selection.NoSpellCheck = true;
								wordProcessor.Editor.Select(start, 0);
							}
							else
							{
								wordProcessor.Editor.Selection.NoSpellCheck = true;
							}
						}
						finally
						{
							wordProcessor.EndUpdate();
						}

						break;

					case "Paste":
						if (FontNameTool.IsActiveTool && FontNameTool.IsInEditMode)
						{
							// In edit mode, the box's selected text is replaced by the plain text
							// on the clipboard.
							FontNameTool.SelectedText = Clipboard.GetText(TextDataFormat.Text);
							return;
						}
						if (FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
						{
							FontSizeTool.SelectedText = Clipboard.GetText(TextDataFormat.Text);
							return;
						}
						var pasteEditor = ActiveControl as ITextEditor;
						if (pasteEditor is null) return;

						if (pasteEditor.CanPaste()) pasteEditor.Paste();
						_dirty = true;
						break;

					case "PasteKeywords":
						try
						{
							// _containsCursor stays true while the message box or the split
							// keywords dialog is open. It is reset in finally, including on both
							// early returns.
							_containsCursor = true;
							if (!Clipboard.ContainsText(TextDataFormat.Text))
							{
								MessageBox.Show(this, ZenlaNia.Resources.Strings.ClipboardContainsNoText, ProductName, MessageBoxButtons.OK);
								return;
							}
							var clipboard = Clipboard.GetText(TextDataFormat.Text);
							var selectedEntities = ProjectShell.ShowSplitKeywordsDialog(this, clipboard);
							// A cancelled or empty dialog result adds nothing and returns,
							// skipping the base class.
							if (selectedEntities is null || !selectedEntities.Any()) return;

							// Each selected word goes through Project.Keywords.Add, and the
							// keyword it returns is added to the working item's keywords.
							_workingKnowledgeItem.Keywords.AddRange(selectedEntities.Select(word => Project.Keywords.Add(word)));
						}
						finally
						{
							_containsCursor = false;
						}

						break;

					case "PasteRtf":
						// The RTF and plain text pastes act only when the word processor itself is
						// the active control; otherwise the command passes straight to the base
						// class.
						if (ActiveControl == wordProcessor)
						{
							wordProcessor.Editor.PasteRtf();
							_dirty = true;
						}
						break;

					case "PasteText":
						if (ActiveControl == wordProcessor)
						{
							wordProcessor.Editor.PasteText();
							_dirty = true;
						}
						break;

					case "ProofingTools":
						try
						{
							// Same _containsCursor bracket as for pasting keywords, held for as
							// long as the modal dialog is open.
							_containsCursor = true;
							new ProofingToolsDialog(this).ShowDialog(this);
						}
						finally
						{
							_containsCursor = false;
						}
						break;

					case "QuotationTypeComment":
						// The quotation type cases change only _workingKnowledgeItem, not
						// _originalKnowledgeItem.
						_workingKnowledgeItem.QuotationType = QuotationType.Comment;
						break;

					case "QuotationTypeDirectQuotation":
						_workingKnowledgeItem.QuotationType = QuotationType.DirectQuotation;
						break;

					case "QuotationTypeIndirectQuotation":
						_workingKnowledgeItem.QuotationType = QuotationType.IndirectQuotation;
						break;

					case "QuotationTypeQuickReference":
						_workingKnowledgeItem.QuotationType = QuotationType.QuickReference;
						break;

					case "QuotationTypeSummary":
						_workingKnowledgeItem.QuotationType = QuotationType.Summary;
						break;

					case "Redo":
						var redoEditor = ActiveControl as ITextEditor;
						if (redoEditor is null) return;
						if (redoEditor.CanRedo) redoEditor.Redo();
						break;

					case "Save":
						// The Save tool stays enabled when Save reports failure.
						if (Save()) toolbarsManager.Tools["Save"].SharedProps.Enabled = false;
						break;

					case "SearchEditor":
						wordProcessor.IsSearchPanelVisible = true;
						break;

					case "SelectAll":
						var selectEditor = ActiveControl as ITextEditor;
						if (selectEditor is null) return;
						selectEditor.SelectAll();
						break;

					case "ShowApplyGroupsForm":
						ShowApplyGroupsForm();
						break;

					case "ShowApplyKeywordsForm":
						ShowApplyKeywordsForm();
						break;

					case "ShowAssignCategoriesForm":
						ShowAssignCategoriesForm();
						break;

					case "ShowGroupList":
						ProjectShell.ShowGroupList();
						break;

					case "ShowKeywordList":
						ProjectShell.ShowKeywordList();
						break;

					case "ShowNumberingTypeDialog":
						ShowNumberingTypeDialog();
						break;

					case "ShowPropertyEditor":
						// The dialog matches whichever field has focus, either its editor or its
						// label. A match returns and skips the base class. If none of the four
						// fields has focus, nothing opens and the command reaches the base class.
						if (categoriesEditor.Focused || categoriesLabel.Focused)
						{
							ShowAssignCategoriesForm();
							return;
						}
						else if (groupsEditor.Focused || groupsLabel.Focused)
						{
							ShowApplyGroupsForm();
							return;
						}
						else if (keywordsEditor.Focused || keywordsLabel.Focused)
						{
							ShowApplyKeywordsForm();
							return;
						}
						else if (pageRangeEditor.Focused || pageRangeLabel.Focused)
						{
							ShowNumberingTypeDialog();
							return;
						}
						break;

					case "ShowZoomWindow":
						// The pattern match needs the active control to be a TextEditor, not just
						// an ITextEditor, and to allow zooming; otherwise it returns.
						if (!(ActiveControl is TextEditor editor) || !editor.AllowZoom) return;
						editor.Zoom();
						break;

					case "SpellCheckAddWord":
						if (_spellCheckedWordInfo != null)
						{
							// The word is added to the custom dictionary for the selection's
							// culture and then passed unchanged to Correct.
							Program.SpellEngine.AddCustomWord(wordProcessor, _spellCheckedWordInfo.Word, wordProcessor.Editor.Selection.Culture);
							_spellCheckedWordInfo.Correct(_spellCheckedWordInfo.Word);
						}
						break;

					case "SpellSuggestions":
					case "SpellSuggestions2":
						if (listToolItem != null)
						{
							// Both suggestion lists expect a SpellSuggestionInfo in the item's Tag
							// and pass the chosen item's Text to its Correct method.
							var spellSuggestionInfo = listToolItem.Tag as SpellSuggestionInfo;
							spellSuggestionInfo.Correct(listToolItem.Text);
						}
						break;

					case "TableDeleteColumn":
						// The delete cases pass a numeric mode to TerDeleteCells.
						wordProcessor.Editor.TerDeleteCells(2);
						break;

					case "TableDeleteRow":
						wordProcessor.Editor.TerDeleteCells(3);
						break;

					case "TableDeleteTable":
						// The table is selected first and deleted only if that selection succeeds,
						// using the same argument as the delete row case.
						if (wordProcessor.Editor.TerSelectTable(0)) wordProcessor.Editor.TerDeleteCells(3);
						break;

					case "TableGridLines":
						// The grid line and view settings are stored as the opposite of the state
						// TerMenuSelect2 reports for their command, so each click flips the stored
						// setting.
						Program.Settings.WordProcessor.ShowGridLines = !wordProcessor.Editor.TerMenuSelect2((int)ToolbarsManager.StandardCommands.SHOWGRIDLINES);
						break;

					case "TableInsertColumnToTheLeft":
						wordProcessor.Editor.TerInsertTableCol(true);
						break;

					case "TableInsertColumnToTheRight":
						wordProcessor.Editor.TerInsertTableCol(false);
						break;

					case "TableInsertRowAbove":
						wordProcessor.Editor.TerInsertTableRow(true);
						break;

					case "TableInsertRowBelow":
						wordProcessor.Editor.TerInsertTableRow(false);
						break;

					case "TableInsertTable":
						wordProcessor.Editor.ShowInsertTableDialog();
						break;

					case "TableMergeCells":
						// Merging and splitting cells are issued as raw command numbers instead of
						// StandardCommands values.
						wordProcessor.Editor.Command = 697;
						break;

					case "TableSelectColumn":
						wordProcessor.Editor.TerSelectCol(true);
						break;

					case "TableSelectRow":
						wordProcessor.Editor.TerSelectRow(true);
						break;

					case "TableSelectTable":
						wordProcessor.Editor.TerSelectTable(0, true);
						break;

					case "TableSplitCells":
						wordProcessor.Editor.Command = 696;
						break;

					case "Undo":
						var undoEditor = ActiveControl as ITextEditor;
						if (undoEditor is null) return;
						if (undoEditor.CanUndo) undoEditor.Undo();
						break;

					case "ViewRuler":
						Program.Settings.WordProcessor.ShowRuler = !wordProcessor.Editor.TerMenuSelect2((int)ToolbarsManager.StandardCommands.SHOWRULER);
						break;

					case "ViewShowHiddenText":
						Program.Settings.WordProcessor.ShowHiddenText = !wordProcessor.Editor.TerMenuSelect2((int)ToolbarsManager.StandardCommands.SHOWHIDDENTEXT);
						break;

					case "ViewShowParagraphMarker":
						Program.Settings.WordProcessor.ShowParagraphMarker = !wordProcessor.Editor.TerMenuSelect2((int)ToolbarsManager.StandardCommands.SHOWPARAGRAPHS);
						break;

					case "WindowList":
						// listToolItem is passed as received and may be null.
						ZenlaNia.Citavi.Shell.ProjectShell.ActivateWindowListForm(this, listToolItem);
						break;

					default:
						// Keys starting with SpecialChars are forwarded unchanged to the focused
						// editor, but only if it is enabled and not read-only. Either way the
						// method returns, skipping the base class.
						if (key.StartsWith("SpecialChars"))
						{
							var specialCharactersEditor = ActiveControl as ITextEditor;
							if (specialCharactersEditor is not null && specialCharactersEditor.Enabled && !specialCharactersEditor.ReadOnly)
								specialCharactersEditor.PerformCommand(key);
							return;
						}
						else
						{
							// Any other key is reported through HandlePerformCommandException with
							// no exception. Unlike the SpecialChars branch, it still reaches
							// base.PerformCommand after the break.
							HandlePerformCommandException(null, key, tool, listToolItem);
						}
						break;
				}

				// Reached only by cases that end with break, so the base class also sees keys
				// handled above.
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				// Exceptions from the switch or the base call are handled here and do not
				// propagate to the toolbar.
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
			finally
			{
				// Runs on every exit path, including early returns and caught exceptions, so
				// toolbar events are switched on again after each command.
				toolbarsManager.EventManager.AllEventsEnabled = true;
			}
		}
	}
}
