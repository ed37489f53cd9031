using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public class CopyOrMoveToProjectWizardExistingProjectDropDownForm : DropDownForm
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		private ZenlaNia.Controls.UltraGrid existingProjectsGrid;
		private ZenlaNia.Controls.Label addExistingProjectLabel;

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			var gridLayout = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			var cellAppearance = new Infragistics.Win.Appearance();
			var rowAppearance = new Infragistics.Win.Appearance();
			this.existingProjectsGrid = new ZenlaNia.Controls.UltraGrid();
			this.addExistingProjectLabel = new ZenlaNia.Controls.Label();
			((System.ComponentModel.ISupportInitialize)(this.existingProjectsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// existingProjectsGrid
			// 
			this.existingProjectsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.existingProjectsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			gridLayout.ColHeadersVisible = false;
			gridLayout.ScrollTipField = "Name";
			this.existingProjectsGrid.DisplayLayout.BandsSerializer.Add(gridLayout);
			this.existingProjectsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.existingProjectsGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.existingProjectsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.existingProjectsGrid.DisplayLayout.MaxBandDepth = 1;
			this.existingProjectsGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.existingProjectsGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.existingProjectsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.existingProjectsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.existingProjectsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.existingProjectsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.existingProjectsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.existingProjectsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.existingProjectsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			cellAppearance.BorderColor = System.Drawing.Color.LightGray;
			cellAppearance.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.existingProjectsGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
			this.existingProjectsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.existingProjectsGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
			rowAppearance.TextVAlignAsString = "Middle";
			this.existingProjectsGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
			this.existingProjectsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.existingProjectsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.existingProjectsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.existingProjectsGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.existingProjectsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.existingProjectsGrid.Location = new System.Drawing.Point(0, 0);
			this.existingProjectsGrid.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
			this.existingProjectsGrid.Name = "existingProjectsGrid";
			this.existingProjectsGrid.Size = new System.Drawing.Size(310, 154);
			this.existingProjectsGrid.TabIndex = 2;
			this.existingProjectsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.existingProjectsGrid_InitializeLayout);
			this.existingProjectsGrid.MouseUp += new MouseEventHandler(this.existingProjectsGrid_MouseUp);
			// 
			// addExistingProjectLabel
			// 
			this.addExistingProjectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left));
			this.addExistingProjectLabel.Location = new System.Drawing.Point(3, 156);
			this.addExistingProjectLabel.Name = "addExistingProjectLabel";
			this.addExistingProjectLabel.Size = new System.Drawing.Size(206, 15);
			this.addExistingProjectLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.addExistingProjectLabel.TabIndex = 3;
			this.addExistingProjectLabel.TabStop = true;
			this.addExistingProjectLabel.Text = "Ein vorhandenes Projekt hinzufügen...";
			this.addExistingProjectLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.addExistingProjectLabel_LinkClicked);
            // 
            // CopyOrMoveToProjectWizardExistingProjectDropDownForm
            // 
            this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(310, 173);
			this.Controls.Add(this.addExistingProjectLabel);
			this.Controls.Add(this.existingProjectsGrid);
			this.Name = "CopyOrMoveToProjectWizardExistingProjectDropDownForm";
			this.Text = "SearchFieldDropDownForm";
			((System.ComponentModel.ISupportInitialize)(this.existingProjectsGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		protected override void OnLoad(EventArgs e)
		{
			ChangeColorScheme((DialogOwner as ProjectShellForm).ColorScheme);
			existingProjectsGrid.DisplayLayout.Appearance.BorderColor = KnownColors.DarkLineGray;

			existingProjectsGrid.InitializeRow += existingProjectsGrid_InitializeRow;
			InitializeKnownProjectList();
			base.OnLoad(e);
		}

		public CopyOrMoveToProjectWizardExistingProjectDropDownForm(ProjectShellForm dialogOwner)
			: base(dialogOwner)
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		internal string Path
		{
			get
			{
				if (existingProjectsGrid.ActiveRow == null)
					return null;
				var kp = UltraGridUtility.GetSourceItem<KnownProject>(existingProjectsGrid.ActiveRow);
				if (kp == null)
					return null;

				return kp.ConnectionIdentifier;
			}
		}

		#endregion

		#region Methods

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			existingProjectsGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		private void InitializeKnownProjectList()
		{
			var items = Program.Engine.Settings.General.KnownProjects.Where(item => item.ProjectType == ProjectType.DesktopSQLite).ToList();
			items.RemoveAll(item => item.ConnectionString == (DialogOwner as ProjectShellForm).Project.FilePath); // Remove own project
			existingProjectsGrid.DataSource = items;
		}

		#endregion

		#region Events

        private void addExistingProjectLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = FileDialogFilters.Citavi;
                ofd.InitialDirectory = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;

                Program.Engine.Settings.General.KnownProjects.Insert(0, ProjectType.DesktopSQLite, ofd.FileName);
                InitializeKnownProjectList();

                foreach (UltraGridRow row in existingProjectsGrid.Rows)
                {
                    if (row.Cells["ConnectionString"].Value.ToString() != ofd.FileName)
                        continue;
                    existingProjectsGrid.ActiveRow = row;
                    DialogResult = DialogResult.OK;
                    break;
                }
            }
            Close();
        }

		private void existingProjectsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
			{
				switch (column.Key)
				{
					case "Name":
						column.Header.VisiblePosition = 0;
						column.Width = ScalePositionValueX(100);
						break;
					default:
						column.Hidden = true;
						break;
				}
			}
		}

		private void existingProjectsGrid_MouseUp(object sender, MouseEventArgs e)
		{
            var row = existingProjectsGrid.GetRowFromPoint(e.Location);
            if (row == null)
                return;
            existingProjectsGrid.ActiveRow = row;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void existingProjectsGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			e.Row.Cells["Name"].ToolTipText = e.Row.Cells["ConnectionString"].Value.ToString();
		}

		#endregion
	}
}
