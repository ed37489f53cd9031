/*
 * Lets the user choose desktop and quick launch shortcuts and four import file types, each
 * checkbox mirroring one InstallOptions flag in the shared InstallSettings. OnLoad and
 * ApplyInstallSettings copy the flags into the boxes, and Validate writes the boxes back by
 * setting or clearing each flag. On Windows 7 the quick launch box is hidden and unchecked at
 * load, so a later Validate clears that flag.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;
using Environment = ZenlaNia.Installer.Environment;

namespace ZenlaNia.Installer.Controls.Installation
{
  internal partial class InstallComponentsPanel : PanelBase
  {
    #region Protected Methods

    /// <summary>
    /// Flags are copied before base.OnLoad, which runs Localize and sets fonts, so the boxes show
    /// saved choices when the page first appears; a box is checked only when every bit of its flag
    /// is set.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {

      desktopCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.CreateDesktopShortcut) == InstallOptions.CreateDesktopShortcut;
      quicklaunchCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.CreateQuicklanchShortCut) == InstallOptions.CreateQuicklanchShortCut;

      directImportBibTeXCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_BIB) == InstallOptions.DefaultReferenceManager_BIB;
      directImportEndNoteCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_ENW) == InstallOptions.DefaultReferenceManager_ENW;
      directImportRISCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_RIS) == InstallOptions.DefaultReferenceManager_RIS;
      directImportOvidCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_OVD) == InstallOptions.DefaultReferenceManager_OVD;

      // Hiding the quick launch box leaves a gap of its height, which the next lines close.
      if (Environment.IsWindows7)
      {
        quicklaunchCheckBox.Visible = false;
        quicklaunchCheckBox.Checked = false;

        // Each import box moves up by the hidden box's height of 24: BibTeX from Y 97 to 73,
        // EndNote 122 to 98, Ovid 147 to 123, RIS 172 to 148. X comes from the BibTeX box, which
        // is 3 for all of them.
        directImportBibTeXCheckBox.Location = new System.Drawing.Point(directImportBibTeXCheckBox.Location.X, directImportBibTeXCheckBox.Location.Y - quicklaunchCheckBox.Height);
        directImportEndNoteCheckBox.Location = new System.Drawing.Point(directImportBibTeXCheckBox.Location.X, directImportEndNoteCheckBox.Location.Y - quicklaunchCheckBox.Height);
        directImportRISCheckBox.Location = new System.Drawing.Point(directImportBibTeXCheckBox.Location.X, directImportRISCheckBox.Location.Y - quicklaunchCheckBox.Height);
        directImportOvidCheckBox.Location = new System.Drawing.Point(directImportBibTeXCheckBox.Location.X, directImportOvidCheckBox.Location.Y - quicklaunchCheckBox.Height);
      }

      base.OnLoad(e);
    }
    #endregion //Protected Methods

    #region Constructors

    /// <summary>
    /// Leaves Parent null; the other constructor passes the owning form on to PanelBase.
    /// </summary>
    internal InstallComponentsPanel()
      : this(null) { }

    internal InstallComponentsPanel(Forms.FormBase parent)
      : base(parent)
    {
      InitializeComponent();
    }
    #endregion //Constructors

    #region Internal Methods

    /// <summary>
    /// Repeats the flag-to-checkbox mapping from OnLoad for settings that change after loading;
    /// unlike OnLoad, it does not hide or uncheck the quick launch box on Windows 7.
    /// </summary>
    internal override void ApplyInstallSettings()
    {
      desktopCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.CreateDesktopShortcut) == InstallOptions.CreateDesktopShortcut;
      quicklaunchCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.CreateQuicklanchShortCut) == InstallOptions.CreateQuicklanchShortCut;

      directImportBibTeXCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_BIB) == InstallOptions.DefaultReferenceManager_BIB;
      directImportEndNoteCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_ENW) == InstallOptions.DefaultReferenceManager_ENW;
      directImportRISCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_RIS) == InstallOptions.DefaultReferenceManager_RIS;
      directImportOvidCheckBox.Checked = (InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_OVD) == InstallOptions.DefaultReferenceManager_OVD;

      base.ApplyInstallSettings();
    }

    internal override void Localize()
    {
      desktopCheckBox.Text = Resources.InstallComponentsPanel_DesktopCheckBox_Text;
      // Windows 7 uses a separate caption resource for the quick launch box.
      if (Environment.IsWindows7)
      {
        quicklaunchCheckBox.Text = Resources.InstallComponentsPanel_QuickLanchCheckBox_Text_W7;
      }
      else
      {
        quicklaunchCheckBox.Text = Resources.InstallComponentsPanel_QuickLanchCheckBox_Text;
      }

      titleLabel.Text = Resources.InstallComponentsPanel_Title_Text;

      directImportBibTeXCheckBox.Text = Resources.InstallComponentsPanel_DirectImport_BibTeX;
      directImportEndNoteCheckBox.Text = Resources.InstallComponentsPanel_DirectImport_EndNote;
      directImportRISCheckBox.Text = Resources.InstallComponentsPanel_DirectImport_RIS;
      directImportOvidCheckBox.Text = Resources.InstallComponentsPanel_DirectImport_OVD;
    }

    /// <summary>
    /// Writes each checkbox into InstallSettings.InstallOptions: a checked box ORs its flag in, an
    /// unchecked box removes it, and all other bits stay as they were.
    /// </summary>
    internal override bool Validate()
    {
      // The subtraction runs only when all bits of the flag are set, so options minus flag equals
      // options with those bits cleared and nothing borrows from other bits; subtracting an unset
      // flag would corrupt unrelated bits.
      if (desktopCheckBox.Checked) InstallSettings.InstallOptions |= InstallOptions.CreateDesktopShortcut;
      else if ((InstallSettings.InstallOptions & InstallOptions.CreateDesktopShortcut) == InstallOptions.CreateDesktopShortcut) InstallSettings.InstallOptions -= Definitions.InstallOptions.CreateDesktopShortcut;

      if (quicklaunchCheckBox.Checked) InstallSettings.InstallOptions |= InstallOptions.CreateQuicklanchShortCut;
      else if ((InstallSettings.InstallOptions & InstallOptions.CreateQuicklanchShortCut) == InstallOptions.CreateQuicklanchShortCut) InstallSettings.InstallOptions -= Definitions.InstallOptions.CreateQuicklanchShortCut;

      if (directImportBibTeXCheckBox.Checked) InstallSettings.InstallOptions |= InstallOptions.DefaultReferenceManager_BIB;
      else if ((InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_BIB) == InstallOptions.DefaultReferenceManager_BIB) InstallSettings.InstallOptions -= InstallOptions.DefaultReferenceManager_BIB;

      if (directImportRISCheckBox.Checked) InstallSettings.InstallOptions |= InstallOptions.DefaultReferenceManager_RIS;
      else if ((InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_RIS) == InstallOptions.DefaultReferenceManager_RIS) InstallSettings.InstallOptions -= InstallOptions.DefaultReferenceManager_RIS;

      if (directImportEndNoteCheckBox.Checked) InstallSettings.InstallOptions |= InstallOptions.DefaultReferenceManager_ENW;
      else if ((InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_ENW) == InstallOptions.DefaultReferenceManager_ENW) InstallSettings.InstallOptions -= InstallOptions.DefaultReferenceManager_ENW;

      if (directImportOvidCheckBox.Checked) InstallSettings.InstallOptions |= InstallOptions.DefaultReferenceManager_OVD;
      else if ((InstallSettings.InstallOptions & InstallOptions.DefaultReferenceManager_OVD) == InstallOptions.DefaultReferenceManager_OVD) InstallSettings.InstallOptions -= InstallOptions.DefaultReferenceManager_OVD;

      // No combination of boxes is rejected, so this page always lets validation pass.
      return true;
    }
    #endregion //Internal Methods

  }
}
