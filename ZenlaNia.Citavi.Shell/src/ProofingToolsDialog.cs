/*
 * A spell-check settings dialog with three parts: a tree of checkable culture nodes built from the
 * spell engine's available cultures, a drop-down for the default culture, and an enable checkbox.
 * Each load runs Reset, which refreshes the engine and fills the controls from
 * Program.Settings.ProofingTools. Only the OK handler writes the tree checks, the default culture
 * and the checkbox back into those settings; the cancel button just closes the dialog with
 * DialogResult.Cancel. The checkbox's CheckedChanged handler keeps the tree and the drop-down
 * enabled only while it is checked.
 */
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class ProofingToolsDialog : FormBase
    {
		#region Fields
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private Controls.Help.CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private System.ComponentModel.IContainer components;
        private ZenlaNia.Controls.Tree favoriteSpellingCulturesTree;
        private ZenlaNia.Controls.Label favoriteSpellCheckCulturesLabel;
        private ZenlaNia.Controls.Label defaultSpellCheckCultureLabel;
        private ZenlaNia.Controls.TextEditor defaultSpellCheckCultureEditor;
        private System.Windows.Forms.Panel favoriteSpellCheckCulturesPanel;
        private UltraToolbarsDockArea _favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.Label titleLabel;
        private ZenlaNia.Controls.CheckBox checkSpellingAsYouTypeCheckBox;
        #endregion

		#region Methods
        protected override void OnLoad(EventArgs e)
        {
            // Controls are refilled from the engine and the settings on every load, before the
            // base load handling runs.
            this.Reset();

            base.OnLoad(e);
                        
            // Minimum and maximum width both use the current Width, so the dialog can only be
            // resized vertically, down to a DPI-scaled height of 455.
            this.MaximumSize = new Size(Width, Control2.ScaleY(10000));
            this.MinimumSize = new Size(Width, Control2.ScaleY(455));
        }

		/// <summary>
		/// Ctrl+F12 runs the help box's "Info" command and Ctrl+Shift+F12 its "Edit" command.
		/// Events already marked handled, and all other keys, go straight to the base handler.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
            if (e.Handled)
            {
                base.OnKeyDown(e);
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.F12:
                    {
                        if (e.Control && !e.Shift)
                        {
                            e.Handled = true;

                            if (this.helpBox != null)
                                this.helpBox.PerformCommand("Info", null);
                        }

                        else if (e.Control && e.Shift)
                        {
                            e.Handled = true;

                            if (this.helpBox != null)
                                this.helpBox.PerformCommand("Edit", null);
                        }

                        break;
                    }
            }

            base.OnKeyDown(e);
        }
		/// <summary>
		/// Only builds the controls here; they are filled with data later, in OnLoad.
		/// </summary>
		public ProofingToolsDialog(Form owner) : base(owner)
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Only the culture tree is restyled here when the colour scheme changes.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            UltraTreeUtility.ChangeColorScheme(this.favoriteSpellingCulturesTree, colorScheme);
        }
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, new System.Windows.Forms.Control[]
            {
                this.favoriteSpellCheckCulturesLabel,
                this.checkSpellingAsYouTypeCheckBox,
                this.defaultSpellCheckCultureLabel,
                this.cancelledButton,
                this.okButton
            });

            this.titleLabel.Text = FormTexts.ProofingToolsDialog;

            // When the owner is the project shell, its colour scheme and a matching icon are
            // adopted; otherwise the program icon is used. The help box then takes whichever
            // scheme is current.
            if (this.DialogOwner is ProjectShellForm)
            {
                this.ColorScheme = (this.DialogOwner as ProjectShellForm).ColorScheme;
                this.Icon = ColorSchemeUtility.GetIcon(this.ColorScheme.Identifier, false);
            }

            else this.Icon = Properties.Resources.CitaviProgramIcon;

            // helpbox
            this.helpBox.ChangeColorScheme(this.ColorScheme);
            // set helpid corresponding to current view
            helpBox.ShowHelp(HelpContext.ProofingToolsDialog);

            base.Localize();
        }
        void Reset()
        {
            this.favoriteSpellingCulturesTree.Nodes.Clear();

            // Refreshing first means the culture list read next comes from the engine's refreshed
            // state.
            Program.SpellEngine.Refresh();

            var availableCultures = Program.SpellEngine.GetAvailableCultures();

            // With no cultures the drop-down is disabled and the method returns early, so the tree
            // stays empty and the checkbox is not loaded from settings.
            if (!availableCultures.Any())
            {
                this.defaultSpellCheckCultureEditor.Enabled = false;
                return;
            }

            // The tree's Override has Sort set to None, so nodes appear in this display-name
            // order.
            availableCultures.Sort((x, y) => x.DisplayName.CompareTo(y.DisplayName));

            var culturesAsFavorites = Program.Settings.ProofingTools.GetFavoriteSpellCheckCultures();

            List<ComboBoxHelper> comboBoxHelpers = new List<ComboBoxHelper>();

            foreach (var culture in availableCultures)
            {
                // A culture whose Name already has a node is skipped entirely and gets neither a
                // tree node nor a drop-down item.
                if (this.favoriteSpellingCulturesTree.Nodes.Exists(culture.Name)) continue;
                var node = this.favoriteSpellingCulturesTree.Nodes.Add(culture.Name, culture.DisplayName);
                // Nodes are pre-checked when the stored favourites contain the culture, which
                // depends on CultureInfo equality.
                if(culturesAsFavorites.Contains(culture)) node.CheckedState = CheckState.Checked;

                comboBoxHelpers.Add(new ComboBoxHelper(culture, culture.DisplayName));
            }

            comboBoxHelpers.Sort((x, y) => x.Text.CompareTo(y.Text));
            this.defaultSpellCheckCultureEditor.ListItems = comboBoxHelpers;

            // Selection falls back in order: the saved default if it is offered, then the current
            // keyboard culture, then the first item. Example: the saved culture is de-DE but not
            // installed, and the keyboard is en-US, which is installed, so en-US is selected.
            if (availableCultures.Any(item => item.Equals(Program.Settings.ProofingTools.DefaultSpellCheckCulture)))
            {
                this.defaultSpellCheckCultureEditor.SelectedItem = Program.Settings.ProofingTools.DefaultSpellCheckCulture;
            }
            else if (availableCultures.Any(item => item.Equals(InputLanguage.CurrentInputLanguage.Culture)))
            {
                this.defaultSpellCheckCultureEditor.SelectedItem = InputLanguage.CurrentInputLanguage.Culture;
            }
            else if (comboBoxHelpers.Any())
            {
                this.defaultSpellCheckCultureEditor.SelectedItem = comboBoxHelpers[0].Value;
            }

            // Enabled state follows the stored flag, matching what the CheckedChanged handler does
            // later.
            this.checkSpellingAsYouTypeCheckBox.Checked = Program.Settings.ProofingTools.IsSpellCheckEnabled;
            this.defaultSpellCheckCultureEditor.Enabled = this.checkSpellingAsYouTypeCheckBox.Checked;
            this.favoriteSpellingCulturesTree.Enabled = this.checkSpellingAsYouTypeCheckBox.Checked;
        }
		
		/// <summary>
		/// "AddLanguage" opens the online spelling page and reports a failure in a warning box
		/// without rethrowing. Any other key is passed to HandlePerformCommandException with a null
		/// exception. Every key then reaches the base command handler, and an exception from any
		/// step goes to the same handler.
		/// </summary>
		protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "AddLanguage":
                        try
                        {
                            OnlineLinks.ShowCitaviOnlineSpelling(this);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;

                    default:
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }

                base.PerformCommand(key, tool, listToolItem, tag);
            }

            catch (Exception e)
            {
                HandlePerformCommandException(e, key, tool, listToolItem);
            }
        }

        /// <summary>
        /// The favourites panel docks to Fill inside contentPanel's padding of 155 at the top and
        /// 50 at the bottom. That makes it 391 − 155 − 50 = 186 high, below the editor and above
        /// the buttons at y 368. Two "AddLanguage" ButtonTools exist: one is placed on the toolbar,
        /// and the other, registered in the manager's Tools, carries the shared image, caption and
        /// display style.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            UltraToolbar ultraToolbar1 = new UltraToolbar("TransformerToolbar");
            ButtonTool buttonTool1 = new ButtonTool("AddLanguage");
            ButtonTool buttonTool2 = new ButtonTool("AddLanguage");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.helpBox = new Controls.Help.CitaviHelpBox();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.checkSpellingAsYouTypeCheckBox = new ZenlaNia.Controls.CheckBox();
            this.favoriteSpellCheckCulturesPanel = new System.Windows.Forms.Panel();
            this.favoriteSpellingCulturesTree = new ZenlaNia.Controls.Tree();
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            this.favoriteSpellCheckCulturesLabel = new ZenlaNia.Controls.Label();
            this.defaultSpellCheckCultureEditor = new ZenlaNia.Controls.TextEditor();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.defaultSpellCheckCultureLabel = new ZenlaNia.Controls.Label();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.favoriteSpellCheckCulturesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.favoriteSpellingCulturesTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.okButton.Location = new Point(238, 368);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(85, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancelledButton.DialogResult = DialogResult.Cancel;
            this.cancelledButton.Location = new Point(329, 368);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new Size(85, 23);
            this.cancelledButton.TabIndex = 7;
            this.cancelledButton.Text = "Cancel";
            // 
            // helpBox
            // 
            this.helpBox.Dock = DockStyle.Right;
            this.helpBox.Location = new Point(454, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new Size(200, 421);
            this.helpBox.TabIndex = 1;
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Cursor = Cursors.Default;
            this.paddingPanel.Dock = DockStyle.Fill;
            this.paddingPanel.Location = new Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new Size(454, 421);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.checkSpellingAsYouTypeCheckBox);
            this.contentPanel.Controls.Add(this.favoriteSpellCheckCulturesPanel);
            this.contentPanel.Controls.Add(this.favoriteSpellCheckCulturesLabel);
            this.contentPanel.Controls.Add(this.defaultSpellCheckCultureEditor);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.defaultSpellCheckCultureLabel);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Location = new Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new Padding(0, 155, 0, 50);
            this.contentPanel.Size = new Size(414, 391);
            this.contentPanel.TabIndex = 0;
            // 
            // checkSpellingAsYouTypeCheckBox
            // 
            this.checkSpellingAsYouTypeCheckBox.AutoSize = true;
            this.checkSpellingAsYouTypeCheckBox.Location = new Point(0, 35);
            this.checkSpellingAsYouTypeCheckBox.Name = "checkSpellingAsYouTypeCheckBox";
            this.checkSpellingAsYouTypeCheckBox.Size = new Size(262, 19);
            this.checkSpellingAsYouTypeCheckBox.TabIndex = 1;
            this.checkSpellingAsYouTypeCheckBox.Text = "Rechtschreibekorrektur während der Eingabe";
            this.checkSpellingAsYouTypeCheckBox.UseVisualStyleBackColor = true;
            this.checkSpellingAsYouTypeCheckBox.CheckedChanged += new EventHandler(this.spellCheckEnabledCheckBox_CheckedChanged);
            // 
            // favoriteSpellCheckCulturesPanel
            // 
            this.favoriteSpellCheckCulturesPanel.Controls.Add(this.favoriteSpellingCulturesTree);
            this.favoriteSpellCheckCulturesPanel.Controls.Add(this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left);
            this.favoriteSpellCheckCulturesPanel.Controls.Add(this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right);
            this.favoriteSpellCheckCulturesPanel.Controls.Add(this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top);
            this.favoriteSpellCheckCulturesPanel.Controls.Add(this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom);
            this.favoriteSpellCheckCulturesPanel.Dock = DockStyle.Fill;
            this.favoriteSpellCheckCulturesPanel.Location = new Point(0, 155);
            this.favoriteSpellCheckCulturesPanel.Name = "favoriteSpellCheckCulturesPanel";
            this.favoriteSpellCheckCulturesPanel.Size = new Size(414, 186);
            this.favoriteSpellCheckCulturesPanel.TabIndex = 5;
            // 
            // favoriteSpellingCulturesTree
            // 
            this.favoriteSpellingCulturesTree.BorderStyle = UIElementBorderStyle.None;
            this.favoriteSpellingCulturesTree.Dock = DockStyle.Fill;
            this.favoriteSpellingCulturesTree.HideSelection = false;
            this.favoriteSpellingCulturesTree.ImageTransparentColor = Color.Transparent;
            this.favoriteSpellingCulturesTree.Indent = 5;
            this.favoriteSpellingCulturesTree.Location = new Point(0, 25);
            this.favoriteSpellingCulturesTree.Name = "favoriteSpellingCulturesTree";
            this.favoriteSpellingCulturesTree.NodeConnectorColor = SystemColors.ControlDark;
            appearance1.TextTrimming = TextTrimming.Word;
            override1.NodeAppearance = appearance1;
            override1.NodeStyle = NodeStyle.CheckBox;
            override1.SelectionType = SelectType.ExtendedAutoDrag;
            override1.Sort = SortType.None;
            this.favoriteSpellingCulturesTree.Override = override1;
            this.favoriteSpellingCulturesTree.Scrollable = Scrollbar.ShowIfNeeded;
            this.favoriteSpellingCulturesTree.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this.favoriteSpellingCulturesTree.SettingsKey = "RetrievalDefinitionFavoritesDialog.availableTree";
            this.favoriteSpellingCulturesTree.ShowLines = false;
            this.favoriteSpellingCulturesTree.Size = new Size(414, 161);
            this.favoriteSpellingCulturesTree.TabIndex = 0;
            // 
            // _favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left
            // 
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left.BackColor = SystemColors.Control;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left.Location = new Point(0, 25);
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left.Name = "_favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left";
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left.Size = new Size(0, 161);
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this.favoriteSpellCheckCulturesPanel;
            this.toolbarsManager.InheritColorScheme = false;
            appearance2.BackColor = Color.FromArgb(237, 237, 237);
            this.toolbarsManager.MenuSettings.IconAreaAppearance = appearance2;
            this.toolbarsManager.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new ToolBase[] { buttonTool1 });
            ultraToolbar1.Text = "Standard";
            this.toolbarsManager.Toolbars.AddRange(new UltraToolbar[] { ultraToolbar1 });
            appearance3.Image = Properties.Resources.Add;
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool2.SharedPropsInternal.Caption = "AddLanguage";
            buttonTool2.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            this.toolbarsManager.Tools.AddRange(new ToolBase[] { buttonTool2 });
            // 
            // _favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right
            // 
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right.Location = new Point(414, 25);
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right.Name = "_favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right";
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right.Size = new Size(0, 161);
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top
            // 
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top.Name = "_favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top";
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top.Size = new Size(414, 25);
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // _favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom
            // 
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom.Location = new Point(0, 186);
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom.Name = "_favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom";
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom.Size = new Size(414, 0);
            this._favoriteSpellCheckCulturesPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // favoriteSpellCheckCulturesLabel
            // 
            this.favoriteSpellCheckCulturesLabel.AutoSize = false;
            this.favoriteSpellCheckCulturesLabel.Location = new Point(0, 130);
            this.favoriteSpellCheckCulturesLabel.Name = "favoriteSpellCheckCulturesLabel";
            this.favoriteSpellCheckCulturesLabel.Size = new Size(414, 17);
            this.favoriteSpellCheckCulturesLabel.TabIndex = 4;
            this.favoriteSpellCheckCulturesLabel.Text = "Wählen Sie die Sprachen, die im Rechtschreibungs-Menü angezeigt werden:";
            // 
            // defaultSpellCheckCultureEditor
            // 
            this.defaultSpellCheckCultureEditor.AllowCut = false;
            this.defaultSpellCheckCultureEditor.AllowPaste = false;
            this.defaultSpellCheckCultureEditor.AllowUndo = false;
            this.defaultSpellCheckCultureEditor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.defaultSpellCheckCultureEditor.Cursor = Cursors.Arrow;
            this.defaultSpellCheckCultureEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.defaultSpellCheckCultureEditor.Location = new Point(0, 90);
            this.defaultSpellCheckCultureEditor.Name = "defaultSpellCheckCultureEditor";
            this.defaultSpellCheckCultureEditor.ReadOnly = true;
            this.defaultSpellCheckCultureEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.defaultSpellCheckCultureEditor.Size = new Size(414, 21);
            this.defaultSpellCheckCultureEditor.TabIndex = 3;
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(126, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Rechtschreibung";
            // 
            // defaultSpellCheckCultureLabel
            // 
            this.defaultSpellCheckCultureLabel.Location = new Point(0, 70);
            this.defaultSpellCheckCultureLabel.Name = "defaultSpellCheckCultureLabel";
            this.defaultSpellCheckCultureLabel.Size = new Size(152, 15);
            this.defaultSpellCheckCultureLabel.TabIndex = 2;
            this.defaultSpellCheckCultureLabel.Text = "Standard-Korrektursprache:";
            // 
            // ProofingToolsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new Size(654, 421);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProofingToolsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rechtschreibung";
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.favoriteSpellCheckCulturesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.favoriteSpellingCulturesTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Each checked node's key is a culture name turned back into a CultureInfo; a name that
        /// fails to resolve is reported to telemetry and left out.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            List<CultureInfo> favoriteCultures = new List<CultureInfo>();

            foreach (var node in this.favoriteSpellingCulturesTree.Nodes)
            {
                if (node.CheckedState == CheckState.Checked)
                {
                    try
                    {
                        favoriteCultures.Add(CultureInfo.GetCultureInfo(node.Key));
                    }

                    catch (Exception ex)
                    {
                        ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
                    }
                }
            }

            // With nothing selected, the previously stored default culture is kept.
            if (this.defaultSpellCheckCultureEditor.SelectedItem != null)
                Program.Settings.ProofingTools.DefaultSpellCheckCulture = CultureInfo.GetCultureInfo(this.defaultSpellCheckCultureEditor.SelectedItem.ToString());

            // The default culture is always added to the favourites if missing. Example: checked
            // {en-US} with default de-DE saves {en-US, de-DE}.
            if (Program.Settings.ProofingTools.DefaultSpellCheckCulture != null && !favoriteCultures.Contains(Program.Settings.ProofingTools.DefaultSpellCheckCulture))
            {
                favoriteCultures.Add(Program.Settings.ProofingTools.DefaultSpellCheckCulture);
            }           

            Program.Settings.ProofingTools.SetFavoriteSpellCheckCultures(favoriteCultures);
            Program.Settings.ProofingTools.IsSpellCheckEnabled = checkSpellingAsYouTypeCheckBox.Checked;

            // Setting DialogResult closes the modal dialog with OK, after all settings have been
            // written.
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Unchecking disables the default drop-down and the favourites tree but leaves their
        /// values untouched, so OK still saves them.
        /// </summary>
        private void spellCheckEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.defaultSpellCheckCultureEditor.Enabled = this.checkSpellingAsYouTypeCheckBox.Checked;
            this.favoriteSpellingCulturesTree.Enabled = this.checkSpellingAsYouTypeCheckBox.Checked;
        }
        #endregion
    }
}
