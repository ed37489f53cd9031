/*
 * Keeps the form's toolbar tools in step with whichever control has focus and with the project's
 * write permission. UpdateToolbars takes one of three paths: the rich word processor (or its font
 * name or size box while being edited), a plain TextEditor, or any other control, where the
 * editing tools are turned off. Each path hands the bulk switching to UpdateFormatTools,
 * UpdateTableTools and UpdateSpecialCharsTools, then fine-tunes single tools. Toolbar events stay
 * muted for the whole pass, and the finally block turns them back on and calls the base update on
 * every exit, including the early return.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;

namespace ZenlaNia.Citavi.Shell
{
	public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
	{
		#region Methods

		#region protected override void UpdateToolbars()
		/// <summary>
		/// Recomputes Enabled and Checked on every tool from the focused control, the permission
		/// and the _isNew and _dirty flags.
		/// </summary>
		protected override void UpdateToolbars()
		{
			try
			{
				// Setting Text, Value or Checked on tools would otherwise raise their tool events,
				// which could apply formatting to the document while the toolbar is only being
				// refreshed.
				toolbarsManager.EventManager.AllEventsEnabled = false;

				// Only the ReadWrite level counts as editable; every other resolved permission
				// makes the form behave as read-only.
				bool editMode = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

				// An item that has not been stored yet has nothing to delete.
				toolbarsManager.Tools["FileDelete"].SharedProps.Enabled = editMode && !_isNew;
				// A new item can be saved even before any change, because _isNew alone is enough;
				// an existing item needs _dirty.
				toolbarsManager.Tools["Save"].SharedProps.Enabled = editMode && (_dirty || _isNew);

				// Since && binds tighter than ||, this tests three alternatives. Editing the font
				// name or size box still counts as word processor context, so the tools keep
				// reflecting the editor while the user types into those boxes.
				if (ActiveControl == wordProcessor || FontNameTool.IsActiveTool && FontNameTool.IsInEditMode || FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
				{
					// Without the flag, the word processor path leaves every tool as it was; the
					// return still runs the finally block.
					if (!_gotUpdateToolbarsEventFromWordProcessor)
						return;

					// Editing tools
					toolbarsManager.Tools["Copy"].SharedProps.Enabled = wordProcessor.Editor.CanCopy;
					toolbarsManager.Tools["Cut"].SharedProps.Enabled = editMode && wordProcessor.Editor.CanCut;
					// Delete has no Can property here, so the editor's menu-enable query for its
					// Delete item decides it.
					toolbarsManager.Tools["Delete"].SharedProps.Enabled = editMode && wordProcessor.Editor.TerMenuEnable2((int)ElioEditMenuAll.Delete);

					// Evaluated once and shared by the three paste tools, so they always agree.
					bool pasteEnabled = editMode && wordProcessor.Editor.CanPaste();

					toolbarsManager.Tools["Paste"].SharedProps.Enabled = pasteEnabled;
					toolbarsManager.Tools["PasteRtf"].SharedProps.Enabled = pasteEnabled;
					toolbarsManager.Tools["PasteText"].SharedProps.Enabled = pasteEnabled;

					toolbarsManager.Tools["Redo"].SharedProps.Enabled = editMode && wordProcessor.Editor.CanRedo;
					toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = wordProcessor.Editor.TerMenuEnable2((int)ElioEditMenuAll.SelectAll);
					toolbarsManager.Tools["Undo"].SharedProps.Enabled = editMode && wordProcessor.Editor.CanUndo;

					// Formatting tools

					UpdateFormatTools(editMode);

					// Current character and paragraph states are read only when editing is
					// allowed; when it is not, the tools keep their old Checked values but
					// UpdateFormatTools(false) has already disabled them.
					if (editMode)
					{
						// The editor reports font size in twips and the size box shows points, so
						// 240 twips becomes 12 points.
						CharacterAttributes characterAttributes = wordProcessor.Editor.GetCurrentCharacterAttributes();

						((FontListTool)toolbarsManager.Tools["FormatFontName"]).Text = characterAttributes.FontName;
						((ComboBoxTool)toolbarsManager.Tools["FormatFontSize"]).Value = MeasurementUnit.Twips.ConvertValue(characterAttributes.FontSize, MeasurementUnitType.Point);

						((StateButtonTool)toolbarsManager.Tools["FormatBold"]).Checked = characterAttributes.Bold;
						((StateButtonTool)toolbarsManager.Tools["FormatBullets"]).Checked = wordProcessor.Editor.TerMenuSelect2((int)ElioFormatMenuAll.Bullets);
						((StateButtonTool)toolbarsManager.Tools["FormatItalic"]).Checked = characterAttributes.Italic;
						((StateButtonTool)toolbarsManager.Tools["FormatNumbering"]).Checked = wordProcessor.Editor.TerMenuSelect2((int)ElioFormatMenuAll.Numbering);
						((StateButtonTool)toolbarsManager.Tools["FormatUnderline"]).Checked = characterAttributes.Underline;
					}

					// This must follow UpdateFormatTools, which enabled every indent tool; here
					// the decrease tool is narrowed to when the editor allows it, while the
					// increase tool keeps the plain editMode flag.
					toolbarsManager.Tools["FormatIndentDecreaseLevel"].SharedProps.Enabled = editMode && wordProcessor.Editor.TerMenuEnable2((int)ElioFormatMenuAll.DecreaseLevel);

					if (editMode)
					{
						((StateButtonTool)toolbarsManager.Tools["FormatParagraphAlignmentCenter"]).Checked = wordProcessor.Editor.TerMenuSelect2((int)ElioFormatMenuAll.AlignCenter);
						((StateButtonTool)toolbarsManager.Tools["FormatParagraphAlignmentJustify"]).Checked = wordProcessor.Editor.TerMenuSelect2((int)ElioFormatMenuAll.AlignJustified);
						((StateButtonTool)toolbarsManager.Tools["FormatParagraphAlignmentLeft"]).Checked = wordProcessor.Editor.TerMenuSelect2((int)ElioFormatMenuAll.AlignLeft);
						((StateButtonTool)toolbarsManager.Tools["FormatParagraphAlignmentRight"]).Checked = wordProcessor.Editor.TerMenuSelect2((int)ElioFormatMenuAll.AlignRight);
					}

					// Reset and remove-returns-and-tabs depend only on permission, not on the
					// selection.
					toolbarsManager.Tools["FormatResetAll"].SharedProps.Enabled = editMode;
					toolbarsManager.Tools["FormatRemoveReturnsAndTabs"].SharedProps.Enabled = editMode;

					toolbarsManager.Tools["TableInsertTable"].SharedProps.Enabled = editMode;

					// Table Tools

					if (editMode)
					{
						// Whether the editor enables its cell-properties item is used as the test
						// for switching the table tools on.
						bool tableEnabled = wordProcessor.Editor.TerMenuEnable2((int)ElioTableMenu.CellProperties);
						UpdateTableTools(tableEnabled);
					}
					else
						UpdateTableTools(false);

					// Special Chars Tools

					UpdateSpecialCharsTools(editMode);

					// Zoom Tools

					toolbarsManager.Tools["ShowZoomWindow"].SharedProps.Enabled = false;

					// Clearing the flag means the next refresh of this path waits for another
					// update signal from the word processor.
					_gotUpdateToolbarsEventFromWordProcessor = false;
				}
				else if (ActiveControl is TextEditor)
				{
					// Cannot be null here because the is test above succeeded.
					TextEditor textEditor = ActiveControl as TextEditor;

					// Editing tools

					toolbarsManager.Tools["Copy"].SharedProps.Enabled = textEditor.CanCopy;
					toolbarsManager.Tools["Cut"].SharedProps.Enabled = editMode && textEditor.CanCut;
					// Delete needs text after the caret: with TextLength 5, SelectionStart 5
					// disables it and SelectionStart 4 enables it.
					toolbarsManager.Tools["Delete"].SharedProps.Enabled = editMode && !textEditor.ReadOnly && textEditor.SelectionStart < textEditor.TextLength;
					// Select all changes nothing, so it ignores permission and the read-only
					// state.
					toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = true;
					toolbarsManager.Tools["Paste"].SharedProps.Enabled = editMode && textEditor.CanPaste();
					// The rich and plain paste variants apply only to the word processor.
					toolbarsManager.Tools["PasteRtf"].SharedProps.Enabled = false;
					toolbarsManager.Tools["PasteText"].SharedProps.Enabled = false;
					toolbarsManager.Tools["Redo"].SharedProps.Enabled = editMode && textEditor.CanRedo;
					toolbarsManager.Tools["Undo"].SharedProps.Enabled = editMode && textEditor.CanUndo;

					// Formatting tools

					UpdateFormatTools(false);

					// Governed by the editor's own ReadOnly flag rather than by project
					// permission.
					toolbarsManager.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Enabled = !textEditor.ReadOnly;

					toolbarsManager.Tools["FormatResetAll"].SharedProps.Enabled = false;
					toolbarsManager.Tools["FormatRemoveReturnsAndTabs"].SharedProps.Enabled = false;

					// A plain text editor holds no tables, so table insertion and every table tool
					// stay off.
					toolbarsManager.Tools["TableInsertTable"].SharedProps.Enabled = false;

					// Table Tools

					UpdateTableTools(false);

					// Special Chars Tools

					UpdateSpecialCharsTools(!textEditor.ReadOnly);

					// Zoom Tools

					toolbarsManager.Tools["ShowZoomWindow"].SharedProps.Enabled = textEditor.AllowZoom;
				}
				else
				{
					// Editing tools
					toolbarsManager.Tools["Copy"].SharedProps.Enabled = false;
					// With focus outside both editors, every editing tool is disabled whatever the
					// permission.
					toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
					toolbarsManager.Tools["Delete"].SharedProps.Enabled = false;
					toolbarsManager.Tools["Paste"].SharedProps.Enabled = false;
					toolbarsManager.Tools["PasteRtf"].SharedProps.Enabled = false;
					toolbarsManager.Tools["PasteText"].SharedProps.Enabled = false;
					toolbarsManager.Tools["Redo"].SharedProps.Enabled = false;
					toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = false;
					toolbarsManager.Tools["Undo"].SharedProps.Enabled = false;

					// Formatting tools
					UpdateFormatTools(false);
					// The same per-tool switches as in the TextEditor path are forced off so no
					// tool keeps a state from an earlier focus.
					toolbarsManager.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Enabled = false;
					toolbarsManager.Tools["FormatResetAll"].SharedProps.Enabled = false;
					toolbarsManager.Tools["FormatRemoveReturnsAndTabs"].SharedProps.Enabled = false;
					toolbarsManager.Tools["TableInsertTable"].SharedProps.Enabled = false;

					// Table Tools
					UpdateTableTools(false);

					// Special Chars Tools
					UpdateSpecialCharsTools(false);

					// Zoom Tools
					toolbarsManager.Tools["ShowZoomWindow"].SharedProps.Enabled = false;
				}
			}
			finally
			{
				// Runs after an early return or an exception as well, so events are never left
				// muted and the base class always gets its update.
				toolbarsManager.EventManager.AllEventsEnabled = true;
				base.UpdateToolbars();
			}
		}
		#endregion

		#region private void UpdateFormatTools(bool enabled)
		/// <summary>
		/// Applies one flag to every character, paragraph, indent, flow, color and spell-check
		/// tool; callers pass editMode or false and may then narrow single tools, as UpdateToolbars
		/// does for the decrease-level tool.
		/// </summary>
		private void UpdateFormatTools(bool enabled)
		{
			// Formatting Tools

			toolbarsManager.Tools["FormatAllCaps"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatBold"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatBullets"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatCharacter"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatDoubleUnderline"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatFontName"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatFontSize"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatHidden"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatItalic"].SharedProps.Enabled = enabled;

			// Formatting Indentation Tools

			toolbarsManager.Tools["FormatIndentDecreaseLevel"].SharedProps.Enabled = enabled;
			// Unlike the decrease tool, the caller never narrows this one, so it follows the flag
			// directly.
			toolbarsManager.Tools["FormatIndentIncreaseLevel"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatNumbering"].SharedProps.Enabled = enabled;

			// Formatting Paragraph Tools

			toolbarsManager.Tools["FormatParagraph"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatParagraphAlignmentCenter"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatParagraphAlignmentJustify"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatParagraphAlignmentLeft"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatParagraphAlignmentRight"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatParagraphFlowDefault"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatParagraphFlowLeftToRight"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatParagraphFlowRightToLeft"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatSmallCaps"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTabStop"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatUnderline"].SharedProps.Enabled = enabled;

			// Formatting Color Tools

			toolbarsManager.Tools["FormatTextColorDarkRed"].SharedProps.Enabled = enabled;
			// The colour buttons all share the flag, so none can be enabled alone.
			toolbarsManager.Tools["FormatTextColorRed"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTextColorOrange"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTextColorYellow"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTextColorLightGreen"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTextColorGreen"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTextColorLightBlue"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTextColorBlue"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTextColorDarkBlue"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTextColorPurple"].SharedProps.Enabled = enabled;
			toolbarsManager.Tools["FormatTextColorBlack"].SharedProps.Enabled = enabled;

			// Spell Check
			toolbarsManager.Tools["SpellCheckMenu"].SharedProps.Enabled = enabled;
		}
		#endregion

		#endregion
	}
}
