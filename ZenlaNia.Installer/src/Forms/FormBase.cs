/*
 * Provides the shared frame for a borderless, page-by-page installer window: a header, a content
 * area holding one panel per page, and Back, Continue and Cancel buttons. Subclasses add pages
 * with AddPanel, and the order they are added in fixes each page's index. Continue validates the
 * current page, pushes its index onto the back history and calls the overridable ShowPage; Back
 * pops that history. RefreshInternal sets button state and layout from the current panel's type,
 * and OnClosing asks for confirmation except on error, finish and reduced-install pages. Drag
 * handlers are hooked onto every control so the window can be moved by its header.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using ZenlaNia.Installer.Controls.Custom;
using ZenlaNia.Installer.Controls.Installation;
using ZenlaNia.Installer.Properties;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Controls;

namespace ZenlaNia.Installer.Forms
{
  public class FormBase : Form
  {
    #region Variables

    [DllImportAttribute("Gdi32.dll")]
    private static extern IntPtr CreateRoundRectRgn(
      int nLeftRect,     // x-coordinate of upper-left corner
      int nTopRect,      // y-coordinate of upper-left corner
      int nRightRect,    // x-coordinate of lower-right corner
      int nBottomRect,   // y-coordinate of lower-right corner
      int nWidthEllipse, // width of ellipse
      int nHeightEllipse // height of ellipse
    );

    /// <summary>
    /// Page indices for Back, used as a stack: AddPanel pushes a 0 per page and Continue pushes the
    /// page it leaves. With three pages it starts as [0,0,0]; Continue from page 0 makes it
    /// [0,0,0,0], and Back pops the last entry to return to page 0.
    /// </summary>
    List<int> _backHistory = new List<int>();
    List<PanelBase> _panelList = new List<PanelBase>();
    Pen _borderPen = new Pen(Color.FromArgb(75, 75, 75));
    /// <summary>
    /// Index into _panelList, or -1 while the error page from ShowExpectionPanel is shown.
    /// </summary>
    private int _currentPage;
    /// <summary>
    /// Inset of the painted border from the client edge, in pixels.
    /// </summary>
    int _wBorderWidth = 2;
    /// <summary>
    /// Cursor offset recorded on mouse down and subtracted from the screen position while dragging.
    /// </summary>
    Point _startPoint;
    const int WM_NCHITTEST = 0x0084;
    const int HTCAPTION = 0x0002;

    #endregion

    #region Form

    protected override void OnPaint(PaintEventArgs e)
    {
      // The border is drawn after the base paint so it lies on top of the background.
      base.OnPaint(e);
      DrawBorder(e.Graphics);
    }


    protected override void OnClosing(CancelEventArgs e)
    {
      // The error page closes without asking.
      if (CurrentPage == -1) { return; } //Fehlerseite             

      // Abfrage, ob Abbruch gewollt.
      if (CurrentPage > 0 && CurrentPage < PanelList.Count && PanelList[CurrentPage] is ProgressPanel) { e.Cancel = true; }
      // A progress page past index 0 has already set e.Cancel above, and nothing in this method
      // clears it, so the window stays open whatever the answer. Finish pages and
      // ReducedInstallForm close without a question.
      if (PanelList[CurrentPage] is FinishPanel || this is ReducedInstallForm)
      {
        base.OnClosing(e);
        return;
      }

      string question;

      // The question depends on the concrete form and, for installs, on whether the install type
      // is an update.
      if (this is InstallForm)
      {
        if (InstallSettings.InstallType == InstallType.Citavi_Update) { question = Resources.Cancel_Update; }
        else { question = Resources.Cancel_Installation; }
      }
      else if (this is RepairForm) { question = Resources.Cancel_Repair; }
      else { question = Resources.Cancel_Installation; }

      // The caption is the product display name followed by the version. Only Yes lets the close
      // proceed, with DialogResult Cancel for the caller.
      if (MessageBox.Show(this, question, String.Format("{0} {1}", ResourceHelper.GetProductDisplayName(InstallSettings.InstallType), InstallSettings.ProductVersionString), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        DialogResult = DialogResult.Cancel;
        base.OnClosing(e);
      }
      else { e.Cancel = true; }
    }

    protected override void OnLoad(EventArgs e)
    {
      // Localize is virtual, so subclass texts are applied here as well. It is skipped in design
      // mode.
      if (!this.DesignMode)
      {
        Localize();
      }

      // Only direct children get the default font; in this layout that is mainPanel. Its children
      // inherit the font unless they set their own, as titleLabel does, which is why the title
      // font is set separately below.
      foreach (Control c in this.Controls)
      {
        c.Font = Environment.DefaultFont;
      }

      this.titleLabel.Font = Environment.DefaultTitleFont;
      this.nextButton.Image = ZenlaNia.Installer.Properties.Icons.ArrowBlueRight;
      this.backButton.Image = ZenlaNia.Installer.Properties.Icons.ArrowBlueLeft;

      base.OnLoad(e);
    }

    #endregion

    #region Constructor

    internal FormBase()
    {
      // Subscribed before InitializeComponent so that adding mainPanel there already runs
      // FormBase_ControlAdded, which hooks the drag handlers onto mainPanel and every control
      // inside it.
      ControlAdded += new ControlEventHandler(FormBase_ControlAdded);
      InitializeComponent();

      if (!DesignMode)
      {
        // The checkbox starts from the shared trace flag; traceCheckBox_CheckStateChanged writes
        // changes back.
        traceCheckBox.Checked = MainInstallerWrapper.EnableTrace;
        pictureBox1.Image = Icons.CitaviLogo1;
        // These handlers are for the form itself; child controls get theirs through
        // AddMouseEventHandler.
        this.MouseDown += new MouseEventHandler(Form_MouseDown);
        this.MouseMove += new MouseEventHandler(Form_MouseMove);

        BringToFront();
      }
    }

    #endregion

    #region Internal Properties

    internal Button BackButton { get { return backButton; } }
    internal List<int> BackHistory { get { return _backHistory; } }
    internal Button CancelButton { get { return cancelButton; } }
    internal int CurrentPage { get { return _currentPage; } set { _currentPage = value; } }
    internal Button NextButton { get { return nextButton; } }
    internal List<PanelBase> PanelList { get { return _panelList; } }
    internal Label TitleLabel { get { return titleLabel; } }

    #endregion

    #region Private Methods

    /// <summary>
    /// Hooks the drag handlers onto c and, recursively, onto all of its current children. Panels
    /// also get a ControlAdded subscription, so controls added later, such as pages that AddPanel
    /// puts into mainControlPanel, are hooked too.
    /// </summary>
    private void AddMouseEventHandler(Control c)
    {
      c.MouseDown += new System.Windows.Forms.MouseEventHandler(Form_MouseDown);
      c.MouseMove += new System.Windows.Forms.MouseEventHandler(Form_MouseMove);
      if (c.HasChildren) { foreach (Control subControl in c.Controls) { AddMouseEventHandler(subControl); } }
      if (c is Panel)
      {
        ((Panel)c).ControlAdded += new ControlEventHandler(FormBase_ControlAdded);
      }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// A page's position in _panelList is the index CurrentPage uses, so pages must be added in
    /// display order.
    /// </summary>
    internal void AddPanel(PanelBase panel)
    {
      _panelList.Add(panel);
      mainControlPanel.Controls.Add(panel);
      _backHistory.Add(0);
    }

    /// <summary>
    /// Draws a one-pixel rectangle inset by _wBorderWidth. For the 576x384 client size the corners
    /// are (2,2), (2,381), (573,381) and (573,2), which lie in the form's 3-pixel padding around
    /// the docked mainPanel.
    /// </summary>
    internal void DrawBorder(Graphics e)
    {
      // Nothing is drawn once disposal has begun.
      if (IsDisposed || Disposing) { return; }

      Point point1 = new Point(_wBorderWidth, _wBorderWidth);
      Point point2 = new Point(_wBorderWidth, ClientRectangle.Height - (1 + _wBorderWidth));
      Point point3 = new Point(ClientRectangle.Width - (1 + _wBorderWidth), ClientRectangle.Height - (1 + _wBorderWidth));
      Point point4 = new Point(ClientRectangle.Width - (1 + _wBorderWidth), _wBorderWidth);

      e.DrawLine(_borderPen, point1, point2);
      e.DrawLine(_borderPen, point2, point3);
      e.DrawLine(_borderPen, point3, point4);
      e.DrawLine(_borderPen, point4, point1);
    }

    internal virtual void Localize()
    {
      backButton.Text = Resources.Button_Back_Text;
      cancelButton.Text = Resources.Button_Cancel_Text;
      nextButton.Text = Resources.Button_Continue_Text;
    }

    internal void ShowStatusIcon(bool visible) { statusPictureBox.Visible = visible; }
    internal void SetStatusIcon(Icon image)
    {
      // The icon is converted because the picture box shows an Image.
      statusPictureBox.Image = image.ToBitmap();
      ShowStatusIcon(true);
    }
    internal void SetStatusIcon(Bitmap image)
    {
      statusPictureBox.Image = image;
      ShowStatusIcon(true);
    }

    internal void SetStepText(int currentStep, int maxStep)
    {

      // A currentStep of -1 hides the label. Otherwise Resources.InstallStep is formatted with
      // both numbers, for example 2 and 5.
      if (currentStep == -1)
      {
        installStepLabel.Visible = false;
        return;
      }
      installStepLabel.Text = String.Format(Resources.InstallStep, currentStep, maxStep);
      installStepLabel.Visible = true;
    }

    /// <summary>
    /// The base version only hides the trace checkbox once a page after the first is requested;
    /// subclasses override it to switch the visible panel.
    /// </summary>
    internal virtual void ShowPage(ref int currentPage)
    {
      if (traceCheckBox.Visible == true && currentPage > 0) { traceCheckBox.Visible = false; }
    }

    internal void ShowExpectionPanel(string text)
    {
      // Puts a new ErrorPanel on top of the page panels and leaves only Cancel usable. Setting
      // CurrentPage to -1 then makes OnClosing close without asking.
      ErrorPanel errPanel = new ErrorPanel();
      mainControlPanel.Controls.Add(errPanel);
      errPanel.ExceptionText = text;
      errPanel.BringToFront();
      nextButton.Enabled = false;
      backButton.Enabled = false;
      cancelButton.Enabled = true;
      _currentPage = -1;
    }

    /// <summary>
    /// Derives button state from the current index and panel type. Next is enabled except on the
    /// last page, Back shows on neither the first nor the last page, and Cancel is hidden on the
    /// last page. With four pages at index 3, Back and Cancel are hidden and Next is disabled until
    /// the finish branch below re-enables it.
    /// </summary>
    internal virtual void RefreshInternal()
    {
      // The Next state of the folder browser panel is left as it is here.
      if (!(PanelList[_currentPage] is InstallFolderBrowserPanel))
      {
        nextButton.Enabled = (_currentPage < _panelList.Count - 1);
      }

      backButton.Visible = (_currentPage == 0 || _currentPage == _panelList.Count - 1) ? false : true;

      backButton.Enabled = backButton.Visible;

      cancelButton.Visible = (_currentPage == _panelList.Count - 1) ? false : true;

      cancelButton.Enabled = cancelButton.Visible;

      if (PanelList[_currentPage] is FinishPanel)
      {
        // Resets the content x-position to its designer value of 181, undoing the shift to 151
        // that continueButton_Click makes for the progress page.
        mainControlPanel.Location = new System.Drawing.Point(181, mainControlPanel.Location.Y);
        NextButton.Visible = true;
        NextButton.Enabled = true;
        // Next takes the hidden Cancel button's place and becomes the finish button, without the
        // arrow image.
        NextButton.Location = CancelButton.Location;
        NextButton.Text = Resources.Button_Finish_Text;
        nextButton.Image = null;
        SetStatusIcon(Icons.Done);
      }


      else if (PanelList[_currentPage] is ProgressPanel)
      {
        // All three buttons are hidden while the progress panel is current.
        BackButton.Visible = false;
        CancelButton.Visible = false;
        NextButton.Visible = false;
      }
      else if (PanelList[_currentPage] is InstallLicensePanel)
      {
        // On the license page focus goes to Cancel rather than to the accept button.
        CancelButton.Focus();
        NextButton.Text = ZenlaNia.Installer.Properties.Resources.InstallLicensePanel_Accept_Button_Text;
      }
      else
      {
        NextButton.Focus();
        NextButton.Text = Resources.Button_Continue_Text;
      }
    }

    #endregion

    #region Event Handling

    private void backButton_Click(object sender, EventArgs e)
    {
      // Deactivates the current page, pops the last history entry and shows that page. Because
      // AddPanel seeds one 0 per page, extra pops land on page 0.
      _panelList[_currentPage].Activated = false;
      //Back Button can jump to any last visited page
      _currentPage = _backHistory[_backHistory.Count - 1];
      _backHistory.RemoveAt(_backHistory.Count - 1);
      ShowPage(ref  _currentPage); //this also calls activate panel
    }

    /// <summary>
    /// Goes through OnClosing, so the confirmation question applies.
    /// </summary>
    private void cancelButton_Click(object sender, EventArgs e) { Close(); }

    private void FormBase_ControlAdded(object sender, ControlEventArgs e)
    {
      AddMouseEventHandler(e.Control);
    }

    /// <summary>
    /// On the finish page the result of Validate is ignored and the form closes with OK. On any
    /// other page it advances one page only when the current panel validates.
    /// </summary>
    private void continueButton_Click(object sender, EventArgs e)
    {
      //### special case: Final PAGE:
      if (_panelList[_currentPage] is FinishPanel)
      {
        ((FinishPanel)PanelList[_currentPage]).Validate();
        //DialogResult.OK means to the parent form: the operation was successfull
        DialogResult = DialogResult.OK;
        Close();
        return;
      }

      if (_panelList[_currentPage].Validate())
      {
        _panelList[_currentPage].Activated = false;
        //Back Button can jump to any last visited page
        _backHistory.Add(_currentPage);
        //increase page index by one
        _currentPage++;
        ShowPage(ref _currentPage); //this also calls activate panel
      }


      // Checked after the possible advance, so it applies to the page now shown: the status icon
      // is hidden and the content moves 30 pixels left, from 181 to 151.
      if (PanelList[_currentPage] is ProgressPanel)
      {
        ShowStatusIcon(false);
        mainControlPanel.Location = new System.Drawing.Point(151, mainControlPanel.Location.Y);
      }
    }

    private void FormBase_KeyDown(object sender, KeyEventArgs e)
    {
      // Ctrl+T with no other modifier toggles the hidden trace checkbox. KeyPreview lets the form
      // see the key even when a child has focus.
      if (e.KeyCode == Keys.T && e.Modifiers == Keys.Control)
      {
        traceCheckBox.Visible = !traceCheckBox.Visible;
      }
    }

    private void Form_MouseDown(object sender, MouseEventArgs e)
    {
      _startPoint = new Point(e.X, e.Y);
    }

    private void Form_MouseMove(object sender, MouseEventArgs e)
    {
      // Dragging needs the left button and works only while the pointer is within the top 80
      // client pixels, inside the 82-pixel header band.
      if (e.Button != MouseButtons.Left) { return; }
      if (PointToClient(((Control)sender).PointToScreen(e.Location)).Y > 80) { return; }

      Point p = PointToScreen(e.Location);
      // The new location is the screen point minus the offset stored on mouse down.
      Point location = new Point(p.X - _startPoint.X, p.Y - _startPoint.Y);
      Location = location;
    }

    private void mainPanel_Paint(object sender, PaintEventArgs e)
    {
      DrawBorder(e.Graphics);
    }

    private void traceCheckBox_CheckStateChanged(object sender, EventArgs e)
    {
      MainInstallerWrapper.EnableTrace = traceCheckBox.Checked;
    }

    #endregion

    #region Dispose

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Windows Forms Designer Code

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel mainPanel;
    private System.Windows.Forms.Panel mainControlPanel;
    private System.Windows.Forms.Button backButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button nextButton;
    private ZenlaNia.Installer.Controls.LabelGradient topLabelGradient;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.CheckBox traceCheckBox;
    private System.Windows.Forms.Panel bottomPanel;
    private System.Windows.Forms.PictureBox statusPictureBox;
    private System.Windows.Forms.Label installStepLabel;



    /// <summary>
    /// FormBorderStyle None leaves the form without a system frame or title bar, so DrawBorder
    /// paints its edge and the drag handlers move it.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBase));
      this.mainPanel = new System.Windows.Forms.Panel();
      this.statusPictureBox = new System.Windows.Forms.PictureBox();
      this.bottomPanel = new System.Windows.Forms.Panel();
      this.installStepLabel = new System.Windows.Forms.Label();
      this.cancelButton = new System.Windows.Forms.Button();
      this.nextButton = new System.Windows.Forms.Button();
      this.backButton = new System.Windows.Forms.Button();
      this.traceCheckBox = new System.Windows.Forms.CheckBox();
      this.mainControlPanel = new System.Windows.Forms.Panel();
      this.topLabelGradient = new ZenlaNia.Installer.Controls.LabelGradient();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.titleLabel = new System.Windows.Forms.Label();
      this.mainPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).BeginInit();
      this.bottomPanel.SuspendLayout();
      this.topLabelGradient.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // mainPanel
      // 
      this.mainPanel.BackColor = System.Drawing.Color.White;
      this.mainPanel.Controls.Add(this.statusPictureBox);
      this.mainPanel.Controls.Add(this.bottomPanel);
      this.mainPanel.Controls.Add(this.traceCheckBox);
      this.mainPanel.Controls.Add(this.mainControlPanel);
      this.mainPanel.Controls.Add(this.topLabelGradient);
      this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainPanel.Location = new System.Drawing.Point(3, 3);
      this.mainPanel.Margin = new System.Windows.Forms.Padding(0);
      this.mainPanel.Name = "mainPanel";
      this.mainPanel.Size = new System.Drawing.Size(570, 378);
      this.mainPanel.TabIndex = 13;
      // 
      // statusPictureBox
      // 
      this.statusPictureBox.Location = new System.Drawing.Point(143, 110);
      this.statusPictureBox.Name = "statusPictureBox";
      this.statusPictureBox.Size = new System.Drawing.Size(32, 32);
      this.statusPictureBox.TabIndex = 20;
      this.statusPictureBox.TabStop = false;
      // 
      // bottomPanel
      // 
      this.bottomPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
      this.bottomPanel.Controls.Add(this.installStepLabel);
      this.bottomPanel.Controls.Add(this.cancelButton);
      this.bottomPanel.Controls.Add(this.nextButton);
      this.bottomPanel.Controls.Add(this.backButton);
      this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.bottomPanel.Location = new System.Drawing.Point(0, 335);
      this.bottomPanel.Margin = new System.Windows.Forms.Padding(0);
      this.bottomPanel.Name = "bottomPanel";
      this.bottomPanel.Size = new System.Drawing.Size(570, 43);
      this.bottomPanel.TabIndex = 19;
      // 
      // installStepLabel
      // 
      this.installStepLabel.AutoSize = true;
      this.installStepLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(70)))), ((int)(((byte)(163)))));
      this.installStepLabel.Location = new System.Drawing.Point(20, 14);
      this.installStepLabel.Name = "installStepLabel";
      this.installStepLabel.Size = new System.Drawing.Size(0, 17);
      this.installStepLabel.TabIndex = 17;
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(464, 10);
      this.cancelButton.Margin = new System.Windows.Forms.Padding(10, 0, 5, 5);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(95, 23);
      this.cancelButton.TabIndex = 14;
      this.cancelButton.Text = "Abbrechen";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // nextButton
      // 
      this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.nextButton.Image = global::ZenlaNia.Installer.Properties.Resources.ArrowBlueRight;
      this.nextButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.nextButton.Location = new System.Drawing.Point(359, 10);
      this.nextButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 10);
      this.nextButton.Name = "nextButton";
      this.nextButton.Size = new System.Drawing.Size(95, 23);
      this.nextButton.TabIndex = 15;
      this.nextButton.Text = "Weiter";
      this.nextButton.UseVisualStyleBackColor = true;
      this.nextButton.Click += new System.EventHandler(this.continueButton_Click);
      // 
      // backButton
      // 
      this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.backButton.Enabled = false;
      this.backButton.Image = ((System.Drawing.Image)(resources.GetObject("backButton.Image")));
      this.backButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.backButton.Location = new System.Drawing.Point(254, 10);
      this.backButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 5);
      this.backButton.Name = "backButton";
      this.backButton.Size = new System.Drawing.Size(95, 23);
      this.backButton.TabIndex = 16;
      this.backButton.Text = "Zurück";
      this.backButton.UseVisualStyleBackColor = true;
      this.backButton.Click += new System.EventHandler(this.backButton_Click);
      // 
      // traceCheckBox
      // 
      this.traceCheckBox.AutoSize = true;
      this.traceCheckBox.Location = new System.Drawing.Point(3, 306);
      this.traceCheckBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
      this.traceCheckBox.Name = "traceCheckBox";
      this.traceCheckBox.Size = new System.Drawing.Size(202, 21);
      this.traceCheckBox.TabIndex = 17;
      this.traceCheckBox.Text = "Ablaufverfolgung aktivieren";
      this.traceCheckBox.UseVisualStyleBackColor = true;
      this.traceCheckBox.Visible = false;
      this.traceCheckBox.CheckStateChanged += new System.EventHandler(this.traceCheckBox_CheckStateChanged);
      // 
      // mainControlPanel
      // 
      this.mainControlPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.mainControlPanel.Location = new System.Drawing.Point(181, 93);
      this.mainControlPanel.Margin = new System.Windows.Forms.Padding(40, 10, 17, 10);
      this.mainControlPanel.Name = "mainControlPanel";
      this.mainControlPanel.Size = new System.Drawing.Size(372, 235);
      this.mainControlPanel.TabIndex = 18;
      // 
      // topLabelGradient
      // 
      this.topLabelGradient.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
      this.topLabelGradient.Controls.Add(this.pictureBox1);
      this.topLabelGradient.Controls.Add(this.titleLabel);
      this.topLabelGradient.Dock = System.Windows.Forms.DockStyle.Top;
      this.topLabelGradient.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(228)))), ((int)(((byte)(244)))));
      this.topLabelGradient.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(183)))), ((int)(((byte)(228)))));
      this.topLabelGradient.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      this.topLabelGradient.Location = new System.Drawing.Point(0, 0);
      this.topLabelGradient.Margin = new System.Windows.Forms.Padding(0);
      this.topLabelGradient.Name = "topLabelGradient";
      this.topLabelGradient.Size = new System.Drawing.Size(570, 82);
      this.topLabelGradient.TabIndex = 12;
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = global::ZenlaNia.Installer.Properties.Resources.CitaviLogo;
      this.pictureBox1.Location = new System.Drawing.Point(0, 0);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(175, 82);
      this.pictureBox1.TabIndex = 1;
      this.pictureBox1.TabStop = false;
      // 
      // titleLabel
      // 
      this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.titleLabel.BackColor = System.Drawing.Color.Transparent;
      this.titleLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(70)))), ((int)(((byte)(163)))));
      this.titleLabel.Location = new System.Drawing.Point(179, 40);
      this.titleLabel.Margin = new System.Windows.Forms.Padding(0);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size(382, 33);
      this.titleLabel.TabIndex = 0;
      this.titleLabel.Text = "Test";
      // 
      // FormBase
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(576, 384);
      this.Controls.Add(this.mainPanel);
      this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.Name = "FormBase";
      this.Padding = new System.Windows.Forms.Padding(3);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Citavi Setup";
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormBase_KeyDown);
      this.mainPanel.ResumeLayout(false);
      this.mainPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).EndInit();
      this.bottomPanel.ResumeLayout(false);
      this.bottomPanel.PerformLayout();
      this.topLabelGradient.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
