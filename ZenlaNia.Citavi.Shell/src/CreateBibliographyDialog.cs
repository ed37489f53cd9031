/*
 * A dialog that shows the bibliography composition from the program settings in an editor, offers
 * Move Up and Move Down toolbar commands for the selected rows, and on OK builds an annotated
 * bibliography for the chosen output. OnLoad passes the settings composition and a fixed list of
 * reference properties to the editor. The editor's SelectionChanged event sets a flag, and
 * UpdateToolbars reads that flag to decide when to refresh the move buttons. okButton_Click clones
 * the settings composition, adjusts its image flags for the output option and hands the composer
 * to OutputHelper.
 */
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using System.Linq;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Composition;


namespace ZenlaNia.Citavi.Shell
{
	public class CreateBibliographyDialog : ProjectShellForm
	{
		#region Variables

		/// <summary>
		/// Starts true so that the first UpdateToolbars call sets the move buttons. It is cleared
		/// after each refresh, so the editor is only queried again after it reports a selection
		/// change.
		/// </summary>
		private bool _selectionChanged = true;
		/// <summary>
		/// Printer forces embedded, resampled images, and File copies both image flags from the
		/// knowledge item composition settings. Any other value leaves the cloned composition's
		/// image flags unchanged.
		/// </summary>
		private OutputOption _outputOption;
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region Properties
		#endregion
		#region Constructors

		public CreateBibliographyDialog(ProjectShellForm dialogOwner, OutputOption outputOption) : base(dialogOwner)
		{
			_outputOption = outputOption;

			InitializeComponent();
		}

		#endregion
		#region Methods

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, cancelledButton, okButton);

			titleLabel.Text = FormTexts.CreateBibliographyDialog;

