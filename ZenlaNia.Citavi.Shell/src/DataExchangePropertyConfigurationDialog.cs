/*
 * Lists the saved data exchange properties of the current project that match one transformer type
 * (online import or export), and lets the user rename or delete them. OnLoad binds the grid to a
 * filtered list taken from the engine settings. InitializeLayout then shows only the Name column
 * and selects the first row. The buttons and the toolbar's Rename and Delete commands both run
 * RenameSelectedProperty or DeleteSelectedProperty, which change the settings list and the grid
 * rows together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
  public partial class DataExchangePropertyConfigurationDialog : ProjectShellForm
  {
    #region Constructors

    /// <summary>
    /// The transformer type is stored here and read later by OnLoad and LocalizeFormText to pick
    /// the filter and the title text.
    /// </summary>
    public DataExchangePropertyConfigurationDialog(ProjectShell projectShell,TransformerType transformerType) : base(projectShell)
    {
      InitializeComponent();
      _dataExchangePropertyType = transformerType;
    }

    #endregion

    #region Methods

    protected override void ChangeColorScheme(ColorScheme colorScheme)
    {
      mainGrid.ChangeColorScheme(colorScheme);
      // The active row takes the scheme's Middle colour with black text, applied after the grid's
      // own scheme change.
      mainGrid.DisplayLayout.Override.ActiveRowAppearance.BackColor = colorScheme.Middle;
      mainGrid.DisplayLayout.Override.ActiveRowAppearance.ForeColor = System.Drawing.Color.Black;
      base.ChangeColorScheme(colorScheme);
    }

    /// <summary>
    /// Only the first selected row is handled, and the method does nothing if there is no selection
    /// or the row does not hold a DataExchangeProperty. The confirmation text depends on the item's
    /// own TransformerType.
    /// </summary>
    private void DeleteSelectedProperty()
    {
      if (mainGrid.Selected.Rows.Count == 0) return;
      var selectedItem = mainGrid.Selected.Rows[0].ListObject as DataExchangeProperty;
      if (selectedItem == null) return;
      var message = selectedItem.TransformerType == TransformerType.OnlineImport ? string.Format(Strings.DataExchangeProperty_Delete_OnlineImport, selectedItem.Name) : string.Format(Strings.DataExchangeProperty_Delete_Export, selectedItem.Name);
      if(MessageBox.Show(this, message, ProductName, MessageBoxButtons.YesNo) != DialogResult.Yes)return;
      try
      {
        mainGrid.BeginUpdate();
        // The grid is bound to a separate list built by FindAll in OnLoad, so the item is removed
        // from the settings and its row is deleted as two steps. Passing false skips the grid's
        // own delete prompt.
        Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.Remove(selectedItem);
        mainGrid.DeleteSelectedRows(false);
      }
      catch(Exception exception)
      {
        exception.TrackException();
      }
      finally
      {
        // EndUpdate runs even when removal throws, so the grid resumes painting. Exceptions are
        // tracked, not rethrown.
        mainGrid.EndUpdate();
      }
    }

    public override void Localize()
    {
      this.LocalizeControls(renameButton, deleteButton, closeButton);
      base.Localize();
    }

    public override void LocalizeFormText()
    {
      // Builds the caption as name, format, project type and product. For example, a 20-character
      // name such as "Dissertation Chapter" becomes "Dissertation..." (first 12 characters plus
      // dots). Names of up to 15 characters stay whole.
      var exportFileFormat=_dataExchangePropertyType==TransformerType.OnlineImport?Resources.FormTexts.DataExchangePropertyConfigurationDialog_OnlineImport:Resources.FormTexts.DataExchangePropertyConfigurationDialog_Export;
      var projectType = ResourceHelper.GetEnumName(Project.ProjectType) + " - " + ProductName;
      var projectName = (Project.Name.Length > 15 ? Project.Name.Substring(0, 12) + "..." : Project.Name) + " - ";
      this.Text = projectName + exportFileFormat + " - " + projectType;
    }

    private void RenameSelectedProperty()
    {
      if (mainGrid.Selected.Rows.Count == 0) return;
      var selectedItem = mainGrid.Selected.Rows[0].ListObject as DataExchangeProperty;
      if (selectedItem == null) return;
      DialogResult result;
      using (var inputBox = new InputBox(this))
      {
        inputBox.Title = Strings.DataExchangeProperty_Rename;
        // The callback returns false only when the user declines to overwrite, and true after the
        // name has been applied.
        result = inputBox.ShowDialog(this, inputText =>
        {
          // The clash check runs over every saved property, of any project or type, comparing
          // names case-insensitively and skipping the item with the same Id.
          if (Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.Any(item=> item.Id != selectedItem.Id && item.Name.Equals(inputText, StringComparison.OrdinalIgnoreCase)))
          {
            var message =selectedItem.TransformerType == TransformerType.OnlineImport? string.Format(Strings.DataExchangeProperty_Overwrite_OnlineImport, inputText):string.Format(Strings.DataExchangeProperty_Overwrite_Export, inputText);
            // Button2 makes No the default, so pressing Enter does not overwrite.
            if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return false;
            Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.RemoveAll(item => item != selectedItem && item.Name.Equals(inputText, StringComparison.OrdinalIgnoreCase));
            // ToList takes a snapshot so rows can be deleted while iterating. Rows with the
            // clashing name are removed without the grid's prompt.
            foreach (var row in mainGrid.Rows.ToList())
            {
              var property = row.ListObject as DataExchangeProperty;
              if (property != null && property != selectedItem && property.Name.Equals(inputText, StringComparison.OrdinalIgnoreCase))
                row.Delete(false);
            }
          }
          selectedItem.Name = inputText;
          // A property without an Id gets a new Guid, since the clash check above compares items
          // by Id.
          if(selectedItem.Id==Guid.Empty)
              selectedItem.Id = Guid.NewGuid();
          return true;
        }, null);
      }
      if(result==DialogResult.OK)
        mainGrid.Refresh();
    }

    protected override void UpdateGui()
    {
      // Both buttons are enabled whenever any row exists, whether or not one is selected.
      renameButton.Enabled = mainGrid.Rows.Any();
      deleteButton.Enabled = mainGrid.Rows.Any();
      base.UpdateGui();
    }

    #endregion

    #region Event Handling

        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                // Toolbar events stay off while the command runs and are turned back on in
                // finally, even if the command throws. The keys match the designer tools Rename
                // (F2) and Delete (Del).
                toolbarsManager.EventManager.AllEventsEnabled = false;
                switch (key)
                {
                    case "Delete":
                        DeleteSelectedProperty();
                        break;

                    case "Rename":
                        RenameSelectedProperty();
                        break;
                }

                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception ex)
            {
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
            finally
            {
                toolbarsManager.EventManager.AllEventsEnabled = true;
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
    {
            DeleteSelectedProperty();
    }

    private void mainGrid_BeforeRowActivate(object sender, RowEventArgs e)
    {
      var selectedItem = e.Row.ListObject as DataExchangeProperty;
      if (selectedItem == null)
      {

        deleteButton.Enabled = false;
        renameButton.Enabled = false;
      }
      else
      {
        deleteButton.Enabled = true;
        renameButton.Enabled = true;
      }

      // Activating a row also selects it, because Delete and Rename read Selected.Rows rather than
      // the active row.
      e.Row.Selected = true;
    }

    private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
    {
      mainGrid.DisplayLayout.ScrollStyle = ScrollStyle.Deferred;

      mainGrid.DisplayLayout.Bands[0].Override.TipStyleScroll = TipStyle.Show;
      // With deferred scrolling, the scroll tip shows the first column's value.
      mainGrid.DisplayLayout.Bands[0].ScrollTipField = mainGrid.DisplayLayout.Bands[0].Columns[0].Key;

      mainGrid.DisplayLayout.Appearance.BorderColor = KnownColors.LineGray;

      foreach (var column in e.Layout.Bands[0].Columns)
      {
        switch (column.Key)
        {
          case nameof(DataExchangeProperty.Name):
            column.Header.Caption = Resources.ControlTexts.DataExchangePropertyConfigurationDialog_Name;
            break;
          default:
            column.Hidden = true;
            break;
        }
      }

      // This cast needs DataSource to be set and to be an ICollection, which holds because OnLoad
      // assigns a list before base.OnLoad. The first row is then selected and activated so the
      // buttons act at once.
      if (((System.Collections.ICollection)mainGrid.DataSource).Count != 0)
      {
        mainGrid.Rows[0].Selected = true;
        mainGrid.ActiveRow = mainGrid.Rows[0];
        mainGrid.Focus();
      }
    }

    private void renameButton_Click(object sender, EventArgs e)
    {
      RenameSelectedProperty();
    }

    #endregion

    protected override void OnLoad(EventArgs e)
    {
        // Items match the project name case-insensitively. Online import keeps
        // OnlineImportDataExchangeProperty instances, and every other type keeps
        // IExportDataExchangeProperty implementers.
        if(_dataExchangePropertyType == TransformerType.OnlineImport)
        {
            mainGrid.DataSource = Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.FindAll(item => string.Compare(item.ProjectName,this.Project.Name, true) == 0 && item is OnlineImportDataExchangeProperty);
        }
        else
        {
            var export = Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.FindAll(item => string.Compare(item.ProjectName, this.Project.Name, true) == 0 && item is IExportDataExchangeProperty);
            mainGrid.DataSource = export.ToList().ConvertAll(item => item);
        }
        base.OnLoad(e);
    }
  }
}
