/*
 * Shows a modal picker of OpenURL entries grouped by culture and exposes the chosen entry's URL
 * through Url once the dialog closes with OK. On load, LoadList fetches the entries from a
 * back-office service, keeping every entry and each distinct culture string, and RefereshInternal
 * then builds one top-level node per culture with each entry's display name below its culture. A
 * single click on an entry's text stores its URL and enables OK, while a double click stores it
 * and closes the dialog at once. Clicks on a culture node only toggle its expansion and disable
 * OK. Errors while loading or clicking are logged as warnings and otherwise ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.DataExchange;
using Gibraltar.Agent;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Shell.Controls.Help;

namespace ZenlaNia.Citavi.Shell
{
	public class OpenUrlSelectionDialog : ProjectShellForm
	{
		#region Fields

		/// <summary>
		/// Empty until an entry is clicked; after that it keeps the last chosen entry's URL even if
		/// a culture node is clicked later, since culture clicks only disable OK.
		/// </summary>
		string _url = string.Empty;
        /// <summary>
        /// Top-level culture nodes; the click handlers test membership here to tell a culture node
        /// from an entry node.
        /// </summary>
        List<UltraTreeNode> _parentNodeList = new List<UltraTreeNode>();
        /// <summary>
        /// Distinct culture strings in the order first seen; each one serves as both key and text
        /// of its culture node.
        /// </summary>
        List<string> _cultureInfos = new List<string>();
        /// <summary>
        /// Every fetched entry, kept so that a clicked node's text can be mapped back to its URL.
        /// </summary>
        List<OpenUrl> _openUrlProxies = new List<OpenUrl>();

        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Tree mainTree;
        private CitaviHelpBox helpBox;
        private ZenlaNia.Controls.Label titleLabel;

        #endregion

        #region Constructors

        public OpenUrlSelectionDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
		{
			InitializeComponent();
		}

		#endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTree.Override mainTreeOverride = new Infragistics.Win.UltraWinTree.Override();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.mainTree = new ZenlaNia.Controls.Tree();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.okButton = new ZenlaNia.Controls.Button();
            this.helpBox = new CitaviHelpBox();
            this.paddingPanel.SuspendLayout();
            ((ISupportInitialize)(this.mainTree)).BeginInit();
            this.SuspendLayout();
            // 
            // paddingPanel
            // 
            this.paddingPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.paddingPanel.Controls.Add(this.titleLabel);
            this.paddingPanel.Controls.Add(this.mainTree);
            this.paddingPanel.Controls.Add(this.cancelledButton);
            this.paddingPanel.Controls.Add(this.okButton);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(444, 408);
            this.paddingPanel.TabIndex = 0;
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(20, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(150, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.titleLabel.TabIndex = 15;
            this.titleLabel.Text = "OpenURL - Auswahl";
            // 
            // mainTree
            // 
            this.mainTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTree.HideSelection = false;
            this.mainTree.Location = new System.Drawing.Point(20, 51);
            this.mainTree.Margin = new System.Windows.Forms.Padding(0);
            this.mainTree.Name = "mainTree";
            mainTreeOverride.NodeSpacingBefore = 0;
            this.mainTree.Override = mainTreeOverride;
            this.mainTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
            this.mainTree.ShowLines = false;
            this.mainTree.Size = new System.Drawing.Size(404, 314);
            this.mainTree.TabIndex = 14;
            this.mainTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mainTree_MouseClick);
            this.mainTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mainTree_MouseDoubleClick);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(339, 375);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 13;
            this.cancelledButton.Tag = "";
            this.cancelledButton.Text = "Abbrechen";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(248, 375);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Tag = "";
            this.okButton.Text = "OK";
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(444, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 408);
            this.helpBox.TabIndex = 16;
            // 
            // OpenUrlSelectionDialog
            // 
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(644, 408);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 440);
            this.Name = "OpenUrlSelectionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.paddingPanel.ResumeLayout(false);
            this.paddingPanel.PerformLayout();
            ((ISupportInitialize)(this.mainTree)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

		#region Properties

        /// <summary>
        /// Read by the caller after the dialog returns OK; stays empty if no entry was ever
        /// selected.
        /// </summary>
        internal string Url
        {
            get { return _url; }
        }

		#endregion

		#region Methods
		protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
		{
			helpBox.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		protected override void OnLoad(EventArgs e)
		{
		    // The tree is filled before the help text is shown and before base loading runs, so
		    // the dialog opens with its list in place.
		    RefereshInternal();
            helpBox.ShowHelp(HelpContext.OpenUrlSelection);
			base.OnLoad(e);
		}

       
        private void LoadList()
        {
            foreach (var item in new Citavi.BackOffice.ServiceManager(Citavi.BackOffice.ControllerType.OpenUrl).GetOpenUrlList())
            {
                // Cultures are compared by their ToString form, the same string later used as node
                // key, so entries and culture nodes match by text.
                if (!_cultureInfos.Contains(item.Culture.ToString()))
                    _cultureInfos.Add(item.Culture.ToString());

                _openUrlProxies.Add(item);
            }
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, titleLabel, okButton, cancelledButton);

            Text = ProductName;

            helpBox.Localize();

            base.Localize();
        }

        private void RefereshInternal()
        {
            try
            {
                LoadList();

                // Key and text are the same culture string, which lets the loop below place
                // entries by comparing against Key.
                foreach (var item in _cultureInfos)
                    _parentNodeList.Add(new UltraTreeNode(item, item));

                // For each entry every culture node is visited and set to ascending sort for
                // itself and its children; the entry is added only under the node whose key equals
                // its culture string. Child keys are fresh GUIDs, so entries sharing a display
                // name do not collide as keys.
                foreach (OpenUrl item in _openUrlProxies)
                {
                    foreach (var node in _parentNodeList)
                    {
                        node.Override.Sort = SortType.Ascending;
                        node.Nodes.Override.Sort = SortType.Ascending;
                        if (node.Key == item.Culture.ToString())
                                node.Nodes.Add(Guid.NewGuid().ToString(), item.DisplayName);
                    }
                }

                UltraTreeNode[] finalNodes = new UltraTreeNode[_parentNodeList.Count];
                // The culture nodes are sorted with the list's default comparison, copied to an
                // array and added to the tree in one AddRange call.
                _parentNodeList.Sort();
                _parentNodeList.CopyTo(finalNodes);

                mainTree.Nodes.AddRange(finalNodes);
            }
            catch (Exception ex)
            {
                // A failure here leaves the tree with whatever was added before it; the dialog
                // still opens.
                Log.Warning(ex, string.Empty, ex.Message, null);
            }
        }

        private void mainTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Hit-testing the mouse position limits the action to clicks on node text, so
                // clicks on expansion indicators or empty space do nothing.
                var control = mainTree.UIElement.ElementFromPoint(new Point(e.X, e.Y));

                if (control is NodeTextUIElement)
                {
                    // Empty click
                    if (mainTree.ActiveNode == null) return;
                    // A culture node has no URL, so the click only toggles its expansion and keeps
                    // OK disabled.
                    if (_parentNodeList.Contains(mainTree.ActiveNode))
                    {
                        okButton.Enabled = false;

                        if (mainTree.ActiveNode.Expanded)
                            mainTree.ActiveNode.Expanded = false;
                        else
                            mainTree.ActiveNode.Expanded = true;

                        return;
                    }

                    foreach (OpenUrl item in _openUrlProxies)
                    {
                        // Entries are matched by display name, so if two entries share a name,
                        // even across cultures, the first one in fetched order wins.
                        if (item.DisplayName == mainTree.ActiveNode.Text)
                        {
                            _url = item.Url;
                            // Setting DialogResult on a modal form closes it, so a double click
                            // both picks and confirms the entry.
                            DialogResult = DialogResult.OK;
                            break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, string.Empty, ex.Message, null);
            }
        }

        private void mainTree_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                var control = mainTree.UIElement.ElementFromPoint(new Point(e.X, e.Y));

                if (control is NodeTextUIElement)
                {
                    // Empty click
                    if (mainTree.ActiveNode == null) return;
                    if (_parentNodeList.Contains(mainTree.ActiveNode))
                    {
                        okButton.Enabled = false;

                        if (mainTree.ActiveNode.Expanded)
                            mainTree.ActiveNode.Expanded = false;
                        else
                            mainTree.ActiveNode.Expanded = true;

                        return;
                    }

                    foreach (OpenUrl item in _openUrlProxies)
                    {
                        if (item.DisplayName == mainTree.ActiveNode.Text)
                        {
                            _url = item.Url;
                            // A single click only selects; the user still confirms with OK, whose
                            // DialogResult closes the dialog.
                            okButton.Enabled = true;
                            break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, string.Empty, ex.Message, null);
            }          
        }
        #endregion
    }
}