			base.Localize();
		}
		protected override void UpdateToolbars()
		{
			try
			{
				// With no pending change the refresh is skipped, but the finally block still runs
				// base.UpdateToolbars.
				if (!_selectionChanged) return;
				_selectionChanged = false;

				toolbarsManager.Tools["MoveDown"].SharedProps.Enabled = compositionEditor.CanMoveSelectedRowsDown;
				toolbarsManager.Tools["MoveUp"].SharedProps.Enabled = compositionEditor.CanMoveSelectedRowsUp;
			}
			finally { base.UpdateToolbars(); }
		}
		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				// Keys other than MoveDown and MoveUp go to HandlePerformCommandException with a
				// null exception. base.PerformCommand then runs for every key unless an exception
				// was thrown first, and any exception is sent to the same handler.
				switch (key)
				{
					case "MoveDown":
						compositionEditor.MoveSelectedRowsDown();
						break;
					case "MoveUp":
						compositionEditor.MoveSelectedRowsUp();
						break;
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex) { HandlePerformCommandException(ex, key, tool, listToolItem); }
		}

		protected override void OnLoad(EventArgs e)
		{
			// A Keys combination is cast to Shortcut, giving Ctrl+Down and Ctrl+Up. The
			// designer-created Reset tool is hidden, leaving only the two move commands visible.
			toolbarsManager.Tools["MoveDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);
			toolbarsManager.Tools["MoveUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);
			toolbarsManager.Tools["Reset"].SharedProps.Visible = false;

			// This list, in this order, is passed to the editor together with the composition.
			var properties = new List<ReferencePropertyDescriptor>();
			properties.Add(ReferencePropertyDescriptor.HasLabel1);
			properties.Add(ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations);
			properties.Add(ReferencePropertyDescriptor.Publishers);
			properties.Add(ReferencePropertyDescriptor.Periodical);
			properties.Add(ReferencePropertyDescriptor.YearResolved);
			properties.Add(ReferencePropertyDescriptor.SeriesTitle);

			compositionEditor.SetBibliographyComposition(Program.Settings.Output.Bibliography.BibliographyComposition, properties);

			base.OnLoad(e);

			// Width is locked to the form's width as it stands after base.OnLoad, while height may
			// vary between 400 and 2000 scaled pixels.
			MaximumSize = new Size(Width, Control2.ScaleY(2000));
			MinimumSize = new Size(Width, Control2.ScaleY(400));
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					// Escape is marked handled, and the dialog closes only when Validate succeeds;
					// base.OnKeyDown still runs either way.
					if (Validate()) Close();
					break;
			}
			base.OnKeyDown(e);
		}



		private void compositionEditor_SelectionChanged(object sender, EventArgs e)
		{
			_selectionChanged = true;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// An owner that implements ISupportReferenceSelection supplies its filtered
			// references; any other owner falls back to every reference in the project.
			var ownerWithReferenceSelection = DialogOwner as ISupportReferenceSelection;
			var references = ownerWithReferenceSelection != null
				? ownerWithReferenceSelection.GetFilteredReferences()
				: Project.References.ToList();

			var composer = new AnnotatedBibliographyComposer(Program.Engine, references);
			// The image flags below are set on the Clone result, not on the settings object
			// itself.
			composer.BibliographyComposition = Program.Settings.Output.Bibliography.BibliographyComposition.Clone();
			if (_outputOption == OutputOption.Printer)
			{
				composer.BibliographyComposition.EmbedImage = true;
				composer.BibliographyComposition.ResampleImage = true;
			}
			else if (_outputOption == OutputOption.File)
			{
				composer.BibliographyComposition.EmbedImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.EmbedImage;
				composer.BibliographyComposition.ResampleImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.ResampleImage;
			}

			// The using block disposes the OutputHelper once Output returns or throws.
			using (var outputHelper = new OutputHelper(this, composer))
				outputHelper.Output(_outputOption);
		}

		protected override void Dispose(bool disposing)
		{
			// The components container holds the toolbarsManager created in InitializeComponent,
			// so disposing it releases that manager as well.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
			Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.layoutEditorPanel = new System.Windows.Forms.Panel();
			this.compositionEditor = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.BibliographyCompositionEditor();
			this._layoutEditorPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._layoutEditorPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._layoutEditorPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._layoutEditorPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.paddingPanel.SuspendLayout();
			this.layoutEditorPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.cancelledButton);
			this.paddingPanel.Controls.Add(this.okButton);
			this.paddingPanel.Controls.Add(this.layoutEditorPanel);
			this.paddingPanel.Controls.Add(this.titleLabel);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 60, 20, 53);
			this.paddingPanel.Size = new System.Drawing.Size(424, 436);
			this.paddingPanel.TabIndex = 0;
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(322, 404);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 3;
			this.cancelledButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(231, 404);
			this.okButton.Margin = new System.Windows.Forms.Padding(0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// layoutEditorPanel
			// 
			this.layoutEditorPanel.Controls.Add(this.compositionEditor);
			this.layoutEditorPanel.Controls.Add(this._layoutEditorPanel_Toolbars_Dock_Area_Left);
			this.layoutEditorPanel.Controls.Add(this._layoutEditorPanel_Toolbars_Dock_Area_Right);
			this.layoutEditorPanel.Controls.Add(this._layoutEditorPanel_Toolbars_Dock_Area_Top);
			this.layoutEditorPanel.Controls.Add(this._layoutEditorPanel_Toolbars_Dock_Area_Bottom);
			this.layoutEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutEditorPanel.Location = new System.Drawing.Point(20, 60);
			this.layoutEditorPanel.Name = "layoutEditorPanel";
			this.layoutEditorPanel.Size = new System.Drawing.Size(384, 323);
			this.layoutEditorPanel.TabIndex = 1;
			// 
			// compositionEditor
			// 
			this.compositionEditor.AllowDrop = true;
			this.compositionEditor.AutoScroll = true;
			this.compositionEditor.Context = ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.BibliographyCompositionEditorContext.AnnotatedBibliography;
			this.compositionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.compositionEditor.Location = new System.Drawing.Point(0, 25);
			this.compositionEditor.Margin = new System.Windows.Forms.Padding(0);
			this.compositionEditor.Name = "compositionEditor";
			this.compositionEditor.Padding = new System.Windows.Forms.Padding(1);
			this.compositionEditor.Size = new System.Drawing.Size(384, 298);
			this.compositionEditor.TabIndex = 0;
			this.compositionEditor.SelectionChanged += new System.EventHandler(this.compositionEditor_SelectionChanged);
			// 
			// _layoutEditorPanel_Toolbars_Dock_Area_Left
			// 
			this._layoutEditorPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._layoutEditorPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._layoutEditorPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._layoutEditorPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._layoutEditorPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
			this._layoutEditorPanel_Toolbars_Dock_Area_Left.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Left";
			this._layoutEditorPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 298);
			this._layoutEditorPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this.layoutEditorPanel;
			this.toolbarsManager.InheritColorScheme = false;
			appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.toolbarsManager.MenuSettings.IconAreaAppearance = appearance1;
			this.toolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			buttonTool8.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool10});
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			this.toolbarsManager.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			appearance35.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
			buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
			buttonTool11.SharedPropsInternal.Caption = "MoveUp";
			appearance39.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
			buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
			buttonTool12.SharedPropsInternal.Caption = "MoveDown";
			appearance40.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Undo;
			buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
			buttonTool13.SharedPropsInternal.Caption = "Reset";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool11,
            buttonTool12,
            buttonTool13});
			// 
			// _layoutEditorPanel_Toolbars_Dock_Area_Right
			// 
			this._layoutEditorPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._layoutEditorPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._layoutEditorPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._layoutEditorPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._layoutEditorPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(384, 25);
			this._layoutEditorPanel_Toolbars_Dock_Area_Right.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Right";
			this._layoutEditorPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 298);
			this._layoutEditorPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _layoutEditorPanel_Toolbars_Dock_Area_Top
			// 
			this._layoutEditorPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._layoutEditorPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._layoutEditorPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._layoutEditorPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._layoutEditorPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._layoutEditorPanel_Toolbars_Dock_Area_Top.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Top";
			this._layoutEditorPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(384, 25);
			this._layoutEditorPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _layoutEditorPanel_Toolbars_Dock_Area_Bottom
			// 
			this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 323);
			this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Bottom";
			this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(384, 0);
			this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(20, 20);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(153, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.FormTitle;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Zusätzliche Angaben";
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(424, 0);
			this.helpBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 436);
			this.helpBox.TabIndex = 1;
			// 
			// CreateBibliographyDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(624, 436);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateBibliographyDialog";
			this.ShowInTaskbar = false;
			this.StaticHelpContext = ZenlaNia.Citavi.HelpContext.CreateBibliographyGeneral;
			this.Text = "Zusätzliche Angaben";
			this.paddingPanel.ResumeLayout(false);
			this.paddingPanel.PerformLayout();
			this.layoutEditorPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.BibliographyCompositionEditor compositionEditor;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private System.Windows.Forms.Panel layoutEditorPanel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		#endregion

		#endregion
	}
}
