using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
  /// <summary>
  /// Entry class of the add-on, the one class of this assembly the host's add-on loader creates.
  /// It puts the export-to-ZIP command into the main window's File &gt; Export menu and opens the
  /// export wizard for the main window's project when the command is chosen. The choices of a
  /// finished export are kept in the add-on's settings and offered again next time.
  /// </summary>
  public class ExportToZipAddOn : CitaviAddOn<MainForm>
  {
    private const string ExportToZipCommandKey = "ZenlaNia.Citavi.Shell.AddOns.ExportToZip.ExportToZip";

    public override void OnHostingFormLoaded(MainForm mainForm)
    {
      var menu = mainForm.GetMainCommandbarManager().GetReferenceEditorCommandbar(MainFormReferenceEditorCommandbarId.Menu)?.GetCommandbarMenu(MainFormReferenceEditorCommandbarMenuId.FileExportReferences);
      if (menu == null) return;

      var toolbarsManager = mainForm.MainToolbarsManager;
      if (!toolbarsManager.Tools.Exists(ExportToZipCommandKey))
      {
        var tool = new ButtonTool(ExportToZipCommandKey);
        tool.SharedProps.Caption = Properties.ExportToZip.Addon_Button_Text;
        tool.SharedProps.AppearancesSmall.Appearance.Image = Properties.ExportToZip.addon;
        toolbarsManager.Tools.Add(tool);
      }
      if (!menu.PopupMenuTool.Tools.Exists(ExportToZipCommandKey))
        menu.PopupMenuTool.Tools.AddTool(ExportToZipCommandKey);
    }

    /// <summary>
    /// The host localizes only its own tools, so the caption of the add-on's tool is set again in
    /// the new language.
    /// </summary>
    public override void OnLocalizing(MainForm mainForm)
    {
      if (mainForm.MainToolbarsManager.Tools.Exists(ExportToZipCommandKey))
        mainForm.MainToolbarsManager.Tools[ExportToZipCommandKey].SharedProps.Caption = Properties.ExportToZip.Addon_Button_Text;
    }

    public override void OnBeforePerformingCommand(MainForm mainForm, BeforePerformingCommandEventArgs e)
    {
      if (e.Key != ExportToZipCommandKey) return;
      e.Handled = true;

      using (var dialog = new ExportToZipDialog(mainForm, ExporterSettings.LoadFrom(Settings)))
      {
        if (dialog.ShowDialog(mainForm) == DialogResult.OK)
          dialog.Settings.StoreIn(Settings);
      }
    }
  }
}
