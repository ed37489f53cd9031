/*
 * Sets workspace-specific captions and tooltips on the print menus of the main toolbar manager, so
 * that the same tool keys read as bibliography, compilation or task list texts depending on the
 * active workspace. In the knowledge organizer the texts also depend on whether the categories or
 * keywords filter tab is active. Each case writes to the workspace toolbar's PrintMenu and to the
 * matching file menu's nested PrintMenu. Any exception is sent to telemetry as a warning and
 * swallowed, for example a missing tool key or a cast that yields null, so the remaining
 * assignments in that case are skipped.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Methods

		/// <summary>
		/// Only mutates tool properties. Workspaces other than the three handled leave every tool
		/// as it was, and repeating a call with the same arguments writes the same texts again.
		/// </summary>
		private void LocalizeWorkspaceSpecificTools(MainFormWorkspace workspace, KnowledgeOrganizerFilterTab knowledgeOrganizerFilterTab)
		{
			try
			{
				switch (workspace)
				{
					case MainFormWorkspace.ReferenceEditor:
						{
							// Localize the Main Menu-Item [Print Bibliography]
							var printMenu = MainTBM.Toolbars["ReferenceEditor"].Tools["PrintMenu"] as PopupMenuTool;
							// In the Infragistics model, SharedProps apply to every instance of a
							// tool, while the InstanceProps captions below change only the
							// instance inside this popup menu.
							printMenu.SharedProps.ToolTipTitle = Tools.MainForm_PrintBibliography_ToolTipTitle;
							printMenu.SharedProps.ToolTipText = Tools.MainForm_PrintBibliography_ToolTipText;
							printMenu.Tools["Print"].InstanceProps.Caption = Tools.MainForm_PrintBibliography;
							printMenu.Tools["PrintSpecial"].InstanceProps.Caption = Tools.MainForm_PrintBibliographyWithOptions;
							printMenu.Tools["PrintToFile"].InstanceProps.Caption = Tools.MainForm_SaveBibliography;
							printMenu.Tools["PrintToFileSpecial"].InstanceProps.Caption = Tools.MainForm_SaveBibliographyWithOptions;
							// Only the Print and PrintSpecial captions of the file menu copy are
							// changed here; its PrintToFile entries keep their current texts.
							var fileMenu = MainTBM.Tools["FileMenu"] as PopupMenuTool;
							// fileMenuPrint is cast on each of the next two lines; if it is not a
							// PopupMenuTool, the InvalidCastException goes to the catch block
							// below.
							var fileMenuPrint = fileMenu.Tools["PrintMenu"];
							((PopupMenuTool)(fileMenuPrint)).Tools["Print"].InstanceProps.Caption = Tools.MainForm_PrintBibliography;
							((PopupMenuTool)(fileMenuPrint)).Tools["PrintSpecial"].InstanceProps.Caption = Tools.MainForm_PrintBibliographyWithOptions;
							// Localize Citation Placeholder Locations
							MainTBM.Tools["CitationPlaceholderMenu"].SharedProps.ToolTipText = Tools.MainForm_ReferenceEditor_CitationPlaceholderMenu_ToolTipText;

							//Localize Attachment Uris contextmenu 'Show in Explorer'
							this.ReferenceEditorUriLocationsTBM.Tools["ShowAttachmentInExplorer"].SharedProps.Caption = ControlTexts.ProjectPropertiesDialog_showInExplorerLabel;
							break;
						}

					case MainFormWorkspace.KnowledgeOrganizer:
						{
							// Set before the inner switch, so this tooltip changes for every
							// filter tab, including tabs other than Categories and Keywords, which
							// otherwise change nothing.
							MainTBM.Tools["CitationPlaceholderMenu"].SharedProps.ToolTipText = Tools.MainForm_KnowledgeOrganizer_CitationPlaceholderMenu_ToolTipText;
							switch (knowledgeOrganizerFilterTab)
							{
								case KnowledgeOrganizerFilterTab.Categories:
									{
										// Localize the Main Menu-Item [Print Compilation]
										var printMenu = MainTBM.Toolbars["KnowledgeOrganizer"].Tools["PrintMenu"] as PopupMenuTool;
										// Unlike the reference editor case, the toolbar instance
										// caption itself is replaced here, so the button text
										// switches between the category and keyword variants.
										printMenu.InstanceProps.Caption = Tools.MainForm_PrintCompilation_ToolbarInstance;
										printMenu.SharedProps.ToolTipTitle = Tools.MainForm_PrintCompilation_ToolTipTitle;
										printMenu.SharedProps.ToolTipText = Tools.MainForm_PrintCompilation_ToolTipText;
										printMenu.Tools["Print"].InstanceProps.Caption = Tools.MainForm_PrintCompilation;
										printMenu.Tools["PrintSpecial"].InstanceProps.Caption = Tools.MainForm_PrintCompilationWithOptions;
										printMenu.Tools["PrintToFile"].InstanceProps.Caption = Tools.MainForm_SaveCompilation;
										printMenu.Tools["PrintToFileSpecial"].InstanceProps.Caption = Tools.MainForm_SaveCompilationWithOptions;
										// printMenu is reused for the file menu's nested
										// PrintMenu; if the `as` cast yields null, the next line
										// throws and the rest of this case is skipped through the
										// catch block.
										printMenu = ((PopupMenuTool)MainTBM.Tools["FileMenuKnowledgeOrganizer"]).Tools["PrintMenu"] as PopupMenuTool;
										printMenu.InstanceProps.Caption = Tools.MainForm_PrintCompilationMenu;
										printMenu.Tools["Print"].InstanceProps.Caption = Tools.MainForm_PrintCompilation;
										printMenu.Tools["PrintSpecial"].InstanceProps.Caption = Tools.MainForm_PrintCompilationWithOptions;
										printMenu.Tools["PrintToFile"].InstanceProps.Caption = Tools.MainForm_SaveCompilation;
										printMenu.Tools["PrintToFileSpecial"].InstanceProps.Caption = Tools.MainForm_SaveCompilationWithOptions;
										break;
									}
								case KnowledgeOrganizerFilterTab.Keywords:
									{
										// Localize the Main Menu-Item [Print Compilation]
										var printMenu = MainTBM.Toolbars["KnowledgeOrganizer"].Tools["PrintMenu"] as PopupMenuTool;
										// The keyword variant uses by-keyword texts for Print and
										// PrintToFile, but reuses the generic
										// compilation-with-options texts for both special entries.
										printMenu.InstanceProps.Caption = Tools.MainForm_PrintCompilationByKeyword_ToolbarInstance;
										printMenu.SharedProps.ToolTipTitle = Tools.MainForm_PrintCompilationByKeyword_ToolTipTitle;
										printMenu.SharedProps.ToolTipText = Tools.MainForm_PrintCompilationByKeyword_ToolTipText;
										printMenu.Tools["Print"].InstanceProps.Caption = Tools.MainForm_PrintCompilationByKeyword;
										printMenu.Tools["PrintSpecial"].InstanceProps.Caption = Tools.MainForm_PrintCompilationWithOptions;
										printMenu.Tools["PrintToFile"].InstanceProps.Caption = Tools.MainForm_SaveCompilationByKeyword;
										printMenu.Tools["PrintToFileSpecial"].InstanceProps.Caption = Tools.MainForm_SaveCompilationWithOptions;
										printMenu = ((PopupMenuTool)MainTBM.Tools["FileMenuKnowledgeOrganizer"]).Tools["PrintMenu"] as PopupMenuTool;
										printMenu.InstanceProps.Caption = Tools.MainForm_PrintCompilationByKeywordMenu;
										printMenu.Tools["Print"].InstanceProps.Caption = Tools.MainForm_PrintCompilationByKeyword;
										printMenu.Tools["PrintSpecial"].InstanceProps.Caption = Tools.MainForm_PrintCompilationWithOptions;
										printMenu.Tools["PrintToFile"].InstanceProps.Caption = Tools.MainForm_SaveCompilationByKeyword;
										printMenu.Tools["PrintToFileSpecial"].InstanceProps.Caption = Tools.MainForm_SaveCompilationWithOptions;
										break;
									}
							}

							break;
						}

					case MainFormWorkspace.TaskPlanner:
						{
							// Localize the Main Menu-Item [Print TaskList]
							var printMenu = MainTBM.Toolbars["TaskPlanner"].Tools["PrintMenu"] as PopupMenuTool;
							// Only Print gets a caption on the toolbar menu, while the file menu
							// below sets both Print and PrintToFile.
							printMenu.SharedProps.ToolTipTitle = Tools.MainForm_PrintTaskList_ToolTipTitle;
							printMenu.SharedProps.ToolTipText = Tools.MainForm_PrintTaskList_ToolTipText;
							printMenu.Tools["Print"].InstanceProps.Caption = Tools.MainForm_PrintTaskList;
							printMenu = ((PopupMenuTool)MainTBM.Tools["FileMenuTaskPlanner"]).Tools["PrintMenu"] as PopupMenuTool;
							((PopupMenuTool)(printMenu)).Tools["Print"].InstanceProps.Caption = Tools.MainForm_PrintTaskList;
							((PopupMenuTool)(printMenu)).Tools["PrintToFile"].InstanceProps.Caption = Tools.MainForm_SaveTaskList;
							break;
						}
				}
			}
			catch (Exception ex)
			{
				// Nothing is rethrown, so a localization failure never reaches the caller; the
				// menus keep whatever texts were set before the failing line.
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
			}
		}

		#endregion
	}
}
