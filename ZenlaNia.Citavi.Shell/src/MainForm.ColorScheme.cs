/*
 * Recolours the main project window's toolbars, splitters, status bar, explorer bar and embedded
 * editors, grids, trees and repeaters from one colour scheme, as the MainForm override of
 * ChangeColorScheme. The parameter's Light, Middle, Dark and DarkDark shades are pushed into
 * Infragistics appearance objects, or handed to child controls through their own ChangeColorScheme
 * method or ColorScheme property. Parts built on demand (reference editor filter tabs, knowledge
 * organizer, task planner) are only touched once their initialized flag is set. The base
 * implementation runs near the end, and one knowledge organizer setting is applied after it.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ZenlaNia.Azure;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Epub;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using Button = Infragistics.Win.Misc.UltraButton;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Methods

		/// <summary>
		/// Applies the given scheme to every themed part of this form and then defers to the base
		/// class; one grid property is set again once that call returns.
		/// </summary>
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			// Before the project is initialized nothing is recoloured and the base call is skipped
			// too, so the controls keep whatever colours they already had.
			if (!IsProjectInitialized)
				return;

			#region Variables

			// The second gradient colour of each pressed, hot-tracked or selected appearance below
			// comes from this local, which reads the same DarkDark property as BackColor, so both
			// gradient ends get the same colour.
			var colorSchemeDarkDark = colorScheme.DarkDark;
			#endregion Variables

			#region Workspace Toolbars Manager

			// The workspace toolbar background is a fixed light grey with no gradient, so it looks
			// the same under every scheme.
			workspaceTBM.Appearance.BackColor = Color.FromArgb(240, 241, 242);
			workspaceTBM.Appearance.BackGradientStyle = GradientStyle.None;

			// The menu bar follows the Windows system colours rather than the scheme, so a scheme
			// change leaves its look as the system defines it.
			var menuToolbar = MainTBM.Toolbars["Menu"];

			menuToolbar.Settings.Appearance.BackColor           = SystemColors.Control;
			menuToolbar.Settings.Appearance.BackGradientStyle   = GradientStyle.None;
			menuToolbar.Settings.Appearance.ForeColor           = SystemColors.ControlText;
			menuToolbar.Settings.HotTrackAppearance.BackColor   = SystemColors.ControlLight;
			menuToolbar.Settings.HotTrackAppearance.BackGradientStyle = GradientStyle.None;
			menuToolbar.Settings.HotTrackAppearance.BorderColor = SystemColors.ControlDark;
			menuToolbar.Settings.HotTrackAppearance.ForeColor = SystemColors.ControlText;

			// Pressed and hot-tracked buttons on both toolbar managers use the darkest shade with
			// white text, the same pairing used for selected items throughout this method.
			workspaceTBM.ToolbarSettings.PressedAppearance.BackColor = colorScheme.DarkDark;
			workspaceTBM.ToolbarSettings.PressedAppearance.BackColor2 = colorSchemeDarkDark;
			workspaceTBM.ToolbarSettings.PressedAppearance.BorderColor = colorScheme.DarkDark;
			workspaceTBM.ToolbarSettings.PressedAppearance.ForeColor = Color.White;

			workspaceTBM.ToolbarSettings.HotTrackAppearance.BackColor = colorScheme.DarkDark;
			workspaceTBM.ToolbarSettings.HotTrackAppearance.BackColor2 = colorSchemeDarkDark;
			workspaceTBM.ToolbarSettings.HotTrackAppearance.BorderColor = colorScheme.DarkDark;
			workspaceTBM.ToolbarSettings.HotTrackAppearance.ForeColor = Color.White;

			MainTBM.ToolbarSettings.PressedAppearance.BackColor = colorScheme.DarkDark;
			MainTBM.ToolbarSettings.PressedAppearance.BackColor2 = colorSchemeDarkDark;
			MainTBM.ToolbarSettings.PressedAppearance.BorderColor = colorScheme.DarkDark;
			MainTBM.ToolbarSettings.PressedAppearance.ForeColor = Color.White;

			MainTBM.ToolbarSettings.HotTrackAppearance.BackColor = colorScheme.DarkDark;
			MainTBM.ToolbarSettings.HotTrackAppearance.BackColor2 = colorSchemeDarkDark;
			MainTBM.ToolbarSettings.HotTrackAppearance.BorderColor = colorScheme.DarkDark;
			MainTBM.ToolbarSettings.HotTrackAppearance.ForeColor = Color.White;

			// The cast expects the workspace toolbars manager's draw filter to be the
			// MainFormWorkspaceToolbarDrawFilter; it keeps its own reference to the scheme for the
			// painting it does.
			var workspaceDrawFilter = (MainFormWorkspaceToolbarDrawFilter)workspaceTBM.DrawFilter;
			workspaceDrawFilter.ColorScheme = colorScheme;
			#endregion Workspace Toolbars Manager

			#region Main Splitters
			// The splitters take the whole scheme object and pick their own shades from it.
			leftSplitter.ColorScheme = colorScheme;
			rightSplitter.ColorScheme = colorScheme;
			#endregion Main Splitters

			#region Status Bar

			// Both status bar panels are looked up by key, and each gets the darkest shade with
			// white text.
			statusBar.Panels["ModificationInfo"].Appearance.BackColor = colorScheme.DarkDark;
			statusBar.Panels["ModificationInfo"].Appearance.ForeColor = Color.White;
			statusBar.Panels["CloudUsersInfo"].Appearance.BackColor = colorScheme.DarkDark;
			statusBar.Panels["CloudUsersInfo"].Appearance.ForeColor = Color.White;
			#endregion Status Bar

			#region Main Explorer Bar
			// The current IsUpdating state is recorded so that this method only opens and closes
			// an update batch it started itself, leaving an update begun by a caller open for that
			// caller to end.
			var suspended = mainExplorerBar.IsUpdating;
			try
			{
				// Grouping the explorer bar changes between BeginUpdate and EndUpdate lets the bar
				// repaint once at the end instead of after every appearance property.
				if (!suspended)
					mainExplorerBar.BeginUpdate();

				// The bar body, navigation splitter and overflow button area share the lightest
				// shade; the splitter's gradient is turned off so it shows as a flat colour.
				mainExplorerBar.Appearance.BackColor = colorScheme.Light;
				mainExplorerBar.NavigationSplitterAppearance.BackColor = colorScheme.Light;
				mainExplorerBar.NavigationSplitterAppearance.BackGradientStyle = GradientStyle.None;
				mainExplorerBar.NavigationOverflowButtonAreaAppearance.BackColor = colorScheme.Light;

				// Small group headers and overflow buttons use a Middle to Dark gradient in their
				// normal state.
				mainExplorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.BackColor = colorScheme.Middle;
				mainExplorerBar.GroupSettings.AppearancesSmall.HeaderAppearance.BackColor2 = colorScheme.Dark;

				mainExplorerBar.GroupSettings.AppearancesSmall.NavigationOverflowButtonAppearance.BackColor = colorScheme.Middle;
				mainExplorerBar.GroupSettings.AppearancesSmall.NavigationOverflowButtonAppearance.BackColor2 = colorScheme.Dark;

				// This local also reads DarkDark, so the hot-track appearances below, which mix
				// colorSchemeDarkDark and this value, get the same colour at both ends of their
				// gradient.
				var colorSchemeDarkDarkDark = colorScheme.DarkDark;

				// Selected headers and selected overflow buttons get the darkest shade.
				mainExplorerBar.GroupSettings.AppearancesSmall.SelectedHeaderAppearance.BackColor = colorScheme.DarkDark;
				mainExplorerBar.GroupSettings.AppearancesSmall.SelectedHeaderAppearance.BackColor2 = colorSchemeDarkDark;

				mainExplorerBar.GroupSettings.AppearancesSmall.NavigationOverflowButtonSelectedAppearance.BackColor = colorScheme.DarkDark;
				mainExplorerBar.GroupSettings.AppearancesSmall.NavigationOverflowButtonSelectedAppearance.BackColor2 = colorSchemeDarkDark;

				// Hot-tracked headers and overflow buttons are set from the two DarkDark locals.
				mainExplorerBar.GroupSettings.AppearancesSmall.HeaderHotTrackAppearance.BackColor = colorSchemeDarkDark;
				mainExplorerBar.GroupSettings.AppearancesSmall.HeaderHotTrackAppearance.BackColor2 = colorSchemeDarkDarkDark;

				mainExplorerBar.GroupSettings.AppearancesSmall.NavigationOverflowButtonHotTrackAppearance.BackColor = colorSchemeDarkDark;
				mainExplorerBar.GroupSettings.AppearancesSmall.NavigationOverflowButtonHotTrackAppearance.BackColor2 = colorSchemeDarkDarkDark;

				// The collapsed navigation pane area follows the normal Middle shade, stepping to
				// Dark when the pointer is over it.
				mainExplorerBar.GroupSettings.AppearancesSmall.NavigationPaneCollapsedGroupAreaAppearance.BackColor = colorScheme.Middle;
				mainExplorerBar.GroupSettings.AppearancesSmall.NavigationPaneCollapsedGroupAreaHotTrackAppearance.BackColor = colorScheme.Dark;

				// The filter menu icon column is set inside the update batch too, although it
				// belongs to a different toolbars manager than the explorer bar.
				ReferenceEditorFilterTBM.MenuSettings.IconAreaAppearance.BackColor = colorScheme.Middle;
			}
			finally
			{
				// EndUpdate sits in finally so the explorer bar is released from updating even if
				// an assignment above throws, but only when this method began the update.
				if (!suspended) mainExplorerBar.EndUpdate();
			}
			#endregion Main Explorer Bar

			#region Center Panel
			// The center panel takes the whole scheme and applies its own colours.
			centerPanel.ColorScheme = colorScheme;
			#endregion Center Panel

			#region Reference Editor
			// The navigation split container's divider uses the Dark shade.
			referenceEditorNavigationSplitContainer.SplitterColor = colorScheme.Dark;

			// The category, keyword, group and import group filter controls are only recoloured
			// once the filter tabs have been set up; before that this whole block is skipped.
			if (_referenceEditorFilterTabsInitialized)
			{
				//  Categories
				referenceEditorCategoriesPanel.BackColor = ColorScheme.Light;
				referenceEditorCategoriesTopTree.Appearance.BackColor = colorScheme.Light;
				referenceEditorCategoriesTopTree.Override.SelectedNodeAppearance.BackColor = colorScheme.Dark;
				referenceEditorCategoriesEditor.ChangeColorScheme(colorScheme);
				referenceEditorCategoriesEditor.BackColor = colorScheme.Light;
				//  Keyowrds
				referenceEditorKeywordsPanel.BackColor = ColorScheme.Light;
				referenceEditorKeywordsTopGrid.ChangeColorScheme(colorScheme);
				referenceEditorKeywordsTopGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				referenceEditorKeywordsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;
				referenceEditorKeywordsGrid.ChangeColorScheme(colorScheme);
				referenceEditorKeywordsGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				referenceEditorKeywordsGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;
				//  Groups
				referenceEditorGroupsPanel.BackColor = ColorScheme.Light;
				referenceEditorGroupsTopGrid.ChangeColorScheme(colorScheme);
				referenceEditorGroupsTopGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				referenceEditorGroupsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;
				referenceEditorGroupsGrid.ChangeColorScheme(colorScheme);
				referenceEditorGroupsGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				referenceEditorGroupsGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;

				//  Import Groups
				referenceEditorImportGroupsPanel.BackColor = ColorScheme.Light;
				referenceEditorImportGroupsTopGrid.ChangeColorScheme(colorScheme);
				referenceEditorImportGroupsTopGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				referenceEditorImportGroupsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;
				referenceEditorImportGroupsGrid.ChangeColorScheme(colorScheme);
				referenceEditorImportGroupsGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				referenceEditorImportGroupsGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;

				// Only the toolbar button for the active filter tab is given the selected look; if
				// the active tab matches none of the four values, no button is highlighted here,
				// and the buttons of inactive tabs are left as they are.
				if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories)
				{
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor   = colorScheme.DarkDark;
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2  = colorSchemeDarkDark;
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor   = Color.White;

					// After the colours, the icon of the active filter tab's button is refreshed
					// through ApplyReferenceEditorFilterTabIcon with that tool's key.
					ApplyReferenceEditorFilterTabIcon("ShowReferenceEditorCategories");
				}
				else if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords)
				{
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;

					ApplyReferenceEditorFilterTabIcon("ShowReferenceEditorKeywords");
				}
				else if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Groups)
				{
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;

					ApplyReferenceEditorFilterTabIcon("ShowReferenceEditorGroups");
				}
				else if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.ImportGroups)
				{
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
					ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;

					ApplyReferenceEditorFilterTabIcon("ShowReferenceEditorImportGroups");
				}
			}
			// The white hot-track icons for the filter buttons are assigned whether or not the
			// filter tabs are initialized, because they sit on a different toolbars manager than
			// the tab highlight above.
			ReferenceEditorFilterTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Properties.Resources.CategoryFilterExpand_White;
			ReferenceEditorFilterTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Properties.Resources.KeywordFilterExpand_White;
			ReferenceEditorFilterTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Properties.Resources.GroupFilter_White;
			ReferenceEditorFilterTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Properties.Resources.ImportFilter_White;
			ReferenceEditorFilterTBM.Tools["ShowReferenceEditorExplorerBar"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Properties.Resources.CollapseRight_White;

			#region Reference Editor Active Reference Distance Label
			// The panel behind the active reference distance label uses the Middle shade.
			referenceEditorActiveReferenceDistancePanel.BackColor = colorScheme.Middle;
			#endregion Reference Editor Active Reference Distance Label

			#region Reference Editor Reference List
			// The reference list grid first applies the scheme itself; the selected-row colours
			// are assigned after that call, so they are the values left in place once this method
			// finishes.
			referenceEditorNavigationGrid.ChangeColorScheme(colorScheme);
			referenceEditorNavigationGrid.DisplayLayout.DefaultSelectedBackColor = colorScheme.DarkDark;
			referenceEditorNavigationGrid.DisplayLayout.DefaultSelectedForeColor = Color.White;
			#endregion Reference Editor Reference List

			#region Reference Editor Tab Control
			// The tab control, the overview repeater and the content and context containers below
			// receive the scheme and choose their own shades from it.
			referenceEditorTabControl.ChangeColorScheme(colorScheme);
			#endregion Reference Editor Tab Control

			#region Overview
			overviewSmartRepeater.ChangeColorScheme(colorScheme);
			#endregion Overview

			#region Content
			// The split containers take the scheme through a property, while the smart repeaters
			// take it through a ChangeColorScheme call.
			contentSplitContainer.ColorScheme = colorScheme;
			#endregion Content

			#region Context
			contextSplitContainer.ColorScheme = colorScheme;
			entityLinksSplitContainer.ColorScheme = colorScheme;
			entityLinksTextLinksSplitContainer.ColorScheme = colorScheme;
			keywordsCategoriesSplitContainer.ColorScheme = colorScheme;
			tableOfContentsEvaluationSplitContainer.ColorScheme = colorScheme;
			tasksAndLocationsSplitContainer.ColorScheme = colorScheme;
			// Each context repeater is recoloured separately; there is no shared parent call that
			// reaches them.
			uriLocationsSmartRepeater.ChangeColorScheme(colorScheme);
			targetEntityLinksSmartRepeater.ChangeColorScheme(colorScheme);
			sourceEntityLinksSmartRepeater.ChangeColorScheme(colorScheme);
			quotationSmartRepeater.ChangeColorScheme(colorScheme);
			tasksSmartRepeater.ChangeColorScheme(colorScheme);
			locationsSmartRepeater.ChangeColorScheme(colorScheme);
			#endregion Context
			#endregion Reference Editor

			#region Right pane
			// The right pane panel takes the whole scheme, and the two buttons below mark which
			// right pane tab is showing.
			rightPanePanel.ColorScheme = colorScheme;

			// With quick help active, its button is highlighted and given the white help icon,
			// which stands out on the dark background.
			if (ActiveRightPaneTab == RightPaneTab.QuickHelp)
			{
				RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
				RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
				RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;
				RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Help_White;
			}
			else
			{
				// Any other right pane tab is treated as preview: the preview button is
				// highlighted and the quick help button's icon goes back to its normal version.
				RightPaneTBM.Tools["ShowPreview"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
				RightPaneTBM.Tools["ShowPreview"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
				RightPaneTBM.Tools["ShowPreview"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;
				RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Help;
			}
			// The white help icon is used on hover in both cases, because hot-tracking also paints
			// the button dark.
			RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Properties.Resources.Help_White;

			// The preview info tool is cast to TextBoxTool so that its edit area, as well as the
			// surrounding tool, can be given the Dark shade.
			var previewInfo = (TextBoxTool)RightPaneTBM.Tools["PreviewInfo"];
			previewInfo.SharedProps.AppearancesSmall.Appearance.BackColor = colorScheme.Dark;
			previewInfo.EditAppearance.BackColor = colorScheme.Dark;

			#region Quick Help
			// The quick help box and the preview control each apply the scheme themselves.
			helpBox.ChangeColorScheme(colorScheme);
			#endregion Quick Help

			#region Preview
			PreviewControl.ChangeColorScheme(colorScheme);
			#endregion Preview
			#endregion Right pane

			#region Tool Window
			// The standard toolbar of the quick help tool window gets the flat Light shade.
			QuickHelpTBM.Toolbars["Standard"].Settings.Appearance.BackColor = colorScheme.Light;
			QuickHelpTBM.Toolbars["Standard"].Settings.Appearance.BackGradientStyle = GradientStyle.None;
			#endregion Tool Window

			#region Knowledge Organizer
			// The knowledge organizer controls are only recoloured after that view has been
			// initialized.
			if (_knowledgeOrganizerInitialized)
			{
				#region Explorer Bar
				// As for the reference editor, only the active filter tab's button is highlighted;
				// the last branch covers every value other than Categories and Keywords.
				if (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories)
				{
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;

					ApplyKnowledgeOrganizerFilterTabIcon("ShowKnowledgeOrganizerCategories");
				}
				else if (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords)
				{
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;

					ApplyKnowledgeOrganizerFilterTabIcon("ShowKnowledgeOrganizerKeywords");

					// This image assignment follows ApplyKnowledgeOrganizerFilterTabIcon, so the
					// white keyword icon is the image left in AppearanceOnToolbar whatever that
					// call set.
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = Properties.Resources.KeywordFilter_White;
				}
				else
				{
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;

					ApplyKnowledgeOrganizerFilterTabIcon("ShowKnowledgeOrganizerGroups");

					// The same order holds for groups: the white group icon assigned here replaces
					// any image ApplyKnowledgeOrganizerFilterTabIcon put on AppearanceOnToolbar.
					KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = Properties.Resources.GroupFilter_White;
				}

				// Hover images for all three filter buttons are white versions, matching the dark
				// hot-track background.
				KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Properties.Resources.CategoryFilter_White;
				KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Properties.Resources.KeywordFilter_White;
				KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Properties.Resources.GroupFilter_White;
				#endregion Explorer Bar

				//  Categories
				knowledgeOrganizerCategoriesPanel.BackColor = ColorScheme.Light;
				// The category tree uses the Light shade for its background and Dark for the
				// selected node, and the category editor applies the scheme before its own
				// background is set to Light.
				knowledgeOrganizerCategoriesTopTree.Appearance.BackColor = colorScheme.Light;
				knowledgeOrganizerCategoriesTopTree.Override.SelectedNodeAppearance.BackColor = colorScheme.Dark;
				knowledgeOrganizerCategoriesEditor.ChangeColorScheme(colorScheme);
				knowledgeOrganizerCategoriesEditor.BackColor = colorScheme.Light;
				//  Keyowrds
				knowledgeOrganizerKeywordsPanel.BackColor = ColorScheme.Light;
				// Each keyword and group grid applies the scheme first and then has its layout and
				// cell backgrounds set to Light, so those two values are the ones left in place.
				knowledgeOrganizerKeywordsTopGrid.ChangeColorScheme(colorScheme);
				knowledgeOrganizerKeywordsTopGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				knowledgeOrganizerKeywordsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;
				knowledgeOrganizerKeywordsGrid.ChangeColorScheme(colorScheme);
				knowledgeOrganizerKeywordsGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				knowledgeOrganizerKeywordsGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;
				//  Groups
				knowledgeOrganizerGroupsPanel.BackColor = ColorScheme.Light;
				knowledgeOrganizerGroupsTopGridPanel.BackColor = ColorScheme.Light;
				knowledgeOrganizerGroupsTopGrid.ChangeColorScheme(colorScheme);
				knowledgeOrganizerGroupsTopGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				knowledgeOrganizerGroupsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;
				knowledgeOrganizerGroupsGrid.ChangeColorScheme(colorScheme);
				knowledgeOrganizerGroupsGrid.DisplayLayout.Appearance.BackColor = colorScheme.Light;
				knowledgeOrganizerGroupsGrid.DisplayLayout.Override.CellAppearance.BackColor = colorScheme.Light;

				// The main knowledge organizer grid only gets the scheme call here; its
				// selected-row colour is set after the base call further down.
				knowledgeOrganizerGrid.ChangeColorScheme(colorScheme);
			}

			// The knowledge items toolbar is recoloured through the shared ToolbarsManager helper
			// even when the knowledge organizer has not been initialized.
			ZenlaNia.Controls.ToolbarsManager.ChangeColorScheme(KnowledgeOrganizerKnowledgeItemsToolbarsManager.Toolbars["Standard"], colorScheme);
			#endregion Knowledge Organizer

			#region Task Planner
			// Task planner controls are only recoloured once that view has been initialized.
			if (_taskPlannerInitialized)
			{				
				// The quick filter button is highlighted when quick filtering is active; any other
				// filter tab value highlights the advanced selection button. Unlike the other
				// views, no icon method is called here.
				if (ActiveTaskPlannerFilterTab == TaskPlannerFilterTab.QuickFilter)
				{
					TaskPlannerExplorerBarTBM.Tools["ShowQuickTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
					TaskPlannerExplorerBarTBM.Tools["ShowQuickTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
					TaskPlannerExplorerBarTBM.Tools["ShowQuickTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;
				}
				else
				{
					TaskPlannerExplorerBarTBM.Tools["ShowAdvancedTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor = colorScheme.DarkDark;
					TaskPlannerExplorerBarTBM.Tools["ShowAdvancedTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.AppearanceOnToolbar.BackColor2 = colorSchemeDarkDark;
					TaskPlannerExplorerBarTBM.Tools["ShowAdvancedTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.AppearanceOnToolbar.ForeColor = Color.White;
				}

				taskPlannerQuickSelectionPanel.BackColor = ColorScheme.Light;
				taskPlannerAdvancedSelectionPanel.BackColor = ColorScheme.Light;


				// The grid's selected-row colours and header appearance are assigned after its own
				// ChangeColorScheme call, so these values are the ones left in place.
				taskPlannerGrid.ChangeColorScheme(ColorScheme);

				taskPlannerGrid.DisplayLayout.DefaultSelectedBackColor = colorScheme.DarkDark;
				taskPlannerGrid.DisplayLayout.DefaultSelectedForeColor = Color.White;

				// Task planner column headers get a Middle to Dark gradient, the same pairing as
				// the explorer bar group headers.
				taskPlannerGrid.DisplayLayout.Override.HeaderAppearance.BackColor = ColorScheme.Middle;
				taskPlannerGrid.DisplayLayout.Override.HeaderAppearance.BackColor2 = ColorScheme.Dark;
			}
			#endregion Task Planner

			#region Citation Style Editor
			// The citation style editor is reached through Program and is recoloured only when it
			// exists, this form's project shell is the active one and this form is that shell's
			// primary main form, so any other main form leaves the editor's scheme untouched.
			if (Program.CitationStyleEditor != null && this.ProjectShell == Program.ActiveProjectShell && this == this.ProjectShell.PrimaryMainForm)
			{
				Program.CitationStyleEditor.ColorScheme = colorScheme;
			}
			#endregion Citation Style Editor

			// Themed handling shared by project shell forms runs here, after this form's own
			// controls have been updated.
			base.ChangeColorScheme(colorScheme);

			#region Knowledge Organizer after base.ChangeColorScheme            
			// Because this assignment runs after the base call, the knowledge organizer grid keeps
			// Middle as its default selected background even if the base call sets that property.
			if (_knowledgeOrganizerInitialized)
			{
				knowledgeOrganizerGrid.DisplayLayout.DefaultSelectedBackColor = colorScheme.Middle;
			}
			#endregion Knowledge Organizer after base.ChangeColorScheme
		}
		#endregion Methods
	}
}
