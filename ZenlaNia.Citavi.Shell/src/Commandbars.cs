/*
 * Wraps Infragistics UltraToolbar objects in one Commandbar subclass per window, so callers reach
 * a window's toolbar and its drop-down menus through typed ids instead of tool key strings. Each
 * constructor is internal and hands its toolbar to the Commandbar base, whose Toolbar property the
 * menu lookups read. Classes with menus expose GetCommandbarMenu, which maps a window-specific
 * enum value to a fixed key in Toolbar.Tools, checks that key with Exists before indexing, casts
 * the tool to PopupMenuTool with as, and passes the result, which may be null, to
 * CommandbarMenu.Create. Ids with no case skip Create and return null. Form classes without menus
 * add nothing beyond their own type.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>A toolbar of the CategoryList window with its menus.</summary>
	public class CategoryListCommandbar : Commandbar
	{
		/// <summary>
		/// Internal, so only code in this assembly can build one; the toolbar goes to the base
		/// constructor unchanged, and every Toolbar read below depends on it.
		/// </summary>
		internal CategoryListCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(CategoryListCommandbarMenuId id)
		{
			// Only the Tools id has a case here; any other value, including an int cast to the
			// enum, falls through to the final return null.
			switch (id)
			{
				case CategoryListCommandbarMenuId.Tools:
					// Exists guards the indexer so it is only reached for a key the collection
					// holds; the as cast yields null when the tool under that key is not a
					// PopupMenuTool, so Create can receive null in two ways.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ToolsMenu") ? Toolbar.Tools["ToolsMenu"] as PopupMenuTool : null);
			}

			// Reached for ids without a case; null comes back here without calling
			// CommandbarMenu.Create, so callers must check for null whatever Create returns for a
			// null tool.
			return null;
		}
	}

	/// <summary>A toolbar of the GroupForm window.</summary>
	public class GroupFormCommandbar : Commandbar
	{
		/// <summary>
		/// Has no menu lookup; the separate type only lets callers tell this window's toolbar apart
		/// from the others.
		/// </summary>
		internal GroupFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
	}

	/// <summary>A toolbar of the GroupList window with its menus.</summary>
	public class GroupListCommandbar : Commandbar
	{
		/// <summary>
		/// Same pattern as the other list windows: the toolbar is passed to the base, which
		/// GetCommandbarMenu reads through Toolbar.
		/// </summary>
		internal GroupListCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(GroupListCommandbarMenuId id)
		{
			// Five cases, one per menu; the enum value picks the tool key, and a value without a
			// case reaches return null.
			switch (id)
			{
				case GroupListCommandbarMenuId.File:
					// The key string appears twice, in Exists and in the indexer; renaming a tool
					// in the toolbar setup means changing both, or Exists fails and the case
					// yields a null tool.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case GroupListCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case GroupListCommandbarMenuId.Groups:
					// GroupsMenu is the only key specific to this window; File, Edit, Window and
					// Help use the same keys as the other list toolbars.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("GroupsMenu") ? Toolbar.Tools["GroupsMenu"] as PopupMenuTool : null);
				case GroupListCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
				case GroupListCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
			}

			// Reached only for ids outside the five cases, returning null without going through
			// CommandbarMenu.Create.
			return null;
		}
	}

	/// <summary>A toolbar of the KeywordForm window.</summary>
	public class KeywordFormCommandbar : Commandbar
	{
		/// <summary>
		/// No menu lookup is defined; the class only wraps the toolbar it is given.
		/// </summary>
		internal KeywordFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
	}

	/// <summary>A toolbar of the KeywordList window with its menus.</summary>
	public class KeywordListCommandbar : Commandbar
	{
		/// <summary>
		/// Passes the toolbar to the base; GetCommandbarMenu below depends on Toolbar being the one
		/// handed in here.
		/// </summary>
		internal KeywordListCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(KeywordListCommandbarMenuId id)
		{
			// Each case tests Exists before indexing, so a toolbar lacking a menu gives a null
			// tool to Create rather than an indexer lookup of a missing key.
			switch (id)
			{
				case KeywordListCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case KeywordListCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case KeywordListCommandbarMenuId.Keywords:
					// KeywordsMenu is the window-specific key; the other four cases share key
					// strings with the other list toolbars.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("KeywordsMenu") ? Toolbar.Tools["KeywordsMenu"] as PopupMenuTool : null);
				case KeywordListCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
				case KeywordListCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
			}

			// Ids without a case end here with null, skipping CommandbarMenu.Create.
			return null;
		}
	}

	/// <summary>A toolbar of the KnowledgeItemFileForm window with its menus.</summary>
	public class KnowledgeItemFileFormCommandbar : Commandbar
	{
		/// <summary>
		/// Internal constructor; the toolbar is kept by the base for the lookups in
		/// GetCommandbarMenu.
		/// </summary>
		internal KnowledgeItemFileFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(KnowledgeItemFileFormCommandbarMenuId id)
		{
			// Case order does not matter in a switch: Window follows Help here, and each id maps
			// to its own key independently.
			switch (id)
			{
				case KnowledgeItemFileFormCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case KnowledgeItemFileFormCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case KnowledgeItemFileFormCommandbarMenuId.NewKnowledgeItem:
					// Key NewKnowledgeItemMenu is also used by KnowledgeItemTextFormCommandbar, so
					// both windows look up the same tool name in their own toolbars.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("NewKnowledgeItemMenu") ? Toolbar.Tools["NewKnowledgeItemMenu"] as PopupMenuTool : null);
				case KnowledgeItemFileFormCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
				case KnowledgeItemFileFormCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
			}

			// Reached for id values without a case; returns null directly.
			return null;
		}
	}

	/// <summary>A toolbar of the KnowledgeItemTextForm window with its menus.</summary>
	public class KnowledgeItemTextFormCommandbar : Commandbar
	{
		/// <summary>
		/// Wraps the text window's toolbar; this class has the most menu cases in the file.
		/// </summary>
		internal KnowledgeItemTextFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(KnowledgeItemTextFormCommandbarMenuId id)
		{
			// Fifteen cases; keys mostly follow the id name plus Menu, with the exceptions noted
			// below, so a new id needs its exact toolbar key rather than a guessed one.
			switch (id)
			{
				case KnowledgeItemTextFormCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.Format:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FormatMenu") ? Toolbar.Tools["FormatMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.FormatParagraphFlow:
					// This key has no Menu suffix, unlike most; the Exists check and indexer both
					// use FormatParagraphFlow exactly.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FormatParagraphFlow") ? Toolbar.Tools["FormatParagraphFlow"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.FormatTextColor:
					// FormatTextColor also lacks the Menu suffix; an id whose key is spelled
					// differently from the toolbar setup yields a null tool.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FormatTextColor") ? Toolbar.Tools["FormatTextColor"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.NewKnowledgeItem:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("NewKnowledgeItemMenu") ? Toolbar.Tools["NewKnowledgeItemMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.SpecialChars:
					// SpecialChars is another key without the Menu suffix, matching the same key
					// in RtfFormCommandbar.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("SpecialChars") ? Toolbar.Tools["SpecialChars"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.SpellCheck:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("SpellCheckMenu") ? Toolbar.Tools["SpellCheckMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.Table:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("TableMenu") ? Toolbar.Tools["TableMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.TableInsert:
					// The Table submenus have their own keys (TableInsertMenu, TableDeleteMenu,
					// TableSelectMenu), each looked up directly in Toolbar.Tools rather than
					// through TableMenu.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("TableInsertMenu") ? Toolbar.Tools["TableInsertMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.TableDelete:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("TableDeleteMenu") ? Toolbar.Tools["TableDeleteMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.TableSelect:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("TableSelectMenu") ? Toolbar.Tools["TableSelectMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.View:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ViewMenu") ? Toolbar.Tools["ViewMenu"] as PopupMenuTool : null);
				case KnowledgeItemTextFormCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
			}

			// Any id value without one of the fifteen cases returns null here.
			return null;
		}
	}

	/// <summary>A toolbar of the LibraryForm window.</summary>
	public class LibraryFormCommandbar : Commandbar
	{
		/// <summary>
		/// No GetCommandbarMenu here; the class exists as a distinct wrapper type for this window's
		/// toolbar.
		/// </summary>
		internal LibraryFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
	}

	/// <summary>A toolbar of the LibraryList window with its menus.</summary>
	public class LibraryListCommandbar : Commandbar
	{
		/// <summary>
		/// The toolbar is passed on to the base; lookups below read it through Toolbar.
		/// </summary>
		internal LibraryListCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(LibraryListCommandbarMenuId id)
		{
			// Same five-case layout as the other list windows, with LibrariesMenu as the
			// window-specific key.
			switch (id)
			{
				case LibraryListCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case LibraryListCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case LibraryListCommandbarMenuId.Libraries:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("LibrariesMenu") ? Toolbar.Tools["LibrariesMenu"] as PopupMenuTool : null);
				case LibraryListCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
				case LibraryListCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
			}

			// Returns null for ids without a case, without calling Create.
			return null;
		}
	}

	/// <summary>A toolbar of the MainFormReferenceEditorElectronicLocations window with its menus.</summary>
	public class MainFormReferenceEditorElectronicLocationsCommandbar : Commandbar
	{
		/// <summary>
		/// Wraps the toolbar of the electronic locations part of the reference editor.
		/// </summary>
		internal MainFormReferenceEditorElectronicLocationsCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(MainFormReferenceEditorElectronicLocationsCommandbarMenuId id)
		{
			// Two cases only; there is no File, Edit, Window or Help lookup for this toolbar.
			switch (id)
			{
				case MainFormReferenceEditorElectronicLocationsCommandbarMenuId.NewLocation:
					// NewLocationMenu is checked with Exists and cast with as, so a missing tool
					// or one of another type gives Create a null tool.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("NewLocationMenu") ? Toolbar.Tools["NewLocationMenu"] as PopupMenuTool : null);
				case MainFormReferenceEditorElectronicLocationsCommandbarMenuId.Tools:
					// ToolsMenu is the same key used by CategoryListCommandbar; each class
					// searches only its own Toolbar.Tools.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ToolsMenu") ? Toolbar.Tools["ToolsMenu"] as PopupMenuTool : null);
			}

			// Any id besides the two cases returns null here.
			return null;
		}
	}

	/// <summary>A toolbar of the PeriodicalList window with its menus.</summary>
	public class PeriodicalListCommandbar : Commandbar
	{
		/// <summary>
		/// Internal constructor; the toolbar goes to the base for the lookups below.
		/// </summary>
		internal PeriodicalListCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(PeriodicalListCommandbarMenuId id)
		{
			// Five cases; PeriodicalsMenu is the key specific to this window, the rest match the
			// other list toolbars.
			switch (id)
			{
				case PeriodicalListCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case PeriodicalListCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case PeriodicalListCommandbarMenuId.Periodicals:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("PeriodicalsMenu") ? Toolbar.Tools["PeriodicalsMenu"] as PopupMenuTool : null);
				case PeriodicalListCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
				case PeriodicalListCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
			}

			// Ids without a case return null directly.
			return null;
		}
	}

	/// <summary>A toolbar of the PersonList window with its menus.</summary>
	public class PersonListCommandbar : Commandbar
	{
		/// <summary>
		/// Wraps the toolbar of the person list window; the base keeps it for Toolbar reads.
		/// </summary>
		internal PersonListCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(PersonListCommandbarMenuId id)
		{
			// Five cases following the shared list layout, with PersonsMenu as the window-specific
			// key.
			switch (id)
			{
				case PersonListCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case PersonListCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case PersonListCommandbarMenuId.Persons:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("PersonsMenu") ? Toolbar.Tools["PersonsMenu"] as PopupMenuTool : null);
				case PersonListCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
				case PersonListCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
			}

			// Null for any id value without a case.
			return null;
		}
	}

	/// <summary>A toolbar of the PublicationAssistant window with its menus.</summary>
	public class PublicationAssistantCommandbar : Commandbar
	{
		/// <summary>
		/// Internal constructor; the toolbar given here is the one every case below searches.
		/// </summary>
		internal PublicationAssistantCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(PublicationAssistantCommandbarMenuId id)
		{
			// Seven cases; Placeholders, KnowledgeItems and Citation are specific to this window,
			// while File, View, Window and Help reuse common keys.
			switch (id)
			{
				case PublicationAssistantCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case PublicationAssistantCommandbarMenuId.View:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ViewMenu") ? Toolbar.Tools["ViewMenu"] as PopupMenuTool : null);
				case PublicationAssistantCommandbarMenuId.Placeholders:
					// As in every case, the key is written twice; both copies must match the tool
					// key in the toolbar setup.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("PlaceholdersMenu") ? Toolbar.Tools["PlaceholdersMenu"] as PopupMenuTool : null);
				case PublicationAssistantCommandbarMenuId.KnowledgeItems:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("KnowledgeItemsMenu") ? Toolbar.Tools["KnowledgeItemsMenu"] as PopupMenuTool : null);
				case PublicationAssistantCommandbarMenuId.Citation:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("CitationMenu") ? Toolbar.Tools["CitationMenu"] as PopupMenuTool : null);
				case PublicationAssistantCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
				case PublicationAssistantCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
			}

			// Reached only for ids outside the seven cases.
			return null;
		}
	}

	/// <summary>A toolbar of the PublisherForm window.</summary>
	public class PublisherFormCommandbar : Commandbar
	{
		/// <summary>
		/// Has no menu lookup; it only wraps the toolbar.
		/// </summary>
		internal PublisherFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
	}

	/// <summary>A toolbar of the PublisherList window with its menus.</summary>
	public class PublisherListCommandbar : Commandbar
	{
		/// <summary>
		/// The toolbar is handed to the base unchanged.
		/// </summary>
		internal PublisherListCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(PublisherListCommandbarMenuId id)
		{
			// Five cases; PublishersMenu is the window-specific key.
			switch (id)
			{
				case PublisherListCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case PublisherListCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case PublisherListCommandbarMenuId.Publishers:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("PublishersMenu") ? Toolbar.Tools["PublishersMenu"] as PopupMenuTool : null);
				case PublisherListCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
				case PublisherListCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
			}

			// Ids without a case return null without calling Create.
			return null;
		}
	}

	/// <summary>A toolbar of the ReferenceGridForm window with its menus.</summary>
	public class ReferenceGridFormCommandbar : Commandbar
	{
		/// <summary>
		/// Wraps the reference grid's toolbar, which has the second largest set of menu cases here.
		/// </summary>
		internal ReferenceGridFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(ReferenceGridFormCommandbarMenuId id)
		{
			// Fifteen cases, listed mostly in alphabetical order of id, not in toolbar order; the
			// order has no effect on which key is looked up.
			switch (id)
			{
				case ReferenceGridFormCommandbarMenuId.BatchModify:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("BatchModifyMenu") ? Toolbar.Tools["BatchModifyMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.Citation:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("CitationMenu") ? Toolbar.Tools["CitationMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.CitationStyles:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("CitationStylesMenu") ? Toolbar.Tools["CitationStylesMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.ExportReferences:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ExportReferencesMenu") ? Toolbar.Tools["ExportReferencesMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.Filter:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FilterMenu") ? Toolbar.Tools["FilterMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.Label1:
					// Label1 and Label2 map to two separate keys, Label1Menu and Label2Menu, so
					// each label menu is looked up on its own.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("Label1Menu") ? Toolbar.Tools["Label1Menu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.Label2:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("Label2Menu") ? Toolbar.Tools["Label2Menu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.Lists:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ListsMenu") ? Toolbar.Tools["ListsMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.Print:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("PrintMenu") ? Toolbar.Tools["PrintMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.References:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ReferencesMenu") ? Toolbar.Tools["ReferencesMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.View:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ViewMenu") ? Toolbar.Tools["ViewMenu"] as PopupMenuTool : null);
				case ReferenceGridFormCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
			}

			// Returns null for any id value not covered by the fifteen cases.
			return null;
		}
	}

	/// <summary>A toolbar of the RtfForm window with its menus.</summary>
	public class RtfFormCommandbar : Commandbar
	{
		/// <summary>
		/// Wraps the rich text window's toolbar; its menu keys match those of
		/// KnowledgeItemTextFormCommandbar except that it has no NewKnowledgeItem case.
		/// </summary>
		internal RtfFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(RtfFormCommandbarMenuId id)
		{
			// Fourteen cases; keys without the Menu suffix (FormatParagraphFlow, FormatTextColor,
			// SpecialChars) must be kept as written.
			switch (id)
			{
				case RtfFormCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.Format:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FormatMenu") ? Toolbar.Tools["FormatMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.FormatParagraphFlow:
					// Same key as in the knowledge item text window, so both toolbars must define
					// a tool named FormatParagraphFlow for this case to find one.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FormatParagraphFlow") ? Toolbar.Tools["FormatParagraphFlow"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.FormatTextColor:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FormatTextColor") ? Toolbar.Tools["FormatTextColor"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.SpecialChars:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("SpecialChars") ? Toolbar.Tools["SpecialChars"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.SpellCheck:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("SpellCheckMenu") ? Toolbar.Tools["SpellCheckMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.Table:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("TableMenu") ? Toolbar.Tools["TableMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.TableInsert:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("TableInsertMenu") ? Toolbar.Tools["TableInsertMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.TableDelete:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("TableDeleteMenu") ? Toolbar.Tools["TableDeleteMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.TableSelect:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("TableSelectMenu") ? Toolbar.Tools["TableSelectMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.View:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ViewMenu") ? Toolbar.Tools["ViewMenu"] as PopupMenuTool : null);
				case RtfFormCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
			}

			// Any id value without a case reaches this line and returns null.
			return null;
		}
	}

	/// <summary>A toolbar of the SeriesTitleForm window.</summary>
	public class SeriesTitleFormCommandbar : Commandbar
	{
		/// <summary>
		/// No menu lookup; the class only distinguishes this window's toolbar by type.
		/// </summary>
		internal SeriesTitleFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
	}

	/// <summary>A toolbar of the SeriesTitleList window with its menus.</summary>
	public class SeriesTitleListCommandbar : Commandbar
	{
		/// <summary>
		/// The toolbar is passed to the base, and GetCommandbarMenu reads it through Toolbar.
		/// </summary>
		internal SeriesTitleListCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(SeriesTitleListCommandbarMenuId id)
		{
			// Five cases, following the same layout as the other list toolbars.
			switch (id)
			{
				case SeriesTitleListCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FileMenu") ? Toolbar.Tools["FileMenu"] as PopupMenuTool : null);
				case SeriesTitleListCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("EditMenu") ? Toolbar.Tools["EditMenu"] as PopupMenuTool : null);
				case SeriesTitleListCommandbarMenuId.SeriesTitles:
					// SeriesTitlesMenu is the only key specific to this window.
					return CommandbarMenu.Create(Toolbar.Tools.Exists("SeriesTitlesMenu") ? Toolbar.Tools["SeriesTitlesMenu"] as PopupMenuTool : null);
				case SeriesTitleListCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("WindowMenu") ? Toolbar.Tools["WindowMenu"] as PopupMenuTool : null);
				case SeriesTitleListCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("HelpMenu") ? Toolbar.Tools["HelpMenu"] as PopupMenuTool : null);
			}

			// Ids without a case return null here, as in every lookup in this file.
			return null;
		}
	}
}
