/*
 * Switches the Knowledge Organizer filter area between its Categories, Keywords and Groups tabs.
 * The single method records the chosen tab, shows only the matching panel, re-localizes the
 * workspace tools and splitter panes, and restyles the three toolbar buttons so the active one is
 * drawn dark with white text and a white icon. Unless events are suspended, it then resets the
 * filter collection and, for Categories and Keywords, moves focus into the new panel. Finally it
 * refreshes the heading label and writes the tab to the program settings.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  public partial class MainForm : ZenlaNia.Citavi.Shell.ProjectShellForm, ISupportReferenceSelection
  {
    #region Methods

    /// <summary>
    /// A value that matches no case skips the whole switch, but it is still stored in the field,
    /// the heading is refreshed and the value is saved to settings.
    /// </summary>
    private void ChangeActiveKnowledgeOrganizerFilterTab(KnowledgeOrganizerFilterTab value)
    {
      // Assigned before the switch, so the field holds the new tab even when a branch returns
      // early because events are suspended.
      _activeKnowledgeOrganizerFilterTab = value;
      switch (value)
      {
        case KnowledgeOrganizerFilterTab.Categories:

          // Exactly one of the three panels is visible after each branch; each branch sets all
          // three flags so no earlier state can leak through.
          this.knowledgeOrganizerCategoriesPanel.Visible = true;
          this.knowledgeOrganizerKeywordsPanel.Visible = false;
          this.knowledgeOrganizerGroupsPanel.Visible = false;
          this.LocalizeWorkspaceSpecificTools(MainFormWorkspace.KnowledgeOrganizer, KnowledgeOrganizerFilterTab.Categories);
          // The UpdateBlock is disposed when the using block ends, even if one of the tool lookups
          // inside it throws.
          using (new UpdateBlock(KnowledgeOrganizerExplorerBarTBM))
          {
            // Clears the on-toolbar and hot-track styling of the two inactive buttons, so active
            // styling left over from the previous tab disappears.
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();
            
            // The active button gets a vertical gradient whose two colors are both DarkDark, which
            // gives an even dark background behind white text.
            var appearance = KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
            appearance.BackGradientStyle = GradientStyle.Vertical;
            appearance.BackGradientAlignment = GradientAlignment.Element;
            appearance.BackColor = base.ColorScheme.DarkDark; ;
            appearance.BackColor2 = base.ColorScheme.DarkDark;
            appearance.ForeColor = Color.White;
            // Unlike the other two branches, which assign the white image directly, this branch
            // sets the active icon through a helper.
            this.ApplyKnowledgeOrganizerFilterTabIcon("ShowKnowledgeOrganizerCategories");
            // Hot tracking uses black text, while all three buttons get white hot-track icons.
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Shell.Properties.Resources.CategoryFilter_White;
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Shell.Properties.Resources.KeywordFilter_White;
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Shell.Properties.Resources.GroupFilter_White;
          }
          // Done after the toolbar styling, outside the UpdateBlock, for the newly shown tab.
          this.LocalizeSplitterPanes(MainFormWorkspace.KnowledgeOrganizer, KnowledgeOrganizerFilterTab.Categories);
          // With events suspended the method returns here, so the filter reset, focus move,
          // heading refresh and settings write are all skipped.
          if (this.EventsSuspended) return;
          _knowledgeOrganizerFilterSet.Filters.RaiseReset();
          // Focus moves only if it is already somewhere in the explorer container but not inside
          // the newly shown panel, for example on the toolbar button that was just clicked.
          if (this.explorerBarKnowledgeContainer.ContainsFocus && !this.knowledgeOrganizerCategoriesPanel.ContainsFocus)
          {
            // With no category selected the top tree gets focus; with one selected, the category
            // editor does.
            if (GetSelectedKnowledgeOrganizerCategory() == null)
              this.knowledgeOrganizerCategoriesTopTree.Focus();
            else
              this.knowledgeOrganizerCategoriesEditor.Focus();
          }
          break;

        case KnowledgeOrganizerFilterTab.Keywords:

          this.knowledgeOrganizerKeywordsPanel.Visible = true;
          this.knowledgeOrganizerCategoriesPanel.Visible = false;
          this.knowledgeOrganizerGroupsPanel.Visible = false;
          this.LocalizeWorkspaceSpecificTools(MainFormWorkspace.KnowledgeOrganizer, KnowledgeOrganizerFilterTab.Keywords);
          // This branch, unlike Categories, also sets the base Appearance images outside the
          // UpdateBlock: Categories and Groups show their normal icons, and Keywords shows the
          // white one.
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.CategoryFilter;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.GroupFilter;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.KeywordFilter_White;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = Shell.Properties.Resources.KeywordFilter_White;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Shell.Properties.Resources.CategoryFilter_White;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Shell.Properties.Resources.KeywordFilter_White;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Shell.Properties.Resources.GroupFilter_White;

          using (new UpdateBlock(KnowledgeOrganizerExplorerBarTBM))
          {
            // The inactive Categories and Groups buttons lose their on-toolbar and hot-track
            // styling here, after their hot-track images were set above.
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();
            // The active Keywords button gets the same dark, even gradient and white text as the
            // active button in the other branches.
            var appearance = KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
            appearance.BackGradientStyle = GradientStyle.Vertical;
            appearance.BackGradientAlignment = GradientAlignment.Element;
            appearance.BackColor = base.ColorScheme.DarkDark; ;
            appearance.BackColor2 = base.ColorScheme.DarkDark;
            appearance.ForeColor = Color.White;

            // Assigned again inside the block, after the appearance object has been fetched and
            // styled.
            appearance.Image = Shell.Properties.Resources.KeywordFilter_White;

            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
          }
          this.LocalizeSplitterPanes(MainFormWorkspace.KnowledgeOrganizer, KnowledgeOrganizerFilterTab.Keywords);
          if (this.EventsSuspended) return;
          _knowledgeOrganizerFilterSet.Filters.RaiseReset();
          if (this.explorerBarKnowledgeContainer.ContainsFocus && !this.knowledgeOrganizerKeywordsPanel.ContainsFocus)
          {
            // No selected keyword sends focus to the top grid; a selected keyword sends it to the
            // keyword grid.
            if (GetSelectedKnowledgeOrganizerKeyword() == null)
              this.knowledgeOrganizerKeywordsTopGrid.Focus();
            else
              this.knowledgeOrganizerKeywordsGrid.Focus();
          }
          break;

        case KnowledgeOrganizerFilterTab.Groups:

          // The visibility flags are set in a different order here, but the result is the same:
          // only the Groups panel stays visible.
          this.knowledgeOrganizerKeywordsPanel.Visible = false;
          this.knowledgeOrganizerCategoriesPanel.Visible = false;
          this.knowledgeOrganizerGroupsPanel.Visible = true;
          this.LocalizeWorkspaceSpecificTools(MainFormWorkspace.KnowledgeOrganizer, KnowledgeOrganizerFilterTab.Groups);

          // As in the Keywords branch, the base images mark only the active button with a white
          // icon, and all three buttons get white hot-track icons.
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.CategoryFilter;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.KeywordFilter;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.GroupFilter_White;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = Shell.Properties.Resources.GroupFilter_White;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Shell.Properties.Resources.CategoryFilter_White;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Shell.Properties.Resources.KeywordFilter_White;
          this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.Image = Shell.Properties.Resources.GroupFilter_White;

          using (new UpdateBlock(KnowledgeOrganizerExplorerBarTBM))
          {
            // Resets the styling of both inactive buttons before the Groups button is restyled as
            // active.
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();
            var appearance = KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
            appearance.BackGradientStyle = GradientStyle.Vertical;
            appearance.BackGradientAlignment = GradientAlignment.Element;
            appearance.BackColor = base.ColorScheme.DarkDark;
            appearance.BackColor2 = base.ColorScheme.DarkDark;
            appearance.ForeColor = Color.White;
            appearance.Image = Shell.Properties.Resources.GroupFilter_White;
            this.KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
          }
          this.LocalizeSplitterPanes(MainFormWorkspace.KnowledgeOrganizer, KnowledgeOrganizerFilterTab.Groups);

          // The same early return applies here; this branch has no focus handling after the filter
          // reset.
          if (this.EventsSuspended) return;
          _knowledgeOrganizerFilterSet.Filters.RaiseReset();

          break;
      }
      // Reached by every branch that did not return early, and also by values that match no case.
      this.RefreshKnowledgeOrganizerHeadingLabelText();

      // Written last, so the settings record a tab only when the method runs to its end.
      Program.Settings.MainForm.KnowledgeOrganizerActiveFilterTab = value;
    }

    #endregion

  }
}
