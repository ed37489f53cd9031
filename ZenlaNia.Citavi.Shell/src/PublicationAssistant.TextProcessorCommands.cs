/*
 * Refreshes the publication assistant's insert and copy toolbar commands to match the preferred
 * text editor and the active workspace (knowledge items or references). For Microsoft Word it only
 * sets captions, icons and visibility of the fixed buttons and stops. For other editors it reads
 * the LaTeX quote or cite commands from the citation-key settings. The first command goes onto the
 * fixed insert and insert-as-footnote buttons, and when the call is for that workspace's insert
 * menu, each further command becomes an extra in-text button and then an extra footnote button in
 * the popup menu. Toolbar events and layout updates are suspended for the whole refresh and
 * restored in a finally block.
 */
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolbars;
using PostSharp.Patterns.Model;

namespace ZenlaNia.Citavi.Shell {
	public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter {
		#region Private Methods

		// Tools
		private void UpdateTextProcessorCommands(ToolBase tool) {
			// Save Eventmanager state
			var eventManagerWasEnabled = false;
			// Save updating state
			var toolUpdated = false;
			// The finally block must run on every early return below, or events would stay
			// disabled and BeginUpdate would stay unbalanced.
			try {
				// Events are switched off only if they were on, so that the finally block does not
				// re-enable events that a caller had already disabled.
				if (toolbarsManager.EventManager.AllEventsEnabled) {
					eventManagerWasEnabled = true;
					toolbarsManager.EventManager.AllEventsEnabled = false;
				}

				// BeginUpdate is called only when no update is in progress, so that a refresh
				// nested inside a caller's update does not end it early.
				if (!toolbarsManager.IsUpdating) {
					toolbarsManager.BeginUpdate();
					toolUpdated = true;
				}

				string menuCommand;
				string inTextCommand;
				LaTeXCommandCollection latexCommands;
				bool buttonsEnabled;
				int itemCount;


				// The dynamic TeX entries from an earlier refresh are taken out of the insert menu
				// first, so that entries are not stacked up on each call and a switch to Word
				// leaves none behind.
				if (tool.Key == "PlaceholderInsertMenu" || tool.Key == "KnowledgeItemInsertMenu") {
					// remove possibly present tex menu items
					List<ButtonTool> toBeRemovedButtons = new List<ButtonTool>();
					foreach(ButtonTool item in ((PopupMenuTool)tool).Tools) {
						if(item.Key.StartsWith("TeXCommand_")) {
							toBeRemovedButtons.Add(item);
						}
					}
					// Removal happens in a second pass because removing from Tools while
					// enumerating it would invalidate the enumerator.
					foreach(var button in toBeRemovedButtons) {
						((PopupMenuTool)tool).Tools.Remove(button);
					}
				}

				// Update the TextProcessor commands
				if(Program.PreferredTextEditor.EditorType == AddressableTextEditorType.MicrosoftWord) {
					// update caption for word copy, insert and insert in footnote buttons
					if(Workspace == PublicationAssistantWorkspace.Knowledge) {
						// In the Knowledge workspace, the KnowledgeItem buttons get Word captions
						// and icons; otherwise the Placeholder buttons do.
						toolbarsManager.Tools["KnowledgeItemCopy"].SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.Copy;
						toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholder(Program.PreferredTextEditor).ToToolbarString();
						toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
						toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderAsFootnote(Program.PreferredTextEditor).ToToolbarString();
						toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
						((StateButtonTool)toolbarsManager.Tools["KnowledgeItemIncludeCoreStatement"]).Checked = Program.Settings.PublicationAssistant.KnowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible;
					} else {
						toolbarsManager.Tools["PlaceholderCopy"].SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.Copy;
						toolbarsManager.Tools["PlaceholderInsert"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholder(Program.PreferredTextEditor).ToToolbarString();
						toolbarsManager.Tools["PlaceholderInsert"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
						toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.Visible = true;
						toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderAsFootnote(Program.PreferredTextEditor).ToToolbarString();
						toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
					}

					// set visibility of word buttons
					toolbarsManager.Tools["KnowledgeItemCopy"].SharedProps.Visible = Workspace == PublicationAssistantWorkspace.Knowledge;
					// Only the current workspace's copy and insert buttons stay visible; the other
					// workspace's set is hidden.
					toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.Visible = Workspace == PublicationAssistantWorkspace.Knowledge;
					toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].SharedProps.Visible = Workspace == PublicationAssistantWorkspace.Knowledge;
					toolbarsManager.Tools["PlaceholderCopy"].SharedProps.Visible = Workspace == PublicationAssistantWorkspace.References;
					toolbarsManager.Tools["PlaceholderInsert"].SharedProps.Visible = Workspace == PublicationAssistantWorkspace.References;
					toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.Visible = Workspace == PublicationAssistantWorkspace.References;

					// Word needs no per-command menu entries, so the LaTeX section below is
					// skipped.
					return;
				}

				// Both branches below overwrite this with the enabled state of the fixed insert
				// button.
				buttonsEnabled = true;

				if(Workspace == PublicationAssistantWorkspace.Knowledge) {
					menuCommand = "TeXCommand_Quote_Footnote_";
					inTextCommand = "TeXCommand_Quote_";
					latexCommands = Program.Engine.Settings.BibTeXCitationKey.LaTeXQuoteCommands;
					// The command list is read at index 0 right after this, so this path needs at
					// least one command after validation.
					latexCommands.Validate();

					// ToString(true, …) yields the footnote caption and ToString(false, …) the
					// in-text caption. Tag stores the command object on the button.
					toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].SharedProps.Caption = latexCommands[0].ToString(true, Program.PreferredTextEditor.ToString()).ToToolbarString();
					toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].Tag = latexCommands[0];
					toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
					toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.Caption = latexCommands[0].ToString(false, Program.PreferredTextEditor.ToString()).ToToolbarString();
					toolbarsManager.Tools["KnowledgeItemInsert"].Tag = latexCommands[0];
					toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
					// Every dynamic button created below copies this enabled state.
					buttonsEnabled = toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.Enabled;

					((PopupMenuTool)tool).Tools["KnowledgeItemInsert"].Tag = latexCommands[0];
					((PopupMenuTool)tool).Tools["KnowledgeItemInsertAsFootnote"].Tag = latexCommands[0];
					// For any tool other than the knowledge insert menu, only the fixed buttons
					// are refreshed.
					if(tool.Key != "KnowledgeItemInsertMenu") {
						return;
					}
				} else {
					menuCommand = "TeXCommand_Cite_Footnote_";
					inTextCommand = "TeXCommand_Cite_";
					latexCommands = Program.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands;
					latexCommands.Validate();

					toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.Caption = latexCommands[0].ToString(true, Program.PreferredTextEditor.ToString()).ToToolbarString();
					toolbarsManager.Tools["PlaceholderInsertAsFootnote"].Tag = latexCommands[0];
					toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
					toolbarsManager.Tools["PlaceholderInsert"].SharedProps.Caption = latexCommands[0].ToString(false, Program.PreferredTextEditor.ToString()).ToToolbarString();
					toolbarsManager.Tools["PlaceholderInsert"].Tag = latexCommands[0];
					toolbarsManager.Tools["PlaceholderInsert"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
					buttonsEnabled = toolbarsManager.Tools["PlaceholderInsert"].SharedProps.Enabled;

					((PopupMenuTool)tool).Tools["PlaceholderInsert"].Tag = latexCommands[0];
					((PopupMenuTool)tool).Tools["PlaceholderInsertAsFootnote"].Tag = latexCommands[0];
					// For any tool other than the placeholder insert menu, only the fixed buttons
					// are refreshed.
					if(tool.Key != "PlaceholderInsertMenu") {
						return;
					}
				}

				// itemCount is the popup menu index of the next insert, and it is also the number
				// in the button's key.
				itemCount = 1;
				// The loop starts at command 1 because command 0 is already on the fixed buttons.
				for(var i = 1; i < latexCommands.Count(); i++) {
					ButtonTool button = null;
					// The tool is defined once in the manager's shared collection and reused on
					// later refreshes. Only its instance in the menu is removed and re-added.
					if(toolbarsManager.Tools.IndexOf(inTextCommand + itemCount.ToString()) == -1) {
						//we store the buttons at the toolbar tools collection not at the toolitems collection (the one used in the component itemtype controls)
						toolbarsManager.Tools.Add(new ButtonTool(inTextCommand + itemCount.ToString()));
					}
					// Inserting at itemCount places the in-text entries in command order from
					// index 1 upward, and the existing items after them move down.
					button = (ButtonTool)((PopupMenuTool)tool).Tools.InsertTool(itemCount, inTextCommand + itemCount.ToString());
					button.SharedProps.Caption = latexCommands[i].ToString(false, Program.PreferredTextEditor.ToString()).ToToolbarString();
					button.Tag = latexCommands[i];
					button.SharedProps.Enabled = buttonsEnabled;
					button.SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
					itemCount++;
				}

				// One index is skipped between the two runs. With 3 commands, the in-text keys end
				// in 1 and 2 at indexes 1 and 2, itemCount reaches 3 and then 4, and the footnote
				// keys end in 4 and 5 at indexes 4 and 5. Index 3 then holds whatever item sat at
				// index 1 before the in-text inserts.
				itemCount++;

				for(var i = 1; i < latexCommands.Count(); i++) {
					ButtonTool button = null;
					//we store the buttons at the toolbar tools collection not at the toolitems collection (the one used in the component itemtype controls)
					if(toolbarsManager.Tools.IndexOf(menuCommand + itemCount.ToString()) == -1) {
						toolbarsManager.Tools.Add(new ButtonTool(menuCommand + itemCount.ToString()));
					}
					// The footnote keys are numbered by menu index, not by command index, so they
					// start at the command count plus one.
					button = (ButtonTool)((PopupMenuTool)tool).Tools.InsertTool(itemCount, menuCommand + itemCount.ToString());
					button.SharedProps.Caption = latexCommands[i].ToString(true, Program.PreferredTextEditor.ToString()).ToToolbarString();
					button.Tag = latexCommands[i];
					button.SharedProps.Enabled = buttonsEnabled;
					button.SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
					itemCount++;
				}
			} finally {
				// Only the states that this call changed are restored.
				if(eventManagerWasEnabled) {
					toolbarsManager.EventManager.AllEventsEnabled = true;
				}

				if(toolUpdated) {
					// EndUpdate pairs with the BeginUpdate that this call made, and lets the
					// toolbar apply all changes at once.
					toolbarsManager.EndUpdate();
				}
			}
		}

		#endregion
	}
}
