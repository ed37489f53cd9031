/*
 * Lets the user choose which picker add-ons to install or keep, with one checkbox each, and turns
 * those choices into InstallSettings.InstallOptions flags. Init enables and pre-checks only the
 * pickers the wrapper reports as valid, then clears any whose install flag is not already set.
 * While the panel is active, every checkbox change runs RefreshInternal, which computes a
 * candidate option set without saving it and enables Next accordingly. Validate writes the same
 * computation into the shared settings. It rolls that back if the running-process check fails.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using ZenlaNia.Installer.Forms;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls.Installation
{
  internal class InstallPickerPanel : PanelBase
  {
    #region Private Fields

    private IContainer components;
    private CheckBox pdfPickerCheckbox;
    private CheckBox firefoxPickerCheckbox;
    private CheckBox iePickerCheckbox;
    private Label titleLabel;
    private Label pickerLinkLabel;

    #endregion Private Fields

    #region Private Event Handlers

    /// <summary>
    /// Shared by all three checkboxes; changes made before activation, such as those in Init, leave
    /// the Next button alone.
    /// </summary>
    private void pdfPickerCheckbox_CheckedChanged(object sender, EventArgs e)
    {
      if (Activated)
        this.RefreshInternal();
    }

    /// <summary>
    /// Opens the resource URL through the shell; any failure to start it is swallowed, so a click
    /// never raises an error.
    /// </summary>
    private void pickerLinkLabel_Click_1(object sender, System.EventArgs e)
    {
      try
      {
        Process.Start(Resources.PickerTippsURL);
      }
      // ReSharper disable once EmptyGeneralCatchClause
      catch 
      { }
    }
    #endregion Private Event Handlers

    #region Public Constructors

    internal InstallPickerPanel() : this(null) { }

    internal InstallPickerPanel(FormBase parent) : base(parent)
    {
      this.InitializeComponent();
      this.Init();
    }

    #endregion Public Constructors

    #region Private Methods

    /// <summary>
    /// A picker failing ValidatePicker stays disabled and unchecked, the default state of a new
    /// checkbox.
    /// </summary>
    private void Init()
    {
      // validate Pdf Picker
      pdfPickerCheckbox.Text = Resources.DisplayName_Pdf_Picker;
      pdfPickerCheckbox.ImageIndex = 1;
      if (!MainInstallerWrapper.ValidatePicker(PickerType.Pdf))
        pdfPickerCheckbox.Enabled = false;
      else
      {
        pdfPickerCheckbox.Checked = true;
        pdfPickerCheckbox.Enabled = true;
      }
      firefoxPickerCheckbox.Text = Resources.DisplayName_Firefox_Picker;
      firefoxPickerCheckbox.ImageIndex = 2 ;
      if (!MainInstallerWrapper.ValidatePicker(PickerType.Firefox))
        firefoxPickerCheckbox.Enabled = false;
      else
      {
        firefoxPickerCheckbox.Checked = true;
        firefoxPickerCheckbox.Enabled = true;
      }
      iePickerCheckbox.Text = Resources.DisplayName_Internet_Explorer_Picker;
      iePickerCheckbox.ImageIndex = 3;
      if (!MainInstallerWrapper.ValidatePicker(PickerType.InternetExplorer))
        iePickerCheckbox.Enabled = false;
      else
      {
        iePickerCheckbox.Checked = true;
        iePickerCheckbox.Enabled = true;
      }

      // Runs after the checks above, since it can only clear boxes that were checked here.
      ApplyInstallSettings();
    }

    /// <summary>
    /// All three CheckedChanged events are wired to one handler, and the fixed texts set here are
    /// replaced later by Init and Localize.
    /// </summary>
    private void InitializeComponent()
    {
      this.pdfPickerCheckbox = new CheckBox();
      this.firefoxPickerCheckbox = new CheckBox();
      this.iePickerCheckbox = new CheckBox();
      this.titleLabel = new Label();
      this.pickerLinkLabel = new Label();
      this.SuspendLayout();
      // 
      // pdfPickerCheckbox
      // 
      this.pdfPickerCheckbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.pdfPickerCheckbox.AutoEllipsis = true;
      this.pdfPickerCheckbox.Location = new System.Drawing.Point(3, 80);
      this.pdfPickerCheckbox.Name = "pdfPickerCheckbox";
      this.pdfPickerCheckbox.Size = new System.Drawing.Size(369, 19);
      this.pdfPickerCheckbox.TabIndex = 5;
      this.pdfPickerCheckbox.Text = "Picker für Adobe Reader && Adobe Acrobat";
      this.pdfPickerCheckbox.UseVisualStyleBackColor = true;
      this.pdfPickerCheckbox.CheckedChanged += new EventHandler(this.pdfPickerCheckbox_CheckedChanged);
      // 
      // firefoxPickerCheckbox
      // 
      this.firefoxPickerCheckbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.firefoxPickerCheckbox.AutoEllipsis = true;
      this.firefoxPickerCheckbox.Location = new System.Drawing.Point(3, 105);
      this.firefoxPickerCheckbox.Name = "firefoxPickerCheckbox";
      this.firefoxPickerCheckbox.Size = new System.Drawing.Size(369, 19);
      this.firefoxPickerCheckbox.TabIndex = 6;
      this.firefoxPickerCheckbox.Text = "Firefox Picker";
      this.firefoxPickerCheckbox.UseVisualStyleBackColor = true;
      this.firefoxPickerCheckbox.CheckedChanged += new EventHandler(this.pdfPickerCheckbox_CheckedChanged);
      // 
      // iePickerCheckbox
      // 
      this.iePickerCheckbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.iePickerCheckbox.AutoEllipsis = true;
      this.iePickerCheckbox.Location = new System.Drawing.Point(3, 130);
      this.iePickerCheckbox.Name = "iePickerCheckbox";
      this.iePickerCheckbox.Size = new System.Drawing.Size(369, 19);
      this.iePickerCheckbox.TabIndex = 7;
      this.iePickerCheckbox.Text = "IE Picker";
      this.iePickerCheckbox.UseVisualStyleBackColor = true;
      this.iePickerCheckbox.CheckedChanged += new EventHandler(this.pdfPickerCheckbox_CheckedChanged);
      // 
      // titleLabel
      // 
      this.titleLabel.Location = new System.Drawing.Point(0, 40);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size(375, 33);
      this.titleLabel.TabIndex = 11;
      this.titleLabel.Text = "Wählen Sie die Varianten, die Sie nutzen möchten.";
      // 
      // pickerLinkLabel
      // 
      this.pickerLinkLabel.AutoSize = true;
      this.pickerLinkLabel.Cursor = Cursors.Hand;
      this.pickerLinkLabel.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
      this.pickerLinkLabel.Location = new System.Drawing.Point(0, 20);
      this.pickerLinkLabel.Name = "pickerLinkLabel";
      this.pickerLinkLabel.Size = new System.Drawing.Size(316, 13);
      this.pickerLinkLabel.TabIndex = 12;
      this.pickerLinkLabel.Text = "Was leistet der Picker? Infos über alle kostenlosen Varianten hier.";
      this.pickerLinkLabel.Click += new EventHandler(this.pickerLinkLabel_Click_1);
      // 
      // InstallPickerPanel
      // 
      this.Controls.Add(this.pickerLinkLabel);
      this.Controls.Add(this.titleLabel);
      this.Controls.Add(this.iePickerCheckbox);
      this.Controls.Add(this.firefoxPickerCheckbox);
      this.Controls.Add(this.pdfPickerCheckbox);
      this.Name = "InstallPickerPanel";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion Private Methods

    #region Protected Overrides

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    #endregion Protected Overrides

    #region Internal Overrides

    internal override void Activate()
    {
      // Next stays off until the user changes a checkbox and RefreshInternal decides.
      Parent.NextButton.Enabled = false;
      this.BackColor = System.Drawing.Color.White;
      base.Activate();
    }

    /// <summary>
    /// Only ever unchecks: a checked box stays checked only if its install flag is set in the
    /// shared settings, and an unchecked box is never checked here.
    /// </summary>
    internal override void ApplyInstallSettings()
    {
      if (pdfPickerCheckbox.Checked)
        pdfPickerCheckbox.Checked = (InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker;
      if (firefoxPickerCheckbox.Checked)
        firefoxPickerCheckbox.Checked = (InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker;
      if (iePickerCheckbox.Checked)
        iePickerCheckbox.Checked = (InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker;
    }

    internal override void Localize()
    {
      // Replaces the designer's fixed German texts with resource strings.
      titleLabel.Text = Resources.InstallPickerPanel_Title_Text;
      pickerLinkLabel.Text = Resources.InstallPickerPanel_Link_Text;

    }

    internal override void RefreshInternal()
    {
      // In the install form any checkbox change is enough to continue.
      if (Parent is InstallForm)
        Parent.NextButton.Enabled = true;
      else
      {
        // Works on a local copy, so the shared settings stay unchanged until Validate.
        InstallOptions options = InstallSettings.InstallOptions;

        // For each picker in turn, a checked box whose flag is not yet set adds the install flag.
        // A checked box whose flag is already set subtracts a fixed number from the copy.
        if (pdfPickerCheckbox.Checked)
        {
          if (Parent is InstallForm || (InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) != InstallOptions.InstallPdfPicker)
            options |= InstallOptions.InstallPdfPicker;
          else
            options = options - 16;
        }
        else
        {
          // For example, an unchecked first box with InstallPdfPicker set gives options minus 16
          // plus RemovePdfPicker.
          if ((InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker)
          {
            options = options - 16;
            options |= InstallOptions.RemovePdfPicker;
          }
        }
        if (firefoxPickerCheckbox.Checked)
        {
          if (Parent is InstallForm || (InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) != InstallOptions.InstallFirefoxPicker)
            options |= InstallOptions.InstallFirefoxPicker;
          else
            options = options - 64;
        }
        else
        {
          if ((InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker)
          {
            options = options - 64;
            options |= InstallOptions.RemoveFirefoxPicker;
          }
        }

        if (iePickerCheckbox.Checked)
        {
          if (Parent is InstallForm || (InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) != InstallOptions.InstallInternetExplorerPicker)
            options |= InstallOptions.InstallInternetExplorerPicker;
          else
            options = options - 4;
        }
        else
        {
          if ((InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker)
          {
            options = options - 4;
            options |= InstallOptions.RemoveInternetExplorerPicker;
          }
        }

        // Next is enabled only when the enum's ToString text of the result contains "Picker", as
        // the name of a picker install or remove flag does.
        Parent.NextButton.Enabled = options.ToString().IndexOf("Picker") > -1;
      }
    }

    /// <summary>
    /// Applies the same rules for each picker as RefreshInternal straight to
    /// InstallSettings.InstallOptions, but adds a remove flag only for the modify and uninstall
    /// forms.
    /// </summary>
    internal override bool Validate()
    {
      // Saved so that a failed process check can undo every change below.
      InstallOptions oldOptions = InstallSettings.InstallOptions;

      if (pdfPickerCheckbox.Checked)
      {
        if (Parent is InstallForm || (InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) != InstallOptions.InstallPdfPicker)
          InstallSettings.InstallOptions |= InstallOptions.InstallPdfPicker;
        else
          InstallSettings.InstallOptions = InstallSettings.InstallOptions - 16;
      }
      else
      {
        if ((InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker)
        {
          InstallSettings.InstallOptions = InstallSettings.InstallOptions - 16;
          if (Parent is ModifyForm || Parent is UninstallForm)
            InstallSettings.InstallOptions |= InstallOptions.RemovePdfPicker;
        }
      }
      if (firefoxPickerCheckbox.Checked)
      {
        if (Parent is InstallForm || (InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) != InstallOptions.InstallFirefoxPicker)
          InstallSettings.InstallOptions |= InstallOptions.InstallFirefoxPicker;
        else
          InstallSettings.InstallOptions = InstallSettings.InstallOptions - 64;
      }
      else
      {
        if ((InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker)
        {
          InstallSettings.InstallOptions = InstallSettings.InstallOptions - 64;
          if (Parent is ModifyForm || Parent is UninstallForm)
            InstallSettings.InstallOptions |= InstallOptions.RemoveFirefoxPicker;
        }
      }

      if (iePickerCheckbox.Checked)
      {
        if (Parent is InstallForm || (InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) != InstallOptions.InstallInternetExplorerPicker)
          InstallSettings.InstallOptions |= InstallOptions.InstallInternetExplorerPicker;
        else
          InstallSettings.InstallOptions = InstallSettings.InstallOptions - 4;
      }
      else
      {
        if ((InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker)
        {
          InstallSettings.InstallOptions = InstallSettings.InstallOptions - 4;
          if (Parent is ModifyForm || Parent is UninstallForm)
            InstallSettings.InstallOptions |= InstallOptions.RemoveInternetExplorerPicker;
        }
      }

      // When ValidateRunningPickerProcesses returns false, the settings go back to their earlier
      // value and false is returned to the caller.
      if (!Environment.ValidateRunningPickerProcesses(Parent))
      {
        InstallSettings.InstallOptions = oldOptions;
        return false;
      }

      return true;
    }
    #endregion Internal Overrides
  }
}
