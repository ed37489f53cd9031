/*
 * Shows a vertical list of progress items for the steps of an install, repair or uninstall run,
 * and drives that run on a background worker. Activate builds one item for each step selected in
 * the install options, subscribes to the wrapper's progress event, and then starts the worker. The
 * worker's DoWork calls either the wrapper's installation or its uninstallation. Progress events
 * raised during that run are passed through ReportProgress, so ProgressChanged can stop the
 * previous item and start the matching one. An error that ends the worker sets a flag that makes
 * later progress events be ignored, and its message is shown to the user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Forms;

namespace ZenlaNia.Installer.Controls.Custom
{
  internal class ProgressPanel : PanelBase
  {
    #region Private Fields

    /// <summary>
    /// Set when the worker ends with an error; from then on ProgressChanged returns at once, so no
    /// item restarts after the failure message.
    /// </summary>
    bool _hasFailed;
    BackgroundWorker _progressWorker = new BackgroundWorker();
    /// <summary>
    /// Maps each step shown in this panel to its item. Only Activate fills it, so steps not chosen
    /// there have no entry and their events are skipped.
    /// </summary>
    Dictionary<ProgressType, ProgressItem> _progressItems = new Dictionary<ProgressType, ProgressItem>();
    /// <summary>
    /// The step whose item is running, so the next step can stop it. It begins at Start, which is
    /// also the first item whenever one is added.
    /// </summary>
    ProgressType _activeProgressType = ProgressType.Start;

    IContainer components;
    Panel progressItemPanel;
    
    #endregion Private Fields
    
    #region Private Methods

    /// <summary>
    /// Adds or removes Progress as a handler of the wrapper's static ProgressEvent; events reach
    /// this panel only while it is subscribed.
    /// </summary>
    void Listen(bool start)
    {
      if (start)
        MainInstallerWrapper.ProgressEvent += Progress;
      else
        MainInstallerWrapper.ProgressEvent -= Progress;
    }

    /// <summary>
    /// Raised by the wrapper during the run; ReportProgress hands the event args on to
    /// ProgressChanged with a fixed percentage of 0, since only the args carry meaning.
    /// </summary>
    void Progress(object sender, EventArgs e)
    {
      _progressWorker.ReportProgress(0, e);
    }

    /// <summary>
    /// DoWork handler, run on the worker thread; an exception from either run call ends the worker
    /// and arrives in ProgressCompleted as e.Error.
    /// </summary>
    void ProgressStart(object sender, DoWorkEventArgs e)
    {
      if (Parent is UninstallForm)
        MainInstallerWrapper.RunUninstallation();
      else
        MainInstallerWrapper.RunInstallation();
    }

    void ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      if (_hasFailed)
        return;
      // this looks nasty but works multi dynamically over PipeOut stream.
      // the called method needs progressType of enum ProgressType
      // and that has to be a public property in ProgrssEventArgs.
      ProgressType type = (ProgressType)e.UserState.GetType().GetProperty("ProgressType").GetValue(e.UserState, null);
      // For example, with Start and CleanUp items, a CleanUp event stops Start, starts CleanUp and
      // records it as active; a Start event never stops the active item.
      if (_progressItems.ContainsKey(type))
      {
        // stop last active progress item.
        if (type != ProgressType.Start && _progressItems.ContainsKey(_activeProgressType))
          _progressItems[_activeProgressType].StopProgress();

        _progressItems[type].StartProgress();
        _activeProgressType = type;
      }
      else
        // just in case we jump from anycase: to end:
        // if an listener event is missing in progressPanel.
        if (type == ProgressType.End)
      {
        // An End event without an item of its own moves the parent to the page after the current
        // one; ShowPage takes the number by ref, so it may change it.
        int page = Parent.CurrentPage + 1;
        Parent.ShowPage(ref page);
      }
    }

    /// <summary>
    /// Raised on the thread that called RunWorkerAsync. A failed run is reported to the user and
    /// every later progress event is ignored.
    /// </summary>
    void ProgressCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // A successful run needs nothing here; the page change comes from the End progress event.
      if (e.Error == null)
        return;
      _hasFailed = true;
      // Stops the item left running so it does not look as if it is still working after the
      // failure.
      if (_progressItems.ContainsKey(_activeProgressType))
        _progressItems[_activeProgressType].StopProgress();
      MessageBox.Show(this, e.Error.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    void InitializeComponent()
    {
      this.progressItemPanel = new Panel();
      this.SuspendLayout();
      // 
      // progressItemPanel
      // 
      this.progressItemPanel.Location = new System.Drawing.Point(0, 20);
      this.progressItemPanel.Margin = new Padding(3, 10, 3, 3);
      this.progressItemPanel.Name = "progressItemPanel";
      this.progressItemPanel.Size = new System.Drawing.Size(372, 215);
      this.progressItemPanel.TabIndex = 5;
      // 
      // ProgressPanel
      // 
      this.Controls.Add(this.progressItemPanel);
      this.Name = "ProgressPanel";
      this.Size = new System.Drawing.Size(372, 235);
      this.ResumeLayout(false);
    }

    #endregion Private Methods

    #region Public Constructors

    internal ProgressPanel() : this(null) { }

    internal ProgressPanel(FormBase parent) : base(parent)
    {
      this.InitializeComponent();
      this.Font = Environment.DefaultFont;
    }

    #endregion Public Constructors

    #region Protected Overrides

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    #endregion Protected Overrides

    #region Internal Virtual Methods

    internal override void Activate()
    {
      this.Localize();

      // Items are stacked top-down in the fixed order below, each placed its height plus 2 pixels
      // under the one before; y holds the next top edge.
      int x = 0;
      int y = 0;
      ProgressItem item;
      // Start and CleanUp items appear for every parent except the uninstall form.
      if (!(Parent is UninstallForm))
      {
        item = new ProgressItem(ProgressType.Start, false);
        // Dictionary.Add throws on a duplicate key, so a second Activate on the same panel fails
        // at its first Add.
        _progressItems.Add(ProgressType.Start, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        y += item.Height + 2;
      }
      if ((InstallSettings.InstallOptions & InstallOptions.RemoveCitavi) == InstallOptions.RemoveCitavi)
      {
        // The second argument is whether the parent is a repair form; each option flag must be
        // fully set for its item to appear.
        item = new ProgressItem(ProgressType.Remove_Citavi, Parent is RepairForm);
        _progressItems.Add(ProgressType.Remove_Citavi, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        y += item.Height + 2;
      }
      if ((InstallSettings.InstallOptions & InstallOptions.RemovePdfPicker) == InstallOptions.RemovePdfPicker)
      {
        item = new ProgressItem(ProgressType.Remove_Pdf_Picker, Parent is RepairForm);
        _progressItems.Add(ProgressType.Remove_Pdf_Picker, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        y += item.Height + 2;
      }
      if ((InstallSettings.InstallOptions & InstallOptions.RemoveFirefoxPicker) == InstallOptions.RemoveFirefoxPicker)
      {
        item = new ProgressItem(ProgressType.Remove_Firefox_Picker, Parent is RepairForm);
        _progressItems.Add(ProgressType.Remove_Firefox_Picker, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        y += item.Height + 2;
      }
      if ((InstallSettings.InstallOptions & InstallOptions.RemoveInternetExplorerPicker) == InstallOptions.RemoveInternetExplorerPicker)
      {
        item = new ProgressItem(ProgressType.Remove_Internet_Explorer_Picker, Parent is RepairForm);
        _progressItems.Add(ProgressType.Remove_Internet_Explorer_Picker, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        y += item.Height + 2;
      }

      // One commit item covers both install variants when either flag is set.
      if ((InstallSettings.InstallOptions & InstallOptions.InstallCitavi) == InstallOptions.InstallCitavi ||
          (InstallSettings.InstallOptions & InstallOptions.InstallCitaviUSB) == InstallOptions.InstallCitaviUSB)
      {
        item = new ProgressItem(ProgressType.Commit_Citavi, Parent is RepairForm);
        _progressItems.Add(ProgressType.Commit_Citavi, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        y += item.Height + 2;
      }
      if ((InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker)
      {
        item = new ProgressItem(ProgressType.Commit_Pdf_Picker, Parent is RepairForm);
        _progressItems.Add(ProgressType.Commit_Pdf_Picker, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        y += item.Height + 2;
      }
      if ((InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker)
      {
        item = new ProgressItem(ProgressType.Commit_Firefox_Picker, Parent is RepairForm);
        _progressItems.Add(ProgressType.Commit_Firefox_Picker, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        y += item.Height + 2;
      }
      if ((InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker)
      {
        item = new ProgressItem(ProgressType.Commit_Internet_Explorer_Picker, Parent is RepairForm);
        _progressItems.Add(ProgressType.Commit_Internet_Explorer_Picker, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        y += item.Height + 2;
      }

      if (!(Parent is UninstallForm))
      {
        item = new ProgressItem(ProgressType.CleanUp, Parent is RepairForm);
        _progressItems.Add(ProgressType.CleanUp, item);
        progressItemPanel.Controls.Add(item);
        item.Location = new System.Drawing.Point(x, y);
        x += item.Height + 2;
      }

      // Items exist before the worker starts, because ProgressChanged only acts on steps found in
      // the dictionary.
      base.Activate();

      // Subscribing before RunWorkerAsync ensures that events raised as soon as DoWork begins
      // reach Progress.
      Listen(true);

      // ReportProgress throws unless WorkerReportsProgress is true, so it is set before the run
      // begins.
      _progressWorker.WorkerReportsProgress = true;
      _progressWorker.DoWork += ProgressStart;
      _progressWorker.ProgressChanged += ProgressChanged;
      _progressWorker.RunWorkerCompleted += ProgressCompleted;
      _progressWorker.RunWorkerAsync();
    }

    internal override void Localize()
    {
    }

    #endregion Internal Virtual Methods
  }
}
