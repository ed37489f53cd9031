namespace ZenlaNia.Citavi.Shell
{
  partial class CopyProjectDialog
  {
    private System.ComponentModel.IContainer components = null;
    private ZenlaNia.Controls.Button okButton;
    private ZenlaNia.Controls.Button cancelledButton;
    private System.Windows.Forms.Panel paddingPanel;
    private System.Windows.Forms.Panel contentPanel;
    private System.Windows.Forms.Panel openProjectPanel;
    private System.Windows.Forms.Panel cloudProjectPanel;
    private System.Windows.Forms.PictureBox cloudProjectPictureBox;
    private ZenlaNia.Controls.Label cloudProjectDescriptionLabel;
    private ZenlaNia.Controls.Label cloudProjectTitleLabel;
    private System.Windows.Forms.Panel sqliteProjectPanel;
    private ZenlaNia.Controls.Label sqliteProjectDescriptionLabel;
    private ZenlaNia.Controls.Label sqliteProjectTitleLabel;
    private System.Windows.Forms.PictureBox sqliteProjectPictureBox;
    private ZenlaNia.Controls.TabControl createProjectTabControl;
    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl sqliteProjectTabPageControl;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl cloudProjectTabPageControl;
    private ZenlaNia.Controls.TextEditor sqliteProjectNameTextEditor;
    private ZenlaNia.Controls.Label sqliteProjectNameLabel;
    private ZenlaNia.Controls.Label sqliteProjectFolderValueLabel;
    private ZenlaNia.Controls.Label sqliteProjectFolderLabel;
    private ZenlaNia.Controls.TextEditor cloudProjectNameTextEditor;
    private ZenlaNia.Controls.Label cloudProjectNameLabel;
    private ZenlaNia.Controls.Label cloudProjectShareProjectLabel;
    private ZenlaNia.Controls.CheckBox cloudProjectShareProjectCheckBox;
    private System.Windows.Forms.ToolTip projectFolderToolTip;
    private ZenlaNia.Controls.TabControl mainTabControl;
    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel archiveLocalProjectPanel;
    private ZenlaNia.Controls.FormattedLinkLabel archiveLocalProjectDescriptionLabel;
    private ZenlaNia.Controls.Label archiveLocalProjectTitleLabel;
    private System.Windows.Forms.Panel keepLocalProjectPanel;
    private ZenlaNia.Controls.FormattedLinkLabel keepLocalProjectDescriptionLabel;
    private ZenlaNia.Controls.Label keepLocalProjectTitleLabel;
    private ZenlaNia.Controls.Label localToCloudTitleLabel;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel keepCloudProjectPanel;
    private ZenlaNia.Controls.FormattedLinkLabel keepCloudProjectDescriptionLabel;
    private ZenlaNia.Controls.Label keepCloudProjectTitleLabel;
    private System.Windows.Forms.Panel deleteCloudProjectPanel;
    private ZenlaNia.Controls.FormattedLinkLabel deleteCloudProjectDescriptionLabel;
    private ZenlaNia.Controls.Label deleteCloudProjectTitleLabel;
    private ZenlaNia.Controls.Label cloudToLocalTitleLabel;
    private System.Windows.Forms.Panel buttonPanel;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      this.cloudProjectTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.cloudProjectShareProjectLabel = new ZenlaNia.Controls.Label();
      this.cloudProjectShareProjectCheckBox = new ZenlaNia.Controls.CheckBox();
      this.cloudProjectNameTextEditor = new ZenlaNia.Controls.TextEditor();
      this.cloudProjectNameLabel = new ZenlaNia.Controls.Label();
      this.sqliteProjectTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.sqliteProjectFolderValueLabel = new ZenlaNia.Controls.Label();
      this.sqliteProjectFolderLabel = new ZenlaNia.Controls.Label();
      this.sqliteProjectNameTextEditor = new ZenlaNia.Controls.TextEditor();
      this.sqliteProjectNameLabel = new ZenlaNia.Controls.Label();
      this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.contentPanel = new System.Windows.Forms.Panel();
      this.createProjectTabControl = new ZenlaNia.Controls.TabControl();
      this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
      this.openProjectPanel = new System.Windows.Forms.Panel();
      this.cloudProjectPanel = new System.Windows.Forms.Panel();
      this.cloudProjectDescriptionLabel = new ZenlaNia.Controls.Label();
      this.cloudProjectTitleLabel = new ZenlaNia.Controls.Label();
      this.cloudProjectPictureBox = new System.Windows.Forms.PictureBox();
      this.sqliteProjectPanel = new System.Windows.Forms.Panel();
      this.sqliteProjectDescriptionLabel = new ZenlaNia.Controls.Label();
      this.sqliteProjectTitleLabel = new ZenlaNia.Controls.Label();
      this.sqliteProjectPictureBox = new System.Windows.Forms.PictureBox();
      this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.panel1 = new System.Windows.Forms.Panel();
      this.archiveLocalProjectPanel = new System.Windows.Forms.Panel();
      this.archiveLocalProjectDescriptionLabel = new ZenlaNia.Controls.FormattedLinkLabel();
      this.archiveLocalProjectTitleLabel = new ZenlaNia.Controls.Label();
      this.keepLocalProjectPanel = new System.Windows.Forms.Panel();
      this.keepLocalProjectDescriptionLabel = new ZenlaNia.Controls.FormattedLinkLabel();
      this.keepLocalProjectTitleLabel = new ZenlaNia.Controls.Label();
      this.localToCloudTitleLabel = new ZenlaNia.Controls.Label();
      this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.panel2 = new System.Windows.Forms.Panel();
      this.keepCloudProjectPanel = new System.Windows.Forms.Panel();
      this.keepCloudProjectDescriptionLabel = new ZenlaNia.Controls.FormattedLinkLabel();
      this.keepCloudProjectTitleLabel = new ZenlaNia.Controls.Label();
      this.deleteCloudProjectPanel = new System.Windows.Forms.Panel();
      this.deleteCloudProjectDescriptionLabel = new ZenlaNia.Controls.FormattedLinkLabel();
      this.deleteCloudProjectTitleLabel = new ZenlaNia.Controls.Label();
      this.cloudToLocalTitleLabel = new ZenlaNia.Controls.Label();
      this.okButton = new ZenlaNia.Controls.Button();
      this.cancelledButton = new ZenlaNia.Controls.Button();
      this.paddingPanel = new System.Windows.Forms.Panel();
      this.mainTabControl = new ZenlaNia.Controls.TabControl();
      this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
      this.buttonPanel = new System.Windows.Forms.Panel();
      this.projectFolderToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.cloudProjectTabPageControl.SuspendLayout();
      this.sqliteProjectTabPageControl.SuspendLayout();
      this.ultraTabPageControl1.SuspendLayout();
      this.contentPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.createProjectTabControl)).BeginInit();
      this.createProjectTabControl.SuspendLayout();
      this.openProjectPanel.SuspendLayout();
      this.cloudProjectPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cloudProjectPictureBox)).BeginInit();
      this.sqliteProjectPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sqliteProjectPictureBox)).BeginInit();
      this.ultraTabPageControl2.SuspendLayout();
      this.panel1.SuspendLayout();
      this.archiveLocalProjectPanel.SuspendLayout();
      this.keepLocalProjectPanel.SuspendLayout();
      this.ultraTabPageControl3.SuspendLayout();
      this.panel2.SuspendLayout();
      this.keepCloudProjectPanel.SuspendLayout();
      this.deleteCloudProjectPanel.SuspendLayout();
      this.paddingPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
      this.mainTabControl.SuspendLayout();
      this.buttonPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // cloudProjectTabPageControl
      // 
      this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectShareProjectLabel);
      this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectShareProjectCheckBox);
      this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectNameTextEditor);
      this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectNameLabel);
      this.cloudProjectTabPageControl.Location = new System.Drawing.Point(0, 0);
      this.cloudProjectTabPageControl.Name = "cloudProjectTabPageControl";
      this.cloudProjectTabPageControl.Size = new System.Drawing.Size(594, 83);
      // 
      // cloudProjectShareProjectLabel
      // 
      this.cloudProjectShareProjectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cloudProjectShareProjectLabel.AutoSize = false;
      this.cloudProjectShareProjectLabel.Location = new System.Drawing.Point(166, 51);
      this.cloudProjectShareProjectLabel.Name = "cloudProjectShareProjectLabel";
      this.cloudProjectShareProjectLabel.Size = new System.Drawing.Size(428, 36);
      this.cloudProjectShareProjectLabel.TabIndex = 5;
      this.cloudProjectShareProjectLabel.Text = "Sie können das Projekt auch zu einem späteren Zeitpunkt freigeben.";
      // 
      // cloudProjectShareProjectCheckBox
      // 
      this.cloudProjectShareProjectCheckBox.AutoSize = true;
      this.cloudProjectShareProjectCheckBox.Location = new System.Drawing.Point(150, 31);
      this.cloudProjectShareProjectCheckBox.Margin = new System.Windows.Forms.Padding(0, 10, 0, 1);
      this.cloudProjectShareProjectCheckBox.Name = "cloudProjectShareProjectCheckBox";
      this.cloudProjectShareProjectCheckBox.Size = new System.Drawing.Size(181, 19);
      this.cloudProjectShareProjectCheckBox.TabIndex = 4;
      this.cloudProjectShareProjectCheckBox.Text = "Nach dem Anlegen freigeben";
      this.cloudProjectShareProjectCheckBox.UseVisualStyleBackColor = true;
      // 
      // cloudProjectNameTextEditor
      // 
      this.cloudProjectNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cloudProjectNameTextEditor.Location = new System.Drawing.Point(150, 0);
      this.cloudProjectNameTextEditor.Name = "cloudProjectNameTextEditor";
      this.cloudProjectNameTextEditor.Size = new System.Drawing.Size(444, 21);
      this.cloudProjectNameTextEditor.TabIndex = 3;
      this.cloudProjectNameTextEditor.Tag = "";
      this.cloudProjectNameTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.projectNameTextEditor_KeyDown);
      // 
      // cloudProjectNameLabel
      // 
      this.cloudProjectNameLabel.Location = new System.Drawing.Point(0, 2);
      this.cloudProjectNameLabel.Name = "cloudProjectNameLabel";
      this.cloudProjectNameLabel.Size = new System.Drawing.Size(77, 15);
      this.cloudProjectNameLabel.TabIndex = 2;
      this.cloudProjectNameLabel.Text = "Projektname:";
      // 
      // sqliteProjectTabPageControl
      // 
      this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectFolderValueLabel);
      this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectFolderLabel);
      this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectNameTextEditor);
      this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectNameLabel);
      this.sqliteProjectTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
      this.sqliteProjectTabPageControl.Name = "sqliteProjectTabPageControl";
      this.sqliteProjectTabPageControl.Size = new System.Drawing.Size(594, 83);
      // 
      // sqliteProjectFolderValueLabel
      // 
      this.sqliteProjectFolderValueLabel.Location = new System.Drawing.Point(147, 27);
      this.sqliteProjectFolderValueLabel.Name = "sqliteProjectFolderValueLabel";
      this.sqliteProjectFolderValueLabel.Size = new System.Drawing.Size(54, 15);
      this.sqliteProjectFolderValueLabel.TabIndex = 3;
      this.sqliteProjectFolderValueLabel.Text = "Standard";
      // 
      // sqliteProjectFolderLabel
      // 
      this.sqliteProjectFolderLabel.Location = new System.Drawing.Point(0, 27);
      this.sqliteProjectFolderLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
      this.sqliteProjectFolderLabel.Name = "sqliteProjectFolderLabel";
      this.sqliteProjectFolderLabel.Size = new System.Drawing.Size(70, 15);
      this.sqliteProjectFolderLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
      this.sqliteProjectFolderLabel.TabIndex = 2;
      this.sqliteProjectFolderLabel.TabStop = true;
      this.sqliteProjectFolderLabel.Text = "Speicherort:";
      this.sqliteProjectFolderLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.sqlliteProjectFolderLabel_LinkClicked);
      // 
      // sqliteProjectNameTextEditor
      // 
      this.sqliteProjectNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.sqliteProjectNameTextEditor.Location = new System.Drawing.Point(150, 0);
      this.sqliteProjectNameTextEditor.Name = "sqliteProjectNameTextEditor";
      this.sqliteProjectNameTextEditor.Size = new System.Drawing.Size(444, 21);
      this.sqliteProjectNameTextEditor.TabIndex = 1;
      this.sqliteProjectNameTextEditor.Tag = "ProjectName";
      this.sqliteProjectNameTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.projectNameTextEditor_KeyDown);
      // 
      // sqliteProjectNameLabel
      // 
      this.sqliteProjectNameLabel.Location = new System.Drawing.Point(0, 2);
      this.sqliteProjectNameLabel.Name = "sqliteProjectNameLabel";
      this.sqliteProjectNameLabel.Size = new System.Drawing.Size(77, 15);
      this.sqliteProjectNameLabel.TabIndex = 0;
      this.sqliteProjectNameLabel.Text = "Projektname:";
      // 
      // ultraTabPageControl1
      // 
      this.ultraTabPageControl1.Controls.Add(this.contentPanel);
      this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabPageControl1.Name = "ultraTabPageControl1";
      this.ultraTabPageControl1.Size = new System.Drawing.Size(594, 272);
      // 
      // contentPanel
      // 
      this.contentPanel.Controls.Add(this.createProjectTabControl);
      this.contentPanel.Controls.Add(this.openProjectPanel);
      this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.contentPanel.Location = new System.Drawing.Point(0, 0);
      this.contentPanel.Name = "contentPanel";
      this.contentPanel.Size = new System.Drawing.Size(594, 272);
      this.contentPanel.TabIndex = 0;
      // 
      // createProjectTabControl
      // 
      this.createProjectTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
      this.createProjectTabControl.Controls.Add(this.sqliteProjectTabPageControl);
      this.createProjectTabControl.Controls.Add(this.cloudProjectTabPageControl);
      this.createProjectTabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.createProjectTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
      this.createProjectTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
      this.createProjectTabControl.Location = new System.Drawing.Point(0, 189);
      this.createProjectTabControl.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
      this.createProjectTabControl.Name = "createProjectTabControl";
      this.createProjectTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
      this.createProjectTabControl.Size = new System.Drawing.Size(594, 83);
      this.createProjectTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
      this.createProjectTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
      this.createProjectTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
      this.createProjectTabControl.TabIndex = 6;
      ultraTab1.Key = "DesktopCloud";
      ultraTab1.TabPage = this.cloudProjectTabPageControl;
      ultraTab1.Text = "DesktopCloud";
      ultraTab2.Key = "DesktopSQLite";
      ultraTab2.TabPage = this.sqliteProjectTabPageControl;
      ultraTab2.Text = "DesktopSQLite";
      this.createProjectTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
      this.createProjectTabControl.TabStop = false;
      // 
      // ultraTabSharedControlsPage1
      // 
      this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
      this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(594, 83);
      // 
      // openProjectPanel
      // 
      this.openProjectPanel.Controls.Add(this.cloudProjectPanel);
      this.openProjectPanel.Controls.Add(this.sqliteProjectPanel);
      this.openProjectPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.openProjectPanel.Location = new System.Drawing.Point(0, 0);
      this.openProjectPanel.Name = "openProjectPanel";
      this.openProjectPanel.Size = new System.Drawing.Size(594, 155);
      this.openProjectPanel.TabIndex = 5;
      // 
      // cloudProjectPanel
      // 
      this.cloudProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cloudProjectPanel.Controls.Add(this.cloudProjectDescriptionLabel);
      this.cloudProjectPanel.Controls.Add(this.cloudProjectTitleLabel);
      this.cloudProjectPanel.Controls.Add(this.cloudProjectPictureBox);
      this.cloudProjectPanel.Location = new System.Drawing.Point(0, 0);
      this.cloudProjectPanel.Name = "cloudProjectPanel";
      this.cloudProjectPanel.Size = new System.Drawing.Size(594, 70);
      this.cloudProjectPanel.TabIndex = 0;
      this.cloudProjectPanel.Tag = "DesktopCloud";
      this.cloudProjectPanel.Click += new System.EventHandler(this.Control_Click);
      this.cloudProjectPanel.Enter += new System.EventHandler(this.Control_Click);
      this.cloudProjectPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
      // 
      // cloudProjectDescriptionLabel
      // 
      this.cloudProjectDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cloudProjectDescriptionLabel.AutoSize = false;
      this.cloudProjectDescriptionLabel.Location = new System.Drawing.Point(43, 27);
      this.cloudProjectDescriptionLabel.Name = "cloudProjectDescriptionLabel";
      this.cloudProjectDescriptionLabel.Size = new System.Drawing.Size(547, 33);
      this.cloudProjectDescriptionLabel.TabIndex = 2;
      this.cloudProjectDescriptionLabel.Tag = "DesktopCloud";
      this.cloudProjectDescriptionLabel.Text = "Cloud-Projekte können Sie auf jedem Computer mit Citavi 6 öffnen und bei Bedarf w" +
    "eltweit freigeben.";
      this.cloudProjectDescriptionLabel.Click += new System.EventHandler(this.Control_Click);
      this.cloudProjectDescriptionLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
      // 
      // cloudProjectTitleLabel
      // 
      this.cloudProjectTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cloudProjectTitleLabel.AutoSize = false;
      this.cloudProjectTitleLabel.Location = new System.Drawing.Point(42, 5);
      this.cloudProjectTitleLabel.Name = "cloudProjectTitleLabel";
      this.cloudProjectTitleLabel.Size = new System.Drawing.Size(547, 21);
      this.cloudProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading2;
      this.cloudProjectTitleLabel.TabIndex = 1;
      this.cloudProjectTitleLabel.Tag = "DesktopCloud";
      this.cloudProjectTitleLabel.Text = "Projektkopie in der Cloud erstellen";
      this.cloudProjectTitleLabel.Click += new System.EventHandler(this.Control_Click);
      this.cloudProjectTitleLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
      // 
      // cloudProjectPictureBox
      // 
      this.cloudProjectPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.ProjectType_Cloud_32;
      this.cloudProjectPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.cloudProjectPictureBox.Location = new System.Drawing.Point(5, 5);
      this.cloudProjectPictureBox.Margin = new System.Windows.Forms.Padding(5);
      this.cloudProjectPictureBox.Name = "cloudProjectPictureBox";
      this.cloudProjectPictureBox.Size = new System.Drawing.Size(32, 32);
      this.cloudProjectPictureBox.TabIndex = 0;
      this.cloudProjectPictureBox.TabStop = false;
      this.cloudProjectPictureBox.Tag = "DesktopCloud";
      this.cloudProjectPictureBox.Click += new System.EventHandler(this.Control_Click);
      this.cloudProjectPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
      // 
      // sqliteProjectPanel
      // 
      this.sqliteProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.sqliteProjectPanel.Controls.Add(this.sqliteProjectDescriptionLabel);
      this.sqliteProjectPanel.Controls.Add(this.sqliteProjectTitleLabel);
      this.sqliteProjectPanel.Controls.Add(this.sqliteProjectPictureBox);
      this.sqliteProjectPanel.Location = new System.Drawing.Point(0, 76);
      this.sqliteProjectPanel.Name = "sqliteProjectPanel";
      this.sqliteProjectPanel.Size = new System.Drawing.Size(594, 70);
      this.sqliteProjectPanel.TabIndex = 0;
      this.sqliteProjectPanel.Tag = "DesktopSQLite";
      this.sqliteProjectPanel.Click += new System.EventHandler(this.Control_Click);
      this.sqliteProjectPanel.Enter += new System.EventHandler(this.Control_Click);
      this.sqliteProjectPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
      // 
      // sqliteProjectDescriptionLabel
      // 
      this.sqliteProjectDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.sqliteProjectDescriptionLabel.AutoSize = false;
      this.sqliteProjectDescriptionLabel.Location = new System.Drawing.Point(43, 27);
      this.sqliteProjectDescriptionLabel.Name = "sqliteProjectDescriptionLabel";
      this.sqliteProjectDescriptionLabel.Size = new System.Drawing.Size(547, 33);
      this.sqliteProjectDescriptionLabel.TabIndex = 2;
      this.sqliteProjectDescriptionLabel.Tag = "DesktopSQLite";
      this.sqliteProjectDescriptionLabel.Text = "Die Projektkopie wird auf Ihrer Festplatte oder einem Netzlaufwerk angelegt.";
      this.sqliteProjectDescriptionLabel.Click += new System.EventHandler(this.Control_Click);
      this.sqliteProjectDescriptionLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
      // 
      // sqliteProjectTitleLabel
      // 
      this.sqliteProjectTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.sqliteProjectTitleLabel.AutoSize = false;
      this.sqliteProjectTitleLabel.Location = new System.Drawing.Point(42, 5);
      this.sqliteProjectTitleLabel.Name = "sqliteProjectTitleLabel";
      this.sqliteProjectTitleLabel.Size = new System.Drawing.Size(547, 21);
      this.sqliteProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading2;
      this.sqliteProjectTitleLabel.TabIndex = 1;
      this.sqliteProjectTitleLabel.Tag = "DesktopSQLite";
      this.sqliteProjectTitleLabel.Text = "Lokale Projektkopie erstellen";
      this.sqliteProjectTitleLabel.Click += new System.EventHandler(this.Control_Click);
      this.sqliteProjectTitleLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
      // 
      // sqliteProjectPictureBox
      // 
      this.sqliteProjectPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.ProjectType_SQLite_32;
      this.sqliteProjectPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.sqliteProjectPictureBox.Location = new System.Drawing.Point(5, 5);
      this.sqliteProjectPictureBox.Margin = new System.Windows.Forms.Padding(5);
      this.sqliteProjectPictureBox.Name = "sqliteProjectPictureBox";
      this.sqliteProjectPictureBox.Size = new System.Drawing.Size(32, 32);
      this.sqliteProjectPictureBox.TabIndex = 0;
      this.sqliteProjectPictureBox.TabStop = false;
      this.sqliteProjectPictureBox.Tag = "DesktopSQLite";
      this.sqliteProjectPictureBox.Click += new System.EventHandler(this.Control_Click);
      this.sqliteProjectPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
      // 
      // ultraTabPageControl2
      // 
      this.ultraTabPageControl2.Controls.Add(this.panel1);
      this.ultraTabPageControl2.Controls.Add(this.localToCloudTitleLabel);
      this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabPageControl2.Name = "ultraTabPageControl2";
      this.ultraTabPageControl2.Size = new System.Drawing.Size(594, 272);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.archiveLocalProjectPanel);
      this.panel1.Controls.Add(this.keepLocalProjectPanel);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 42);
      this.panel1.Name = "panel1";
      this.panel1.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
      this.panel1.Size = new System.Drawing.Size(594, 230);
      this.panel1.TabIndex = 6;
      // 
      // archiveLocalProjectPanel
      // 
      this.archiveLocalProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.archiveLocalProjectPanel.Controls.Add(this.archiveLocalProjectDescriptionLabel);
      this.archiveLocalProjectPanel.Controls.Add(this.archiveLocalProjectTitleLabel);
      this.archiveLocalProjectPanel.Location = new System.Drawing.Point(0, 20);
      this.archiveLocalProjectPanel.Name = "archiveLocalProjectPanel";
      this.archiveLocalProjectPanel.Padding = new System.Windows.Forms.Padding(5);
      this.archiveLocalProjectPanel.Size = new System.Drawing.Size(594, 70);
      this.archiveLocalProjectPanel.TabIndex = 0;
      this.archiveLocalProjectPanel.Tag = "True";
      this.archiveLocalProjectPanel.Click += new System.EventHandler(this.LocalToCloudControl_Click);
      this.archiveLocalProjectPanel.Enter += new System.EventHandler(this.LocalToCloudControl_Click);
      // 
      // archiveLocalProjectDescriptionLabel
      // 
      appearance9.FontData.UnderlineAsString = "True";
      this.archiveLocalProjectDescriptionLabel.ActiveLinkAppearance = appearance9;
      appearance10.FontData.BoldAsString = "False";
      appearance10.FontData.ItalicAsString = "False";
      appearance10.FontData.Name = "Segoe UI";
      appearance10.FontData.SizeInPoints = 9F;
      appearance10.FontData.StrikeoutAsString = "False";
      appearance10.FontData.UnderlineAsString = "False";
      appearance10.ForeColor = System.Drawing.Color.DimGray;
      this.archiveLocalProjectDescriptionLabel.Appearance = appearance10;
      this.archiveLocalProjectDescriptionLabel.AutoSize = true;
      this.archiveLocalProjectDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
      appearance12.FontData.UnderlineAsString = "True";
      this.archiveLocalProjectDescriptionLabel.HotTrackLinkAppearance = appearance12;
      appearance11.FontData.UnderlineAsString = "False";
      appearance11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
      this.archiveLocalProjectDescriptionLabel.LinkAppearance = appearance11;
      this.archiveLocalProjectDescriptionLabel.Location = new System.Drawing.Point(5, 26);
      this.archiveLocalProjectDescriptionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
      this.archiveLocalProjectDescriptionLabel.Name = "archiveLocalProjectDescriptionLabel";
      this.archiveLocalProjectDescriptionLabel.Padding = new System.Drawing.Size(2, 0);
      this.archiveLocalProjectDescriptionLabel.Size = new System.Drawing.Size(584, 33);
      this.archiveLocalProjectDescriptionLabel.TabIndex = 2;
      this.archiveLocalProjectDescriptionLabel.TabStop = true;
      this.archiveLocalProjectDescriptionLabel.Tag = "True";
      this.archiveLocalProjectDescriptionLabel.Value = "Das lokale Projekt wird mit allen Attachments in den Ordner <a href=\"OpenArchiveFo" +
    "lder\">Archive</a> verschoben und auf der Citavi-Startseite nicht mehr angezeigt."
    ;
      appearance14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
      this.archiveLocalProjectDescriptionLabel.VisitedLinkAppearance = appearance14;
      this.archiveLocalProjectDescriptionLabel.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.ArchiveLocalProjectDescriptionLabel_LinkClicked);
      this.archiveLocalProjectDescriptionLabel.Click += new System.EventHandler(this.LocalToCloudControl_Click);
      this.archiveLocalProjectDescriptionLabel.Enter += new System.EventHandler(this.LocalToCloudControl_Click);
      // 
      // archiveLocalProjectTitleLabel
      // 
      this.archiveLocalProjectTitleLabel.AutoSize = false;
      this.archiveLocalProjectTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this.archiveLocalProjectTitleLabel.Location = new System.Drawing.Point(5, 5);
      this.archiveLocalProjectTitleLabel.Name = "archiveLocalProjectTitleLabel";
      this.archiveLocalProjectTitleLabel.Size = new System.Drawing.Size(584, 21);
      this.archiveLocalProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading2;
      this.archiveLocalProjectTitleLabel.TabIndex = 1;
      this.archiveLocalProjectTitleLabel.Tag = "True";
      this.archiveLocalProjectTitleLabel.Text = "Das lokale Projekt archivieren und nur mit dem Cloud-Projekt weiterarbeiten";
      this.archiveLocalProjectTitleLabel.Click += new System.EventHandler(this.LocalToCloudControl_Click);
      this.archiveLocalProjectTitleLabel.Enter += new System.EventHandler(this.LocalToCloudControl_Click);
      // 
      // keepLocalProjectPanel
      // 
      this.keepLocalProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.keepLocalProjectPanel.Controls.Add(this.keepLocalProjectDescriptionLabel);
      this.keepLocalProjectPanel.Controls.Add(this.keepLocalProjectTitleLabel);
      this.keepLocalProjectPanel.Location = new System.Drawing.Point(0, 96);
      this.keepLocalProjectPanel.Name = "keepLocalProjectPanel";
      this.keepLocalProjectPanel.Padding = new System.Windows.Forms.Padding(5);
      this.keepLocalProjectPanel.Size = new System.Drawing.Size(594, 70);
      this.keepLocalProjectPanel.TabIndex = 0;
      this.keepLocalProjectPanel.Tag = "False";
      this.keepLocalProjectPanel.Click += new System.EventHandler(this.LocalToCloudControl_Click);
      this.keepLocalProjectPanel.Enter += new System.EventHandler(this.LocalToCloudControl_Click);
      // 
      // keepLocalProjectDescriptionLabel
      // 
      appearance15.FontData.UnderlineAsString = "True";
      this.keepLocalProjectDescriptionLabel.ActiveLinkAppearance = appearance15;
      appearance22.FontData.BoldAsString = "False";
      appearance22.FontData.ItalicAsString = "False";
      appearance22.FontData.Name = "Segoe UI";
      appearance22.FontData.SizeInPoints = 9F;
      appearance22.FontData.StrikeoutAsString = "False";
      appearance22.FontData.UnderlineAsString = "False";
      appearance22.ForeColor = System.Drawing.Color.DimGray;
      this.keepLocalProjectDescriptionLabel.Appearance = appearance22;
      this.keepLocalProjectDescriptionLabel.AutoSize = true;
      this.keepLocalProjectDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
      appearance19.FontData.UnderlineAsString = "True";
      this.keepLocalProjectDescriptionLabel.HotTrackLinkAppearance = appearance19;
      appearance18.FontData.UnderlineAsString = "False";
      appearance18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
      this.keepLocalProjectDescriptionLabel.LinkAppearance = appearance18;
      this.keepLocalProjectDescriptionLabel.Location = new System.Drawing.Point(5, 26);
      this.keepLocalProjectDescriptionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
      this.keepLocalProjectDescriptionLabel.Name = "keepLocalProjectDescriptionLabel";
      this.keepLocalProjectDescriptionLabel.Padding = new System.Drawing.Size(2, 0);
      this.keepLocalProjectDescriptionLabel.Size = new System.Drawing.Size(584, 17);
      this.keepLocalProjectDescriptionLabel.TabIndex = 4;
      this.keepLocalProjectDescriptionLabel.TabStop = true;
      this.keepLocalProjectDescriptionLabel.Tag = "False";
      this.keepLocalProjectDescriptionLabel.Value = "Das Cloud-Projekt und das lokale Projekt sind nicht miteinander verbunden und wer" +
    "den nicht synchronisiert.";
      appearance20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
      this.keepLocalProjectDescriptionLabel.VisitedLinkAppearance = appearance20;
      this.keepLocalProjectDescriptionLabel.Click += new System.EventHandler(this.LocalToCloudControl_Click);
      this.keepLocalProjectDescriptionLabel.Enter += new System.EventHandler(this.LocalToCloudControl_Click);
      // 
      // keepLocalProjectTitleLabel
      // 
      this.keepLocalProjectTitleLabel.AutoSize = false;
      this.keepLocalProjectTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this.keepLocalProjectTitleLabel.Location = new System.Drawing.Point(5, 5);
      this.keepLocalProjectTitleLabel.Name = "keepLocalProjectTitleLabel";
      this.keepLocalProjectTitleLabel.Size = new System.Drawing.Size(584, 21);
      this.keepLocalProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading2;
      this.keepLocalProjectTitleLabel.TabIndex = 3;
      this.keepLocalProjectTitleLabel.Tag = "False";
      this.keepLocalProjectTitleLabel.Text = "Das lokale Projekt behalten  ";
      this.keepLocalProjectTitleLabel.Click += new System.EventHandler(this.LocalToCloudControl_Click);
      this.keepLocalProjectTitleLabel.Enter += new System.EventHandler(this.LocalToCloudControl_Click);
      // 
      // localToCloudTitleLabel
      // 
      this.localToCloudTitleLabel.AutoSize = false;
      this.localToCloudTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this.localToCloudTitleLabel.Location = new System.Drawing.Point(0, 0);
      this.localToCloudTitleLabel.Name = "localToCloudTitleLabel";
      this.localToCloudTitleLabel.ShowFocusRectangle = false;
      this.localToCloudTitleLabel.Size = new System.Drawing.Size(594, 42);
      this.localToCloudTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Small;
      this.localToCloudTitleLabel.TabIndex = 7;
      this.localToCloudTitleLabel.Text = "Citavi erstellt eine Cloud-Kopie dieses lokalen Projekts. Was soll danach mit dem" +
    " Original geschehen?";
      // 
      // ultraTabPageControl3
      // 
      this.ultraTabPageControl3.Controls.Add(this.panel2);
      this.ultraTabPageControl3.Controls.Add(this.cloudToLocalTitleLabel);
      this.ultraTabPageControl3.Location = new System.Drawing.Point(0, 0);
      this.ultraTabPageControl3.Name = "ultraTabPageControl3";
      this.ultraTabPageControl3.Size = new System.Drawing.Size(594, 272);
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.keepCloudProjectPanel);
      this.panel2.Controls.Add(this.deleteCloudProjectPanel);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(0, 42);
      this.panel2.Name = "panel2";
      this.panel2.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
      this.panel2.Size = new System.Drawing.Size(594, 230);
      this.panel2.TabIndex = 7;
      // 
      // keepCloudProjectPanel
      // 
      this.keepCloudProjectPanel.Controls.Add(this.keepCloudProjectDescriptionLabel);
      this.keepCloudProjectPanel.Controls.Add(this.keepCloudProjectTitleLabel);
      this.keepCloudProjectPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.keepCloudProjectPanel.Location = new System.Drawing.Point(0, 90);
      this.keepCloudProjectPanel.Name = "keepCloudProjectPanel";
      this.keepCloudProjectPanel.Padding = new System.Windows.Forms.Padding(5);
      this.keepCloudProjectPanel.Size = new System.Drawing.Size(594, 70);
      this.keepCloudProjectPanel.TabIndex = 0;
      this.keepCloudProjectPanel.Tag = "False";
      this.keepCloudProjectPanel.Click += new System.EventHandler(this.CloudToLocalControl_Click);
      this.keepCloudProjectPanel.Enter += new System.EventHandler(this.CloudToLocalControl_Click);
      // 
      // keepCloudProjectDescriptionLabel
      // 
      appearance17.FontData.UnderlineAsString = "True";
      this.keepCloudProjectDescriptionLabel.ActiveLinkAppearance = appearance17;
      appearance16.ForeColor = System.Drawing.Color.DimGray;
      this.keepCloudProjectDescriptionLabel.Appearance = appearance16;
      this.keepCloudProjectDescriptionLabel.AutoSize = true;
      this.keepCloudProjectDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
      appearance13.FontData.UnderlineAsString = "True";
      this.keepCloudProjectDescriptionLabel.HotTrackLinkAppearance = appearance13;
      appearance21.FontData.UnderlineAsString = "False";
      appearance21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
      this.keepCloudProjectDescriptionLabel.LinkAppearance = appearance21;
      this.keepCloudProjectDescriptionLabel.Location = new System.Drawing.Point(5, 26);
      this.keepCloudProjectDescriptionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
      this.keepCloudProjectDescriptionLabel.Name = "keepCloudProjectDescriptionLabel";
      this.keepCloudProjectDescriptionLabel.Padding = new System.Drawing.Size(2, 0);
      this.keepCloudProjectDescriptionLabel.Size = new System.Drawing.Size(584, 17);
      this.keepCloudProjectDescriptionLabel.TabIndex = 4;
      this.keepCloudProjectDescriptionLabel.TabStop = true;
      this.keepCloudProjectDescriptionLabel.Tag = "False";
      this.keepCloudProjectDescriptionLabel.Value = "Das Cloud-Projekt und das lokale Projekt sind nicht miteinander verbunden und wer" +
    "den nicht synchronisiert.";
      appearance24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
      this.keepCloudProjectDescriptionLabel.VisitedLinkAppearance = appearance24;
      this.keepCloudProjectDescriptionLabel.Click += new System.EventHandler(this.CloudToLocalControl_Click);
      this.keepCloudProjectDescriptionLabel.Enter += new System.EventHandler(this.CloudToLocalControl_Click);
      // 
      // keepCloudProjectTitleLabel
      // 
      this.keepCloudProjectTitleLabel.AutoSize = false;
      this.keepCloudProjectTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this.keepCloudProjectTitleLabel.Location = new System.Drawing.Point(5, 5);
      this.keepCloudProjectTitleLabel.Name = "keepCloudProjectTitleLabel";
      this.keepCloudProjectTitleLabel.Size = new System.Drawing.Size(584, 21);
      this.keepCloudProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading2;
      this.keepCloudProjectTitleLabel.TabIndex = 3;
      this.keepCloudProjectTitleLabel.Tag = "False";
      this.keepCloudProjectTitleLabel.Text = "Das Cloud-Projekt behalten";
      this.keepCloudProjectTitleLabel.Click += new System.EventHandler(this.CloudToLocalControl_Click);
      this.keepCloudProjectTitleLabel.Enter += new System.EventHandler(this.CloudToLocalControl_Click);
      // 
      // deleteCloudProjectPanel
      // 
      this.deleteCloudProjectPanel.Controls.Add(this.deleteCloudProjectDescriptionLabel);
      this.deleteCloudProjectPanel.Controls.Add(this.deleteCloudProjectTitleLabel);
      this.deleteCloudProjectPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.deleteCloudProjectPanel.Location = new System.Drawing.Point(0, 20);
      this.deleteCloudProjectPanel.Name = "deleteCloudProjectPanel";
      this.deleteCloudProjectPanel.Padding = new System.Windows.Forms.Padding(5);
      this.deleteCloudProjectPanel.Size = new System.Drawing.Size(594, 70);
      this.deleteCloudProjectPanel.TabIndex = 0;
      this.deleteCloudProjectPanel.Tag = "True";
      this.deleteCloudProjectPanel.Click += new System.EventHandler(this.CloudToLocalControl_Click);
      this.deleteCloudProjectPanel.Enter += new System.EventHandler(this.CloudToLocalControl_Click);
      // 
      // deleteCloudProjectDescriptionLabel
      // 
      appearance23.FontData.UnderlineAsString = "True";
      this.deleteCloudProjectDescriptionLabel.ActiveLinkAppearance = appearance23;
      appearance26.FontData.BoldAsString = "False";
      appearance26.FontData.ItalicAsString = "False";
      appearance26.FontData.Name = "Segoe UI";
      appearance26.FontData.SizeInPoints = 9F;
      appearance26.FontData.StrikeoutAsString = "False";
      appearance26.FontData.UnderlineAsString = "False";
      appearance26.ForeColor = System.Drawing.Color.DimGray;
      this.deleteCloudProjectDescriptionLabel.Appearance = appearance26;
      this.deleteCloudProjectDescriptionLabel.AutoSize = true;
      this.deleteCloudProjectDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
      appearance28.FontData.UnderlineAsString = "True";
      this.deleteCloudProjectDescriptionLabel.HotTrackLinkAppearance = appearance28;
      appearance27.FontData.UnderlineAsString = "False";
      appearance27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
      this.deleteCloudProjectDescriptionLabel.LinkAppearance = appearance27;
      this.deleteCloudProjectDescriptionLabel.Location = new System.Drawing.Point(5, 26);
      this.deleteCloudProjectDescriptionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
      this.deleteCloudProjectDescriptionLabel.Name = "deleteCloudProjectDescriptionLabel";
      this.deleteCloudProjectDescriptionLabel.Padding = new System.Drawing.Size(2, 0);
      this.deleteCloudProjectDescriptionLabel.Size = new System.Drawing.Size(584, 17);
      this.deleteCloudProjectDescriptionLabel.TabIndex = 2;
      this.deleteCloudProjectDescriptionLabel.TabStop = true;
      this.deleteCloudProjectDescriptionLabel.Tag = "True";
      this.deleteCloudProjectDescriptionLabel.Value = "Wenn Sie ausschließlich mit dem lokalen Projekt weiterarbeiten, empfehlen wir, d" +
    "as Cloud-Projekt zu löschen.";
      appearance25.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
      this.deleteCloudProjectDescriptionLabel.VisitedLinkAppearance = appearance25;
      this.deleteCloudProjectDescriptionLabel.Click += new System.EventHandler(this.CloudToLocalControl_Click);
      this.deleteCloudProjectDescriptionLabel.Enter += new System.EventHandler(this.CloudToLocalControl_Click);
      // 
      // deleteCloudProjectTitleLabel
      // 
      this.deleteCloudProjectTitleLabel.AutoSize = false;
      this.deleteCloudProjectTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this.deleteCloudProjectTitleLabel.Location = new System.Drawing.Point(5, 5);
      this.deleteCloudProjectTitleLabel.Name = "deleteCloudProjectTitleLabel";
      this.deleteCloudProjectTitleLabel.Size = new System.Drawing.Size(584, 21);
      this.deleteCloudProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading2;
      this.deleteCloudProjectTitleLabel.TabIndex = 1;
      this.deleteCloudProjectTitleLabel.Tag = "True";
      this.deleteCloudProjectTitleLabel.Text = "Das Cloud-Projekt löschen";
      this.deleteCloudProjectTitleLabel.Click += new System.EventHandler(this.CloudToLocalControl_Click);
      this.deleteCloudProjectTitleLabel.Enter += new System.EventHandler(this.CloudToLocalControl_Click);
      // 
      // cloudToLocalTitleLabel
      // 
      this.cloudToLocalTitleLabel.AutoSize = false;
      this.cloudToLocalTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this.cloudToLocalTitleLabel.Location = new System.Drawing.Point(0, 0);
      this.cloudToLocalTitleLabel.Name = "cloudToLocalTitleLabel";
      this.cloudToLocalTitleLabel.ShowFocusRectangle = false;
      this.cloudToLocalTitleLabel.Size = new System.Drawing.Size(594, 42);
      this.cloudToLocalTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Small;
      this.cloudToLocalTitleLabel.TabIndex = 8;
      this.cloudToLocalTitleLabel.Text = "Citavi erstellt eine lokale Kopie dieses Cloud-Projekts. Was soll danach mit dem" +
    " Original geschehen?";
      // 
      // okButton
      // 
      this.okButton.Location = new System.Drawing.Point(418, 0);
      this.okButton.Margin = new System.Windows.Forms.Padding(0);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(85, 23);
      this.okButton.TabIndex = 3;
      this.okButton.Text = "OK";
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // cancelledButton
      // 
      this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelledButton.Location = new System.Drawing.Point(509, 0);
      this.cancelledButton.Name = "cancelledButton";
      this.cancelledButton.Size = new System.Drawing.Size(85, 23);
      this.cancelledButton.TabIndex = 4;
      this.cancelledButton.Text = "Cancel";
      // 
      // paddingPanel
      // 
      this.paddingPanel.Controls.Add(this.mainTabControl);
      this.paddingPanel.Controls.Add(this.buttonPanel);
      this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.paddingPanel.Location = new System.Drawing.Point(0, 0);
      this.paddingPanel.Name = "paddingPanel";
      this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
      this.paddingPanel.Size = new System.Drawing.Size(634, 325);
      this.paddingPanel.TabIndex = 0;
      // 
      // mainTabControl
      // 
      this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage2);
      this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
      this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
      this.mainTabControl.Controls.Add(this.ultraTabPageControl3);
      this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
      this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
      this.mainTabControl.Location = new System.Drawing.Point(20, 20);
      this.mainTabControl.Name = "mainTabControl";
      this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage2;
      this.mainTabControl.Size = new System.Drawing.Size(594, 272);
      this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
      this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
      this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
      this.mainTabControl.TabIndex = 1;
      ultraTab3.Key = "Initial";
      ultraTab3.TabPage = this.ultraTabPageControl1;
      ultraTab3.Text = "";
      ultraTab4.Key = "LocalToCloud";
      ultraTab4.TabPage = this.ultraTabPageControl2;
      ultraTab4.Text = "";
      ultraTab5.Key = "CloudToLocal";
      ultraTab5.TabPage = this.ultraTabPageControl3;
      ultraTab5.Text = "";
      this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab3,
            ultraTab4,
            ultraTab5});
      // 
      // ultraTabSharedControlsPage2
      // 
      this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
      this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(594, 272);
      // 
      // buttonPanel
      // 
      this.buttonPanel.Controls.Add(this.okButton);
      this.buttonPanel.Controls.Add(this.cancelledButton);
      this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.buttonPanel.Location = new System.Drawing.Point(20, 292);
      this.buttonPanel.Name = "buttonPanel";
      this.buttonPanel.Size = new System.Drawing.Size(594, 23);
      this.buttonPanel.TabIndex = 7;
      // 
      // CopyProjectDialog
      // 
      this.CancelButton = this.cancelledButton;
      this.ClientSize = new System.Drawing.Size(634, 325);
      this.Controls.Add(this.paddingPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(300, 300);
      this.Name = "CopyProjectDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Projekt duplizieren";
      this.cloudProjectTabPageControl.ResumeLayout(false);
      this.cloudProjectTabPageControl.PerformLayout();
      this.sqliteProjectTabPageControl.ResumeLayout(false);
      this.sqliteProjectTabPageControl.PerformLayout();
      this.ultraTabPageControl1.ResumeLayout(false);
      this.contentPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.createProjectTabControl)).EndInit();
      this.createProjectTabControl.ResumeLayout(false);
      this.openProjectPanel.ResumeLayout(false);
      this.cloudProjectPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cloudProjectPictureBox)).EndInit();
      this.sqliteProjectPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.sqliteProjectPictureBox)).EndInit();
      this.ultraTabPageControl2.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.archiveLocalProjectPanel.ResumeLayout(false);
      this.archiveLocalProjectPanel.PerformLayout();
      this.keepLocalProjectPanel.ResumeLayout(false);
      this.keepLocalProjectPanel.PerformLayout();
      this.ultraTabPageControl3.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.keepCloudProjectPanel.ResumeLayout(false);
      this.keepCloudProjectPanel.PerformLayout();
      this.deleteCloudProjectPanel.ResumeLayout(false);
      this.deleteCloudProjectPanel.PerformLayout();
      this.paddingPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
      this.mainTabControl.ResumeLayout(false);
      this.buttonPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
