/*
 * Builds the toolbar tools of each of the main form's toolbars managers in two steps. AddTools
 * creates one root tool per key, of a given tool type, in the manager's own Tools collection.
 * PlaceTools then adds instances of those root tools, by key, to a named toolbar or to a popup
 * menu's Tools. Because placement resolves keys against root tools, a manager's AddTools calls
 * must run before its PlaceTools calls, and a popup menu's root must exist before it is cast and
 * filled. Instances of one root tool share its SharedProps, so a caption or visibility set once
 * shows wherever that tool appears, and keys are scoped per manager.
 */
using Infragistics.Win.UltraWinToolbars;
using System;

namespace ZenlaNia.Citavi.Shell
{
	partial class MainForm
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Creates the tools of the toolbars managers under the keys and with the tool types the code looks them up by,
		/// and puts them on the toolbars and into the menus where the code or the commandbar classes look for them; a pane
		/// manager with a single toolbar shows its other tools on it. Captions start as the key: the Localize methods set
		/// the texts, images and shortcuts.
		/// </summary>
		private void InitializeTools()
		{
			//
			// MainTBM
			//
			AddTools(MainTBM, typeof(ButtonTool),
				"AddOns", "AssignCategories", "BatchAddPrivateCollectionLocation", "BatchAddTask", "BatchApplyGroups", "BatchApplyKeywords",
				"BatchAssignCategories", "BatchRemoveCategories", "BatchRemoveKeywords", "CaptureCoverWithOnlineAddress", "ChangeTaskDueDate",
				"Copy", "CopyOrMoveReferencesToProject", "CopyPlaceholder", "CopyProject", "CreateArchive", "CreateArchiveWithoutAttachments",
				"CreateBackup", "Cut", "Delete", "DeleteReference", "DownloadCoverWithIsbn", "DownloadWithIsbn", "Duplicate", "EditBibTeXKey",
				"EditCitationKey", "EditGroup", "EditItem", "EditKeyword", "EditPageCountNumeralSystem", "EditPageRangeNumberingType",
				"EditPeriodical", "EditPerson", "EditPublisher", "EditQuotation", "EditSeriesTitle", "EditShortTitle", "ExportCommon",
				"FilterByCategory", "FilterByKeyword", "FilterByPeriodical", "FilterByPerson", "FilterByPublisher", "FilterBySeriesTitle",
				"FormatBold", "FormatItalic", "GoToParentReference", "HelpLiveUpdate", "Import", "InsertInPrintPlaceholder",
				"InsertOriginalCheckedNow", "InsertPlaceholder", "InsertPlaceholderAsFootnote", "InsertTodaysDate", "LoadCoverFromFile",
				"LookupFullText", "LookupLocations", "NewCategory", "NewCommentOnQuotation", "NewLocationLibrary", "NewLocationLocalFileUri",
				"NewLocationPrivateCollection", "NewLocationRemoteUri", "NewProjectTask", "NewQuotationComment", "NewQuotationDirect",
				"NewQuotationFile", "NewQuotationIndirect", "NewQuotationSummary", "NewReference", "NewReferenceAuto", "NewReferenceBook",
				"NewReferenceBookEdited", "NewReferenceContribution", "NewReferenceInternetDocument", "NewReferenceJournalArticle",
				"NewReferenceTask", "NewSourceEntityLink", "NewSubcategory", "NewSubheading", "NewTargetEntityLink", "NewThoughtFile",
				"NewThoughtText", "OpenAssignedReference", "OpenAssignedReferenceInNewWindow", "OpenLocationInDefaultProgram", "Paste",
				"PasteCover", "PreviewLocation", "Preview_ExportFile", "Preview_GoToNextAnnotation", "Preview_GoToPreviousAnnotation", "Print",
				"PrintGroupedBibliography", "PrintSpecial", "PrintTable", "PrintToFile", "PrintToFileGroupedBibliography", "PrintToFileSpecial",
				"ProofingTools", "RatingFiveStars", "RatingFourStars", "RatingOneStar", "RatingThreeStars", "RatingTwoStars", "Redo",
				"ReferencesAssignCategories", "RefreshBibTeXCitationKey", "RemoveCategory", "RemoveCover", "RemoveKeyword", "Rename",
				"ResetFormSettings", "ResetFormSettings2", "ResetFormSettings3", "ResetFormSettings4", "ResetFormSettings5",
				"ResetFormSettings6", "ResetFormSettings7", "ResetFormSettings8", "ResetFormSettings9", "Search", "SelectNextTab",
				"SelectPreviousTab", "SetTaskImportanceHigh", "SetTaskImportanceLow", "SetTaskImportanceMiddle", "SetTaskStateAdvanced",
				"SetTaskStateDone", "SetTaskStateNotStarted", "SetTaskStateStarted", "ShareProject", "ShowAiAssistant", "ShowCategoryList",
				"ShowClassification", "ShowFieldEditorDialog", "ShowGroupList", "ShowKeywordList", "ShowMoreFields", "ShowOptions",
				"ShowPeriodicalList", "ShowPersonList", "ShowProjectProperties", "ShowPublicationAssistant", "ShowPublisherList",
				"ShowReferenceTable", "ShowReferenceTypeSelectionDialog", "ShowSeriesTitleList", "ShowUpdateInfo", "ShowZoomWindow",
				"SortKnowledgeItems", "SpecialChars", "SpecialCharsBrackets", "SpecialCharsBracketsWithEllipsis", "SpecialCharsCharMap",
				"SpecialCharsConvertTextToUnicodeCharacter", "SpecialCharsDash", "SpecialCharsEllipsis", "SpecialCharsGuillemets",
				"SpecialCharsGuillemetsGerman", "SpecialCharsGuillemetsSingle", "SpecialCharsGuillemetsSingleGerman", "SpecialCharsHalf",
				"SpecialCharsLowerUpperQuotes", "SpecialCharsLowerUpperQuotesSingle", "SpecialCharsNonBreakingHyphen",
				"SpecialCharsNonBreakingSpace", "SpecialCharsOneQuarter", "SpecialCharsOneThird", "SpecialCharsParentheses",
				"SpecialCharsParenthesesWithEllipsis", "SpecialCharsSoftHyphen", "SpecialCharsUpperQuotes", "SpecialCharsUpperQuotesSingle",
				"SpecialCharsZeroWidthBreakOpportunity", "SwitchCenterPaneVisibility", "TaskPlannerGridColumnAssignedOn",
				"TaskPlannerGridColumnAssignedTo", "TaskPlannerGridColumnCreatedBy", "TaskPlannerGridColumnCreatedOn",
				"TaskPlannerGridColumnDueDate", "TaskPlannerGridColumnImportance", "TaskPlannerGridColumnLibraryLocations",
				"TaskPlannerGridColumnModifiedBy", "TaskPlannerGridColumnModifiedOn", "TaskPlannerGridColumnNotes",
				"TaskPlannerGridColumnShortTitle", "TaskPlannerGridColumnState", "Undo", "Unrated", "UpdateDownloadProgress", "ViewColumns");
			// State buttons keep a checked state between clicks. The same three keys are also
			// created in workspaceTBM, where they are separate tool objects, so their state is not
			// the same objects as these.
			AddTools(MainTBM, typeof(StateButtonTool),
				"ShowKnowledgeOrganizer", "ShowReferenceEditor", "ShowTaskPlanner");
			// These popup menus start empty, and the PlaceTools calls below fill some of them. Any
			// key cast to PopupMenuTool further down must be in this list, because a root tool of
			// another type makes that cast throw InvalidCastException.
			AddTools(MainTBM, typeof(PopupMenuTool),
				"BatchModifyMenu", "BibTeXKeyEditorContextMenu", "BibliographyGroupingSetsMenu", "CategoriesEditorContextMenu",
				"ChangeProjectColor", "ChangeTaskImportanceMenu", "ChangeTaskStateMenu", "ChildReferencesContextMenu",
				"CitationKeyEditorContextMenu", "CitationMenu", "CitationPlaceholderMenu", "CitationStyleContextMenu", "DateFieldContextMenu",
				"EditMenu", "EditMenuKnowledgeOrganizer", "EditMenuTaskPlanner", "ExportReferencesMenu", "FileMenu",
				"FileMenuKnowledgeOrganizer", "FileMenuTaskPlanner", "FileThisProject", "GoToCategoryReferencesMenu",
				"GoToKeywordReferencesMenu", "GoToPeriodicalReferencesMenu", "GoToPersonReferencesMenu", "GoToPublisherReferencesMenu",
				"GoToSeriesTitleReferencesMenu", "GroupsEditorContextMenu", "HelpMenu", "IdentifierEditorContextMenu",
				"KeywordsEditorContextMenu", "KnowledgeItemsMenu", "ListsMenu", "NewKnowledgeItemMenu", "NewReferenceMenu", "NewTaskMenu",
				"NewThoughtMenu", "OpenProjectMenu", "OpenUrlAndLookupFullTextMenu", "ParentReferenceContextMenu",
				"ParentReferenceEditorContextMenu", "PeriodicalEditorContextMenu", "PersonsEditorContextMenu", "PrintMenu",
				"PublishersEditorContextMenu", "ReferencesMenu", "RtfEditorContextMenu", "SavedTaskPlannerFilterContextMenu", "SearchOnline",
				"SeriesTitleEditorContextMenu", "ShortTitleContextMenu", "ShowCitationStyleList", "TaskPlannerGridColumnsMenu",
				"TaskPlannerGridContextMenu", "TasksMenu", "ThisProject", "ToolsLanguage", "ToolsMenu", "ViewMenu", "ViewMenuKnowledgeOrganizer",
				"ViewMenuTaskPlanner", "WindowMenu");
			// Each of these list tools is placed only into popup menus below, never on a toolbar;
			// ReferencesList alone goes into six GoTo menus.
			AddTools(MainTBM, typeof(ListTool),
				"ChildReferencesList", "OpenRecentProject", "ReferencesList", "SiblingReferencesList");
			// Neither label is placed on a toolbar or into a menu in this method, so both exist
			// only as root tools under their keys.
			AddTools(MainTBM, typeof(LabelTool),
				"GoToChildReferenceLabel", "SplitterLayoutSpringLabel");
			// The toolbar is looked up by key, so a toolbar named KnowledgeOrganizer must already
			// exist in the manager. Instances appear in the order of these keys, which need not
			// follow the alphabetical order used when the roots were created.
			PlaceTools(MainTBM.Toolbars["KnowledgeOrganizer"].Tools,
				"NewThoughtMenu", "NewKnowledgeItemMenu", "NewCommentOnQuotation", "CitationPlaceholderMenu", "Search", "PrintMenu");
			// All three variants of the File, Edit and View menus sit side by side, each right
			// after its pair, so whichever variant is visible takes the same place in the menu
			// bar.
			PlaceTools(MainTBM.Toolbars["Menu"].Tools,
				"FileMenu", "FileMenuKnowledgeOrganizer", "FileMenuTaskPlanner", "EditMenu", "EditMenuKnowledgeOrganizer", "EditMenuTaskPlanner",
				"ViewMenu", "ViewMenuKnowledgeOrganizer", "ViewMenuTaskPlanner", "ReferencesMenu", "KnowledgeItemsMenu", "TasksMenu",
				"CitationMenu", "ListsMenu", "ToolsMenu", "WindowMenu", "HelpMenu");
			// NewThoughtMenu, CitationPlaceholderMenu, Search and PrintMenu are also on the
			// KnowledgeOrganizer toolbar. Each is one root tool placed twice, so changing its
			// shared caption or enabled state changes both copies.
			PlaceTools(MainTBM.Toolbars["ReferenceEditor"].Tools,
				"NewThoughtMenu", "CitationPlaceholderMenu", "Search", "PrintMenu", "NewReferenceMenu", "NewReferenceAuto", "LookupFullText",
				"SearchOnline", "ExportCommon");
			// The task planner toolbar repeats NewThoughtMenu, Search and PrintMenu and adds
			// NewTaskMenu, which gets no items in this method.
			PlaceTools(MainTBM.Toolbars["TaskPlanner"].Tools,
				"NewThoughtMenu", "Search", "PrintMenu", "NewTaskMenu", "ViewColumns");
			// The cast holds because CategoriesEditorContextMenu was created as a PopupMenuTool
			// above. GoToCategoryReferencesMenu is placed here as a submenu before its own items
			// are added further down; placement needs only that its root exists under the key.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["CategoriesEditorContextMenu"]).Tools,
				"ShowFieldEditorDialog", "RemoveCategory", "GoToCategoryReferencesMenu", "ShowCategoryList", "Copy", "Cut", "Paste");
			// This context menu holds only the ChildReferencesList list tool, so everything it
			// shows comes from that list.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["ChildReferencesContextMenu"]).Tools,
				"ChildReferencesList");
			// Both entries are popup menus themselves, so CitationMenu opens into two nested
			// submenus.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["CitationMenu"]).Tools,
				"CitationPlaceholderMenu", "ShowCitationStyleList");
			// Of the three Edit menu variants, only this one gets an item in this method. The
			// Rename key also exists in KnowledgeOrganizerCategoriesTBM, where it names a separate
			// tool.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["EditMenuTaskPlanner"]).Tools,
				"Rename");
			// The three File menu variants differ. This one has ExportReferencesMenu, the
			// knowledge organizer variant leaves it out, and the task planner variant uses the
			// FileThisProject popup in place of ThisProject.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["FileMenu"]).Tools,
				"PrintMenu", "ThisProject", "OpenProjectMenu", "ExportReferencesMenu");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["FileMenuKnowledgeOrganizer"]).Tools,
				"PrintMenu", "ThisProject", "OpenProjectMenu");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["FileMenuTaskPlanner"]).Tools,
				"PrintMenu", "OpenProjectMenu", "FileThisProject");
			// Each of the six GoTo menus pairs its own filter button with the one shared
			// ReferencesList root tool. ReferencesList therefore appears six times but has a
			// single set of shared properties.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["GoToCategoryReferencesMenu"]).Tools,
				"FilterByCategory", "ReferencesList");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["GoToKeywordReferencesMenu"]).Tools,
				"FilterByKeyword", "ReferencesList");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["GoToPeriodicalReferencesMenu"]).Tools,
				"FilterByPeriodical", "ReferencesList");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["GoToPersonReferencesMenu"]).Tools,
				"FilterByPerson", "ReferencesList");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["GoToPublisherReferencesMenu"]).Tools,
				"FilterByPublisher", "ReferencesList");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["GoToSeriesTitleReferencesMenu"]).Tools,
				"FilterBySeriesTitle", "ReferencesList");
			// Copy, Cut and Paste go into nearly every editor context menu here. As single root
			// tools, they share one caption and one enabled state across all those menus.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["GroupsEditorContextMenu"]).Tools,
				"ShowFieldEditorDialog", "Copy", "Cut", "Paste", "EditGroup", "ShowGroupList");
			// Like the category menu above, the keyword menu adds a remove command and a GoTo
			// submenu after the clipboard commands.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["KeywordsEditorContextMenu"]).Tools,
				"ShowFieldEditorDialog", "Copy", "Cut", "Paste", "EditKeyword", "RemoveKeyword", "GoToKeywordReferencesMenu", "ShowKeywordList");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["KnowledgeItemsMenu"]).Tools,
				"NewKnowledgeItemMenu");
			// The order in this list is the menu order, with the comment quotation last, whatever
			// the order of the AddTools list.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["NewKnowledgeItemMenu"]).Tools,
				"NewQuotationDirect", "NewQuotationFile", "NewQuotationIndirect", "NewQuotationSummary", "NewQuotationComment");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["NewReferenceMenu"]).Tools,
				"NewReference");
			// NewThoughtMenu gets its two items only here, on the root that the three toolbar
			// placements above refer to by key.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["NewThoughtMenu"]).Tools,
				"NewThoughtText", "NewThoughtFile");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["OpenProjectMenu"]).Tools,
				"OpenRecentProject");
			// The parent reference menu pairs a plain button with the SiblingReferencesList list
			// tool.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["ParentReferenceContextMenu"]).Tools,
				"GoToParentReference", "SiblingReferencesList");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["PeriodicalEditorContextMenu"]).Tools,
				"Copy", "Cut", "Paste", "ShowPeriodicalList", "EditPeriodical", "GoToPeriodicalReferencesMenu");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["PersonsEditorContextMenu"]).Tools,
				"ShowFieldEditorDialog", "Copy", "Cut", "Paste", "ShowPersonList", "EditPerson", "GoToPersonReferencesMenu");
			// PrintMenu is placed in all three File menu variants and on three workspace toolbars.
			// Its four print commands are added only here.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["PrintMenu"]).Tools,
				"Print", "PrintSpecial", "PrintToFile", "PrintToFileSpecial");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["PublishersEditorContextMenu"]).Tools,
				"Copy", "Cut", "Paste", "ShowPublisherList", "EditPublisher", "GoToPublisherReferencesMenu");
			// All four entries are popup menus, so each entry of ReferencesMenu opens a submenu.
			// ExportReferencesMenu also sits in FileMenu.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["ReferencesMenu"]).Tools,
				"SearchOnline", "BatchModifyMenu", "ExportReferencesMenu", "OpenUrlAndLookupFullTextMenu");
			PlaceTools(((PopupMenuTool)MainTBM.Tools["SeriesTitleEditorContextMenu"]).Tools,
				"Copy", "Cut", "Paste", "ShowSeriesTitleList", "EditSeriesTitle", "GoToSeriesTitleReferencesMenu");
			// The column entries follow this list, which puts AssignedTo before AssignedOn, unlike
			// the alphabetical AddTools list.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["TaskPlannerGridColumnsMenu"]).Tools,
				"TaskPlannerGridColumnAssignedTo", "TaskPlannerGridColumnAssignedOn", "TaskPlannerGridColumnCreatedBy",
				"TaskPlannerGridColumnCreatedOn", "TaskPlannerGridColumnDueDate", "TaskPlannerGridColumnImportance",
				"TaskPlannerGridColumnLibraryLocations", "TaskPlannerGridColumnModifiedBy", "TaskPlannerGridColumnModifiedOn",
				"TaskPlannerGridColumnNotes", "TaskPlannerGridColumnShortTitle", "TaskPlannerGridColumnState");
			// This is the main manager's ToolsMenu. KnowledgeOrganizerKeywordsTBM,
			// KnowledgeOrganizerKnowledgeItemsTBM and ReferenceEditorNavigationTBM each create
			// their own ToolsMenu, which these two items do not reach.
			PlaceTools(((PopupMenuTool)MainTBM.Tools["ToolsMenu"]).Tools,
				"ChangeProjectColor", "ToolsLanguage");
			// The menu bar and the workspace toolbars as the window starts, in the references workspace (the first explorer
			// bar group): the workspace switch shows the other workspaces' toolbars and menus in their place.
			foreach (var key in new[] { "FileMenuKnowledgeOrganizer", "FileMenuTaskPlanner", "EditMenuKnowledgeOrganizer", "EditMenuTaskPlanner",
				"ViewMenuKnowledgeOrganizer", "ViewMenuTaskPlanner", "KnowledgeItemsMenu", "TasksMenu", "EditQuotation" }) MainTBM.Tools[key].SharedProps.Visible = false;
			//
			// KnowledgeOrganizerCategoriesTBM
			//
			AddTools(KnowledgeOrganizerCategoriesTBM, typeof(ButtonTool),
				"CollapseAllCategories", "Delete", "DemoteCategory", "EditItem", "ExpandAllCategories", "GoToCategory",
				"ImportFromCitaviProject", "ImportFromConceptDraw", "ImportFromFreeMind", "ImportFromMindManager", "ImportFromWordDocument",
				"ImportFromWriter", "Merge", "MoveCategoryDown", "MoveCategoryUp", "NewCategory", "NewSubcategory", "PromoteCategory", "Rename",
				"ShowCategoryList", "ShowClassification");
			// CategoriesImportMenu and NewCategoryMenu are also created in
			// ReferenceEditorExplorerBarTBM; each manager keeps its own objects under these keys.
			AddTools(KnowledgeOrganizerCategoriesTBM, typeof(PopupMenuTool),
				"CategoriesImportMenu", "NewCategoryMenu");
			// CategoriesImportMenu is placed first, and the rest follow sorted by key, with
			// NewCategoryMenu between NewCategory and NewSubcategory.
			PlaceTools(KnowledgeOrganizerCategoriesTBM.Toolbars["Standard"].Tools,
				"CategoriesImportMenu", "CollapseAllCategories", "Delete", "DemoteCategory", "EditItem", "ExpandAllCategories", "GoToCategory",
				"ImportFromCitaviProject", "ImportFromConceptDraw", "ImportFromFreeMind", "ImportFromMindManager", "ImportFromWordDocument",
				"ImportFromWriter", "Merge", "MoveCategoryDown", "MoveCategoryUp", "NewCategory", "NewCategoryMenu", "NewSubcategory",
				"PromoteCategory", "Rename", "ShowCategoryList", "ShowClassification");
			//
			// KnowledgeOrganizerExplorerBarTBM
			//
			AddTools(KnowledgeOrganizerExplorerBarTBM, typeof(ButtonTool),
				"ShowKnowledgeOrganizerCategories", "ShowKnowledgeOrganizerGroups", "ShowKnowledgeOrganizerKeywords");
			// The three buttons appear in the same order as they were created.
			PlaceTools(KnowledgeOrganizerExplorerBarTBM.Toolbars["Standard"].Tools,
				"ShowKnowledgeOrganizerCategories", "ShowKnowledgeOrganizerGroups", "ShowKnowledgeOrganizerKeywords");
			//
			// KnowledgeOrganizerGroupsTBM
			//
			AddTools(KnowledgeOrganizerGroupsTBM, typeof(ButtonTool),
				"EditItem", "GoToGroup", "NewGroup", "ShowGroupList");
			// The groups pane has only buttons, placed in the order they were created.
			PlaceTools(KnowledgeOrganizerGroupsTBM.Toolbars["Standard"].Tools,
				"EditItem", "GoToGroup", "NewGroup", "ShowGroupList");
			//
			// KnowledgeOrganizerKeywordsTBM
			//
			AddTools(KnowledgeOrganizerKeywordsTBM, typeof(ButtonTool),
				"Delete", "EditItem", "GoToKeyword", "ImportFromCitaviProject", "Merge", "NewKeyword", "ShowKeywordList");
			// This ToolsMenu belongs to this manager alone and is separate from MainTBM's. It is
			// placed first on the Standard toolbar below but gets no items in this method.
			AddTools(KnowledgeOrganizerKeywordsTBM, typeof(PopupMenuTool),
				"ToolsMenu");
			PlaceTools(KnowledgeOrganizerKeywordsTBM.Toolbars["Standard"].Tools,
				"ToolsMenu", "Delete", "EditItem", "GoToKeyword", "ImportFromCitaviProject", "Merge", "NewKeyword", "ShowKeywordList");
			//
			// KnowledgeOrganizerKnowledgeItemsTBM
			//
			AddTools(KnowledgeOrganizerKnowledgeItemsTBM, typeof(ButtonTool),
				"BatchApplyGroups", "BatchApplyKeywords", "BatchAssignCategories", "ClearFilter", "Cut", "Delete", "EditItem",
				"EditItemInWindow", "FilterByKnowledgeItemsInPublication", "FilterByPeriodical", "FilterByPerson", "FilterByReferenceSelection",
				"FilterBySavedSearch", "FilterBySelectedKnowledgeItems", "FilterBySeriesTitle", "FilterByType", "FilterByTypeComment",
				"FilterByTypeDirectQuotation", "FilterByTypeFile", "FilterByTypeHighlight", "FilterByTypeIndirectQuotation",
				"FilterByTypeQuickReference", "FilterByTypeQuotation", "FilterByTypeSummary", "FilterByTypeText", "FilterByTypeThought",
				"InvertFilter", "MoveKnowledgeItemsDown", "MoveKnowledgeItemsUp", "NewCommentOnQuotation", "NewQuotationComment",
				"NewQuotationDirect", "NewQuotationFile", "NewQuotationIndirect", "NewQuotationSummary", "NewSubheading", "NewThoughtFile",
				"NewThoughtText", "Paste", "RemoveSelectedKnowledgeItemsFromFilter");
			// These popup menus start empty. CitationPlaceholderMenu of this manager is later
			// placed only inside this manager's ToolsMenu.
			AddTools(KnowledgeOrganizerKnowledgeItemsTBM, typeof(PopupMenuTool),
				"CitationPlaceholderMenu", "FilterByMore", "NewKnowledgeItemMenu", "ToolsMenu");
			// Popup control containers drop down a hosted control rather than a list of commands.
			// FilterByCategory and FilterByKeyword are ButtonTools in MainTBM, so a lookup by key
			// must cast to the type of the manager it reads from.
			AddTools(KnowledgeOrganizerKnowledgeItemsTBM, typeof(PopupControlContainerTool),
				"FilterBarEditor", "FilterByCategory", "FilterByGroup", "FilterByKeyword");
			AddTools(KnowledgeOrganizerKnowledgeItemsTBM, typeof(LabelTool),
				"FilterInFilterLabel", "SpringLabel");
			// ToolsMenu is placed first. The remaining tools, labels and popup containers
			// included, follow sorted by key. CitationPlaceholderMenu is left off this toolbar.
			PlaceTools(KnowledgeOrganizerKnowledgeItemsTBM.Toolbars["Standard"].Tools,
				"ToolsMenu", "BatchApplyGroups", "BatchApplyKeywords", "BatchAssignCategories", "ClearFilter", "Cut", "Delete", "EditItem",
				"EditItemInWindow", "FilterBarEditor", "FilterByCategory", "FilterByGroup", "FilterByKeyword",
				"FilterByKnowledgeItemsInPublication", "FilterByMore", "FilterByPeriodical", "FilterByPerson", "FilterByReferenceSelection",
				"FilterBySavedSearch", "FilterBySelectedKnowledgeItems", "FilterBySeriesTitle", "FilterByType", "FilterByTypeComment",
				"FilterByTypeDirectQuotation", "FilterByTypeFile", "FilterByTypeHighlight", "FilterByTypeIndirectQuotation",
				"FilterByTypeQuickReference", "FilterByTypeQuotation", "FilterByTypeSummary", "FilterByTypeText", "FilterByTypeThought",
				"FilterInFilterLabel", "InvertFilter", "MoveKnowledgeItemsDown", "MoveKnowledgeItemsUp", "NewCommentOnQuotation",
				"NewKnowledgeItemMenu", "NewQuotationComment", "NewQuotationDirect", "NewQuotationFile", "NewQuotationIndirect",
				"NewQuotationSummary", "NewSubheading", "NewThoughtFile", "NewThoughtText", "Paste", "RemoveSelectedKnowledgeItemsFromFilter",
				"SpringLabel");
			// The cast is made against this manager's Tools, so it finds this manager's own
			// ToolsMenu, not MainTBM's. In this pane, CitationPlaceholderMenu is reachable only
			// through this menu, because the Standard toolbar above leaves it out.
			PlaceTools(((PopupMenuTool)KnowledgeOrganizerKnowledgeItemsTBM.Tools["ToolsMenu"]).Tools,
				"CitationPlaceholderMenu");
			//
			// ReferenceEditorExplorerBarTBM
			//
			AddTools(ReferenceEditorExplorerBarTBM, typeof(ButtonTool),
				"CollapseAllCategories", "Delete", "DemoteCategory", "EditItem", "ExpandAllCategories", "ImportFromCitaviProject",
				"ImportFromConceptDraw", "ImportFromFreeMind", "ImportFromMindManager", "ImportFromWordDocument", "ImportFromWriter", "Merge",
				"MoveCategoryDown", "MoveCategoryUp", "NewCategory", "NewGroup", "NewKeyword", "NewSubcategory", "PromoteCategory", "Rename",
				"ShowCategoryList", "ShowClassification", "ShowGroupList", "ShowKeywordList");
			// No PlaceTools call follows for this manager, so its tools exist here only as root
			// tools under their keys.
			AddTools(ReferenceEditorExplorerBarTBM, typeof(PopupMenuTool),
				"CategoriesImportMenu", "NewCategoryMenu");
			// Control container tools host a Windows Forms control; no control is assigned to
			// these three in this method.
			AddTools(ReferenceEditorExplorerBarTBM, typeof(ControlContainerTool),
				"GoTo", "GoToGroup", "GoToKeyword");
			AddTools(ReferenceEditorExplorerBarTBM, typeof(LabelTool),
				"Placeholder");
			//
			// ReferenceEditorFilterTBM
			//
			AddTools(ReferenceEditorFilterTBM, typeof(ButtonTool),
				"ClearFilter", "FilterByLabel1", "FilterByLabel2", "FilterByPeriodical", "FilterByPerson",
				"FilterByQuotedReferencesInPublication", "FilterByReferenceType", "FilterByReferencesWithMissingFiles", "FilterBySavedSearch",
				"FilterBySelectedReferences", "FilterBySeriesTitle", "FilterByYear", "FilterByYearLastYear", "FilterByYearThisYear",
				"FilterMore", "InvertFilter", "RemoveSelectedReferencesFromFilter", "ShowReferenceEditorCategories",
				"ShowReferenceEditorExplorerBar", "ShowReferenceEditorGroups", "ShowReferenceEditorImportGroups", "ShowReferenceEditorKeywords",
				"SuggestRelatedArticlesUsingAI");
			AddTools(ReferenceEditorFilterTBM, typeof(PopupMenuTool),
				"FilterByMore");
			// These keys match popup containers in KnowledgeOrganizerKnowledgeItemsTBM, but here
			// they are separate tools of this manager.
			AddTools(ReferenceEditorFilterTBM, typeof(PopupControlContainerTool),
				"FilterBarEditor", "FilterByCategory", "FilterByGroup", "FilterByKeyword");
			// Text box tools hold editable text rather than firing a single command.
			AddTools(ReferenceEditorFilterTBM, typeof(TextBoxTool),
				"FilterByRating", "FilterByYearCustom");
			AddTools(ReferenceEditorFilterTBM, typeof(LabelTool),
				"FilterInFilterLabel", "SpringLabel");
			// This toolbar is looked up under the key Filter rather than Standard. It takes every
			// tool created for this manager, sorted by key, from ClearFilter through
			// SuggestRelatedArticlesUsingAI.
			PlaceTools(ReferenceEditorFilterTBM.Toolbars["Filter"].Tools,
				"ClearFilter", "FilterBarEditor", "FilterByCategory", "FilterByGroup", "FilterByKeyword", "FilterByLabel1", "FilterByLabel2",
				"FilterByMore", "FilterByPeriodical", "FilterByPerson", "FilterByQuotedReferencesInPublication", "FilterByRating",
				"FilterByReferenceType", "FilterByReferencesWithMissingFiles", "FilterBySavedSearch", "FilterBySelectedReferences",
				"FilterBySeriesTitle", "FilterByYear", "FilterByYearCustom", "FilterByYearLastYear", "FilterByYearThisYear",
				"FilterInFilterLabel", "FilterMore", "InvertFilter", "RemoveSelectedReferencesFromFilter", "ShowReferenceEditorCategories",
				"ShowReferenceEditorExplorerBar", "ShowReferenceEditorGroups", "ShowReferenceEditorImportGroups", "ShowReferenceEditorKeywords",
				"SpringLabel", "SuggestRelatedArticlesUsingAI");
			//
			// ReferenceEditorLocationsTBM
			//
			AddTools(ReferenceEditorLocationsTBM, typeof(ButtonTool),
				"Cut", "Delete", "EditItem", "LookupLocations", "NewLocationLibrary", "NewLocationLocalFileUri", "NewLocationPrivateCollection",
				"NewLocationRemoteUri", "Paste");
			// ReferenceEditorLocationsContextMenu is created as a root popup and is not placed
			// anywhere in this method.
			AddTools(ReferenceEditorLocationsTBM, typeof(PopupMenuTool),
				"NewLocationMenu", "ReferenceEditorLocationsContextMenu");
			// NewLocationMenu comes first. The four NewLocation buttons are left off the toolbar
			// and are reached only through that menu.
			PlaceTools(ReferenceEditorLocationsTBM.Toolbars["Standard"].Tools,
				"NewLocationMenu", "Cut", "Delete", "EditItem", "LookupLocations", "Paste");
			// The menu order set here differs from the alphabetical AddTools list:
			// NewLocationLibrary, NewLocationPrivateCollection, NewLocationLocalFileUri, then
			// NewLocationRemoteUri.
			PlaceTools(((PopupMenuTool)ReferenceEditorLocationsTBM.Tools["NewLocationMenu"]).Tools,
				"NewLocationLibrary", "NewLocationPrivateCollection", "NewLocationLocalFileUri", "NewLocationRemoteUri");
			//
			// ReferenceEditorNavigationTBM
			//
			AddTools(ReferenceEditorNavigationTBM, typeof(ButtonTool),
				"BatchAddTask", "BatchApplyGroups", "BatchApplyKeywords", "BatchAssignCategories", "Cut", "Delete", "Dummy", "NavigationGoBack",
				"NavigationGoBackInHistory", "NavigationGoForward", "NavigationGoForwardInHistory", "NavigationGoToFirst", "NavigationGoToLast",
				"Paste", "RemoveAllLabels1", "RemoveAllLabels2", "RemoveCategory", "RemoveGroup", "RemoveKeyword", "RemoveLabel1",
				"RemoveLabel2", "SetLabel1", "SetLabel2");
			AddTools(ReferenceEditorNavigationTBM, typeof(PopupMenuTool),
				"ToolsMenu");
			// All buttons of this manager follow sorted by key, and ToolsMenu, the only popup,
			// comes last.
			PlaceTools(ReferenceEditorNavigationTBM.Toolbars["Standard"].Tools,
				"BatchAddTask", "BatchApplyGroups", "BatchApplyKeywords", "BatchAssignCategories", "Cut", "Delete", "Dummy", "NavigationGoBack",
				"NavigationGoBackInHistory", "NavigationGoForward", "NavigationGoForwardInHistory", "NavigationGoToFirst", "NavigationGoToLast",
				"Paste", "RemoveAllLabels1", "RemoveAllLabels2", "RemoveCategory", "RemoveGroup", "RemoveKeyword", "RemoveLabel1",
				"RemoveLabel2", "SetLabel1", "SetLabel2", "ToolsMenu");
			//
			// ReferenceEditorNavigationTopTBM
			//
			AddTools(ReferenceEditorNavigationTopTBM, typeof(ButtonTool),
				"ShowReferenceEditorCategories", "ShowReferenceEditorGroups", "ShowReferenceEditorImportGroups", "ShowReferenceEditorKeywords");
			// These four keys are also buttons in ReferenceEditorFilterTBM, but here they name
			// separate tools of this manager.
			PlaceTools(ReferenceEditorNavigationTopTBM.Toolbars["Standard"].Tools,
				"ShowReferenceEditorCategories", "ShowReferenceEditorGroups", "ShowReferenceEditorImportGroups", "ShowReferenceEditorKeywords");
			//
			// ReferenceEditorQuotationsTBM
			//
			AddTools(ReferenceEditorQuotationsTBM, typeof(ButtonTool),
				"BatchApplyGroups", "BatchApplyKeywords", "BatchAssignCategories", "BatchRemoveCategories", "BatchRemoveGroups",
				"BatchRemoveKeywords", "ClearFilter", "Cut", "Delete", "Down", "EditItem", "EditItemInWindow", "NewCommentOnQuotation",
				"NewQuotationComment", "NewQuotationDirect", "NewQuotationFile", "NewQuotationIndirect", "NewQuotationSummary", "Paste", "Up");
			// These two are state buttons, so each keeps a checked state between clicks.
			AddTools(ReferenceEditorQuotationsTBM, typeof(StateButtonTool),
				"PreviewShowQuotations", "SwitchQuotationDisplay");
			AddTools(ReferenceEditorQuotationsTBM, typeof(PopupMenuTool),
				"FilterByMore", "NewQuotationMenu", "ReferenceEditorQuotationsContextMenu");
			AddTools(ReferenceEditorQuotationsTBM, typeof(PopupControlContainerTool),
				"FilterBarEditor");
			AddTools(ReferenceEditorQuotationsTBM, typeof(LabelTool),
				"Spacer");
			// NewQuotationMenu is placed first. Everything else except the context menu follows
			// sorted by key, including the state buttons, the popup container and the Spacer
			// label.
			PlaceTools(ReferenceEditorQuotationsTBM.Toolbars["Standard"].Tools,
				"NewQuotationMenu", "BatchApplyGroups", "BatchApplyKeywords", "BatchAssignCategories", "BatchRemoveCategories",
				"BatchRemoveGroups", "BatchRemoveKeywords", "ClearFilter", "Cut", "Delete", "Down", "EditItem", "EditItemInWindow",
				"FilterBarEditor", "FilterByMore", "NewCommentOnQuotation", "NewQuotationComment", "NewQuotationDirect", "NewQuotationFile",
				"NewQuotationIndirect", "NewQuotationSummary", "Paste", "PreviewShowQuotations", "Spacer", "SwitchQuotationDisplay", "Up");
			//
			// ReferenceEditorSourceEntityLinksTBM
			//
			AddTools(ReferenceEditorSourceEntityLinksTBM, typeof(ButtonTool),
				"Cut", "Delete", "EditItem", "GoToTargetEntityLink", "NewSourceEntityLink", "Paste");
			// The context menu is only added as a root tool, so it exists under its key without
			// being placed on a toolbar.
			AddTools(ReferenceEditorSourceEntityLinksTBM, typeof(PopupMenuTool),
				"ReferenceEditorSourceEntityLinksContextMenu");
			AddTools(ReferenceEditorSourceEntityLinksTBM, typeof(LabelTool),
				"SpringLabel");
			// SpringLabel, the only label, is placed last, after the buttons sorted by key; the
			// context menu is left off.
			PlaceTools(ReferenceEditorSourceEntityLinksTBM.Toolbars["Standard"].Tools,
				"Cut", "Delete", "EditItem", "GoToTargetEntityLink", "NewSourceEntityLink", "Paste", "SpringLabel");
			//
			// ReferenceEditorTargetEntityLinksTBM
			//
			AddTools(ReferenceEditorTargetEntityLinksTBM, typeof(ButtonTool),
				"Cut", "Delete", "EditItem", "GoToSourceEntityLink", "NewTargetEntityLink", "Paste");
			AddTools(ReferenceEditorTargetEntityLinksTBM, typeof(PopupMenuTool),
				"ReferenceEditorTargetEntityLinksContextMenu");
			AddTools(ReferenceEditorTargetEntityLinksTBM, typeof(LabelTool),
				"SpringLabel");
			// This mirrors the source link toolbar above, with GoToSourceEntityLink and
			// NewTargetEntityLink swapped in.
			PlaceTools(ReferenceEditorTargetEntityLinksTBM.Toolbars["Standard"].Tools,
				"Cut", "Delete", "EditItem", "GoToSourceEntityLink", "NewTargetEntityLink", "Paste", "SpringLabel");
			//
			// ReferenceEditorTasksTBM
			//
			AddTools(ReferenceEditorTasksTBM, typeof(ButtonTool),
				"Cut", "Delete", "EditItem", "NewReferenceTask", "NewReferenceTaskBorrow", "NewReferenceTaskBuyOrOrder",
				"NewReferenceTaskDiscuss", "NewReferenceTaskExamineAndAssess", "NewReferenceTaskExcerptQuotations",
				"NewReferenceTaskGoThroughBibliography", "NewReferenceTaskPhotocopy", "NewReferenceTaskRead", "NewReferenceTaskReturn",
				"NewReferenceTaskVerifyBibliographicInformation", "Paste", "SetTaskImportanceHigh", "SetTaskImportanceLow",
				"SetTaskImportanceMiddle", "SetTaskStateAdvanced", "SetTaskStateDone", "SetTaskStateNotStarted", "SetTaskStateStarted");
			AddTools(ReferenceEditorTasksTBM, typeof(PopupMenuTool),
				"ChangeTaskImportanceMenu", "ChangeTaskStateMenu", "NewReferenceTaskMenu", "ReferenceEditorTasksContextMenu");
			// NewReferenceTaskMenu and NewReferenceTask come first. The two change menus and the
			// remaining buttons follow sorted by key, and the context menu is left off.
			PlaceTools(ReferenceEditorTasksTBM.Toolbars["Standard"].Tools,
				"NewReferenceTaskMenu", "NewReferenceTask", "ChangeTaskImportanceMenu", "ChangeTaskStateMenu", "Cut", "Delete", "EditItem",
				"NewReferenceTaskBorrow", "NewReferenceTaskBuyOrOrder", "NewReferenceTaskDiscuss", "NewReferenceTaskExamineAndAssess",
				"NewReferenceTaskExcerptQuotations", "NewReferenceTaskGoThroughBibliography", "NewReferenceTaskPhotocopy",
				"NewReferenceTaskRead", "NewReferenceTaskReturn", "NewReferenceTaskVerifyBibliographicInformation", "Paste",
				"SetTaskImportanceHigh", "SetTaskImportanceLow", "SetTaskImportanceMiddle", "SetTaskStateAdvanced", "SetTaskStateDone",
				"SetTaskStateNotStarted", "SetTaskStateStarted");
			//
			// ReferenceEditorUriLocationsTBM
			//
			AddTools(ReferenceEditorUriLocationsTBM, typeof(ButtonTool),
				"CopyFileToProject", "Cut", "Delete", "EditItem", "FindFullText", "MoveFileToProject", "NewLocationLocalFileUri",
				"NewLocationRemoteUri", "OpenLocationInDefaultProgram", "Paste", "PreviewLocation", "RenameAttachment", "RenameFile",
				"SetAsDefaultLocation", "ShowAttachmentInExplorer");
			AddTools(ReferenceEditorUriLocationsTBM, typeof(PopupMenuTool),
				"NewLocationLocalFileUriMenu", "NewLocationLocalFileUriMenuCloud", "ReferenceEditorUriLocationsContextMenu");
			// NewLocationLocalFileUriMenu and NewLocationRemoteUri lead. The rest follows sorted
			// by key, including the cloud menu, and the context menu is left off.
			PlaceTools(ReferenceEditorUriLocationsTBM.Toolbars["Standard"].Tools,
				"NewLocationLocalFileUriMenu", "NewLocationRemoteUri", "CopyFileToProject", "Cut", "Delete", "EditItem", "FindFullText",
				"MoveFileToProject", "NewLocationLocalFileUri", "NewLocationLocalFileUriMenuCloud", "OpenLocationInDefaultProgram", "Paste",
				"PreviewLocation", "RenameAttachment", "RenameFile", "SetAsDefaultLocation", "ShowAttachmentInExplorer");
			//
			// RightPaneTBM
			//
			AddTools(RightPaneTBM, typeof(ButtonTool),
				"DeleteLocationFromPreview", "EditLocationFromPreview", "ShowQuickHelp");
			// ShowPreview is a popup menu in this manager and gets no items in this method.
			AddTools(RightPaneTBM, typeof(PopupMenuTool),
				"ShowPreview");
			// PreviewInfo is a text box tool; it is placed first on the toolbar below, ahead of
			// the buttons and labels.
			AddTools(RightPaneTBM, typeof(TextBoxTool),
				"PreviewInfo");
			AddTools(RightPaneTBM, typeof(LabelTool),
				"PreviewInfoLabel", "Spacer", "UriSpacer");
			PlaceTools(RightPaneTBM.Toolbars["Standard"].Tools,
				"PreviewInfo", "DeleteLocationFromPreview", "EditLocationFromPreview", "PreviewInfoLabel", "ShowPreview", "ShowQuickHelp",
				"Spacer", "UriSpacer");
			//
			// TaskPlannerExplorerBarTBM
			//
			AddTools(TaskPlannerExplorerBarTBM, typeof(ButtonTool),
				"ShowAdvancedTaskPlanningSelectionTools", "ShowQuickTaskPlanningSelectionTools");
			PlaceTools(TaskPlannerExplorerBarTBM.Toolbars["Standard"].Tools,
				"ShowAdvancedTaskPlanningSelectionTools", "ShowQuickTaskPlanningSelectionTools");
			//
			// workspaceTBM
			//
			AddTools(workspaceTBM, typeof(StateButtonTool),
				"ShowAiAssistant", "ShowAiPaperSearch", "ShowKnowledgeOrganizer", "ShowReferenceEditor", "ShowTaskPlanner");
			// This order puts ShowReferenceEditor before ShowKnowledgeOrganizer, unlike the sorted
			// AddTools list. ShowAiAssistant is a plain ButtonTool in MainTBM but a
			// StateButtonTool here, so a lookup by key must cast to the type used by the manager
			// it reads from.
			PlaceTools(workspaceTBM.Toolbars["Standard"].Tools,
				"ShowAiAssistant", "ShowAiPaperSearch", "ShowReferenceEditor", "ShowKnowledgeOrganizer", "ShowTaskPlanner");
		}

		/// <summary>Adds one root tool of the given type per key to the manager, captioned with its key.</summary>
		static void AddTools(UltraToolbarsManager toolbarsManager, Type toolType, params string[] keys)
		{
			// With no keys, params yields an empty array and nothing is added. Passing null
			// explicitly makes the foreach throw NullReferenceException.
			foreach (var key in keys)
			{
				// Activator picks the tool type's constructor that takes one string, so each type
				// passed in needs such a constructor or this throws MissingMethodException at run
				// time, not at compile time. The cast to ToolBase holds for every tool type used
				// above.
				var tool = (ToolBase)Activator.CreateInstance(toolType, key);
				// The caption is set on SharedProps before the root joins the manager, so every
				// instance PlaceTools adds later starts with the key as its text.
				tool.SharedProps.Caption = key;
				// Adding the tool makes it a root tool of this manager, and PlaceTools can place
				// only keys found among those roots.
				toolbarsManager.Tools.Add(tool);
			}
		}

		/// <summary>Adds instances of the manager's tools with these keys to a toolbar or menu, in this order.</summary>
		static void PlaceTools(ToolsCollection tools, params string[] keys)
		{
			// AddTool looks up the key among the root tools of the manager that owns this
			// collection and appends an instance, so the key order is the display order. A key
			// never passed to AddTools for that manager has no root to copy, and an empty key list
			// leaves the collection unchanged.
			foreach (var key in keys) tools.AddTool(key);
		}

		#endregion
	}
}
