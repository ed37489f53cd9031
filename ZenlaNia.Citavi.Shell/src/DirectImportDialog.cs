/*
 * Asks, in a topmost dialog, which known project should receive imported data. On load it fills a
 * flat tree with the known projects from the general settings, one node per distinct connection
 * string. Each node is tagged with its KnownProject and gets an icon chosen by project type and
 * color scheme, and the active project's node is preselected. The choice reaches Selected through
 * OK, a double-click on node text, or a separate open-project dialog. OK starts disabled and is
 * enabled once a node is selected.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class DirectImportDialog : FormBase
    {
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button openFileDialogButton;
        private Panel contentPanel;
        private Tree mainTree;
        private ZenlaNia.Controls.Label titleLabel;

        private string _projectPath = string.Empty;

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            Initialize();
            BringToFront();
            base.OnLoad(e);
        }

        #endregion

        #region Constructors

        public DirectImportDialog()
        {
            InitializeComponent();

            if (!ZenlaNia.Environment.DesignTime)
            {
                // Reading Handle creates the window handle. This step is skipped at design time.
                NativeMethods.SetForegroundWindow(Handle);
            }
        }
        #endregion

        /// <summary>
        /// Null until a choice is made; any of the three accept paths sets it.
        /// </summary>
        public KnownProject Selected { get; private set; }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, titleLabel, openFileDialogButton, okButton, cancelledButton);
            base.Localize();
        }

        private void Initialize()
        {
            UltraTreeNode activeNode = null;

            try
            {
                mainTree.SuspendLayout();
                // Zero indicator size and padding hide the expand triangles for this flat list,
                // overriding the 16x16 size set in the designer.
                mainTree.ExpansionIndicatorPadding = 0;
                mainTree.ExpansionIndicatorSize = new Size(0, 0);
                foreach (var project in Program.Engine.Settings.General.KnownProjects)
                {
                    // A repeated connection string is skipped, so the first entry with a given key
                    // wins.
                    if (mainTree.Nodes.Exists(project.ConnectionString)) { continue; }
                    var node = mainTree.Nodes.Add(project.ConnectionString, project.Name);
                    node.Tag = project;
                    // The resource name is built from the type name without "Desktop", the color
                    // scheme identifier and 32. For example, type "AbcDesktop" with scheme "Blue"
                    // gives "ProjectType_Abc_Blue_32".
                    var image = (Bitmap)Shell.Properties.Resources.ResourceManager.GetObject("ProjectType_" + project.ProjectType.ToString().Replace("Desktop", string.Empty) + "_" + project.ColorSchemeIdentifier.ToString() + "_32");

                    node.Override.NodeAppearance.Image = image;
                    if (mainTree.Nodes.Count == 1)
                    {
                        // Extra spacing above the first node only.
                        node.Override.NodeSpacingBefore = Control2.ScaleY(10);
                    }

                    // Compared case-insensitively against the active project's connection
                    // identifier.
                    if (Program.ActiveProjectShell != null && Program.ActiveProjectShell.Project.DesktopProjectConfiguration.ConnectionIdentifier.Equals(project.ConnectionString, StringComparison.OrdinalIgnoreCase))
                    {
                        activeNode = node;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops filling; nodes added so far stay and layout still resumes.
                Telemetry.TrackException(ex);
            }
            finally
            {
                mainTree.ResumeLayout();
            }
            if (activeNode != null)
            {
                mainTree.ActiveNode = activeNode;
                mainTree.PerformAction(UltraTreeAction.ExpandNextNode, false, false);
            }
        }

        #region Events

        private void openFileDialogButton_Click(object sender, EventArgs e)
        {
            // default(ProjectType) is the enum's zero value.
            using (var dialog = new OpenProjectDialog(this, default(ProjectType)))
            {
                // If the inner dialog is cancelled, this dialog stays open and Selected is
                // unchanged.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                Selected = dialog.Selected;
                // Setting DialogResult closes this modal dialog with OK.
                DialogResult = DialogResult.OK;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The button's DialogResult closes the dialog even if this throws, for example on
                // a null ActiveNode. Selected then keeps its earlier value.
                Selected = (KnownProject)mainTree.ActiveNode.Tag;
                _projectPath = Selected.ConnectionString;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        private void mainTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only double-clicks on a node's text accept; clicks on icons or empty space do
                // nothing.
                var node = mainTree.UIElement.ElementFromPoint(new Point(e.X, e.Y));

                if (node is NodeTextUIElement)
                {
                    if (mainTree.ActiveNode == null) return;
                    Selected = (KnownProject)mainTree.ActiveNode.Tag;
                    _projectPath = Selected.ConnectionString;
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        private void mainTree_AfterSelect(object sender, SelectEventArgs e)
        {
            if (mainTree.ActiveNode == null)
            {
                return;
            }

            // Nothing here disables OK again once it is enabled.
            okButton.Enabled = true;
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            var treeOverride = new Override();
            okButton = new ZenlaNia.Controls.Button();
            cancelledButton = new ZenlaNia.Controls.Button();
            openFileDialogButton = new ZenlaNia.Controls.Button();
            contentPanel = new Panel();
            titleLabel = new ZenlaNia.Controls.Label();
            mainTree = new Tree();
            contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mainTree).BeginInit();
            SuspendLayout();

            okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Enabled = false;
            okButton.Location = new Point(253, 340);
            okButton.Margin = new Padding(6, 10, 0, 0);
            okButton.Name = "okButton";
            okButton.Size = new Size(85, 23);
            okButton.TabIndex = 3;
            okButton.Tag = "";
            okButton.Text = "OK";
            okButton.Click += new EventHandler(okButton_Click);

            cancelledButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelledButton.DialogResult = DialogResult.Cancel;
            cancelledButton.Location = new Point(344, 340);
            cancelledButton.Margin = new Padding(6, 10, 0, 0);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new Size(85, 23);
            cancelledButton.TabIndex = 4;
            cancelledButton.Tag = "";
            cancelledButton.Text = "Cancel";

            openFileDialogButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            openFileDialogButton.Location = new Point(117, 340);
            openFileDialogButton.Margin = new Padding(0, 10, 0, 0);
            openFileDialogButton.Name = "openFileDialogButton";
            openFileDialogButton.Size = new Size(130, 23);
            openFileDialogButton.TabIndex = 2;
            openFileDialogButton.Tag = "";
            openFileDialogButton.Text = "Projekt suchen...";
            openFileDialogButton.Click += new EventHandler(openFileDialogButton_Click);

            contentPanel.Controls.Add(titleLabel);
            contentPanel.Controls.Add(mainTree);
            contentPanel.Controls.Add(openFileDialogButton);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Controls.Add(okButton);
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Location = new Point(20, 20);
            contentPanel.Name = "contentPanel";
            contentPanel.Size = new Size(429, 363);
            contentPanel.TabIndex = 11;

            titleLabel.Location = new Point(-2, 0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(388, 21);
            titleLabel.Style = LabelStyle.Title;
            titleLabel.TabIndex = 5;
            titleLabel.Text = "In welches Projekt m�chten Sie die Daten importieren?";

            mainTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainTree.DrawsFocusRect = DefaultableBoolean.False;
            mainTree.ExpansionIndicatorImageCollapsed = Shell.Properties.Resources.TriangleClosed;
            mainTree.ExpansionIndicatorImageCollapsedHotTracked = Shell.Properties.Resources.TriangleClosedHover;
            mainTree.ExpansionIndicatorImageExpanded = Shell.Properties.Resources.TriangleOpen;
            mainTree.ExpansionIndicatorImageExpandedHotTracked = Shell.Properties.Resources.TriangleOpenHover;
            mainTree.ExpansionIndicatorSize = new Size(16, 16);
            mainTree.FullRowSelect = true;
            mainTree.HideSelection = false;
            mainTree.Indent = 10;
            mainTree.Location = new Point(0, 31);
            mainTree.Margin = new Padding(0);
            mainTree.Name = "mainTree";
            treeOverride.ImageSize = new Size(24, 24);
            treeOverride.NodeSpacingBefore = 5;
            mainTree.Override = treeOverride;
            mainTree.ScrollBounds = ScrollBounds.ScrollToLastItem;
            mainTree.ShowLines = false;
            mainTree.Size = new Size(429, 300);
            mainTree.TabIndex = 1;
            mainTree.AfterSelect += new AfterNodeSelectEventHandler(mainTree_AfterSelect);
            mainTree.MouseDoubleClick += new MouseEventHandler(mainTree_MouseDoubleClick);

            AcceptButton = okButton;
            CancelButton = cancelledButton;
            ClientSize = new Size(469, 393);
            Controls.Add(contentPanel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = Shell.Properties.Resources.QuoteBubble;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DirectImportDialog";
            Padding = new Padding(20, 20, 20, 10);
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)mainTree).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
