using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell
{
	public class OnlineSearchCredentialConfigurationDialog : FormBase
	{
		Guid _lastSelectedTransformerId;
		UltraGrid mainGrid;
		ZenlaNia.Controls.Button closeButton;
		ZenlaNia.Controls.Button deleteButton;
		ZenlaNia.Controls.Button changeButton;

		protected override void OnLoad(EventArgs e)
		{
			ChangeColorScheme(this.ColorScheme);

			mainGrid.InitializeLayout += mainGrid_InitializeLayout;

			var credentialList = Program.Engine.Settings.DataExchange.OnlineRequestCredentials;
			mainGrid.DataSource = credentialList;
			
			if (mainGrid.Rows.Count > 0)
				mainGrid.Rows[0].Selected = true;
			
			base.OnLoad(e);
			this.Icon = Properties.Resources.CitaviProgramIcon;
		}

		System.ComponentModel.IContainer components = null;

		public OnlineSearchCredentialConfigurationDialog(FormBase parent) : base(parent)
		{
			this.InitializeComponent();
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);
			this.mainGrid.DisplayLayout.Override.ActiveRowAppearance.BackColor = colorScheme.Middle;
			this.mainGrid.DisplayLayout.Override.ActiveRowAppearance.ForeColor = Color.Black;

			base.ChangeColorScheme(colorScheme);
		}

		public override void Localize()
		{
			this.LocalizeControls(
				this.closeButton,
				this.changeButton,
				this.deleteButton
			);

			base.Localize();
		}

		#region Events

		void changeButton_Click(object sender, EventArgs e)
		{
			try
			{
				var providerId = (Guid)mainGrid.Selected.Rows[0].Cells[1].Value;
				var transformer = Program.Engine.TransformerManager.GetById(providerId);
				if(transformer is null)
				{
					Telemetry.TrackTrace("ChangeOnlineRequestCredential: Transformer not found",
						SeverityLevel.Warning,
						("id", providerId));

					var infoProvider = InformationProvider.GetProviderById(providerId);
					using(var dialog = new OnlineSearchCredentialDialog(infoProvider, null))
					{
						dialog.ShowDialog(this);
					}
				}
				else
				{
					using(var dialog = new OnlineSearchCredentialDialog(transformer))
					{
						dialog.ShowDialog(this);
					}
				}
			}
			catch(Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}
		void deleteButton_Click(object sender, EventArgs e)
		{
			try
			{
				var providerId = (Guid)mainGrid.Selected.Rows[0].Cells[1].Value;
				mainGrid.BeginUpdate();
				Program.Engine.Settings.DataExchange.OnlineRequestCredentials.Remove(providerId);
			}
			catch(Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
			finally
			{
				mainGrid.EndUpdate();
			}
		}

		void mainGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			// the 'change' button should not be enabled if there is no transformer for this selected credential
			if(mainGrid.Selected is not null && mainGrid.Selected.Rows.Count > 0)
			{
				Guid providerId = (Guid)mainGrid.Selected.Rows[0].Cells[1].Value;

				if(providerId != _lastSelectedTransformerId)
				{
					_lastSelectedTransformerId = providerId;

					var transformer = Program.Engine.TransformerManager.GetById(providerId);
					if(transformer == null)
					{
						this.changeButton.Enabled = false;
					}
					else
					{
						if(transformer.OnlineImportSettings == null)
							this.changeButton.Enabled = false;
						else
							this.changeButton.Enabled = true;
					}
				}
			}
			else
				this.changeButton.Enabled = false;

			// the 'delete' button should be enabled only if there is a selection
			this.deleteButton.Enabled = (mainGrid.Selected is not null && mainGrid.Selected.Rows.Count > 0);
		}

		void mainGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			mainGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;
			mainGrid.DisplayLayout.Bands[0].Columns[1].Hidden = true;
		}

		#endregion
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			this.closeButton = new ZenlaNia.Controls.Button();
			this.deleteButton = new ZenlaNia.Controls.Button();
			this.changeButton = new ZenlaNia.Controls.Button();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// mainGrid
			// 
			this.mainGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand);
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
			this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.mainGrid.DisplayLayout.MaxBandDepth = 1;
			this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.mainGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			appearance1.BorderColor = System.Drawing.Color.LightGray;
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.mainGrid.DisplayLayout.Override.CellAppearance = appearance1;
			this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance2.TextHAlignAsString = "Left";
			appearance2.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
			this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance2;
			appearance3.TextHAlignAsString = "Left";
			appearance3.TextVAlignAsString = "Middle";
			this.mainGrid.DisplayLayout.Override.RowAppearance = appearance3;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.mainGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.mainGrid.Location = new System.Drawing.Point(0, 0);
			this.mainGrid.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.Size = new System.Drawing.Size(314, 262);
			this.mainGrid.TabIndex = 1;
			this.mainGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.mainGrid_AfterSelectChange);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.closeButton.Location = new System.Drawing.Point(333, 220);
			this.closeButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 10);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(111, 23);
			this.closeButton.TabIndex = 6;
			this.closeButton.Text = "Schließen";
			// 
			// deleteButton
			// 
			this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.deleteButton.Enabled = false;
			this.deleteButton.Location = new System.Drawing.Point(333, 53);
			this.deleteButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(111, 23);
			this.deleteButton.TabIndex = 5;
			this.deleteButton.Text = "Löschen";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// changeButton
			// 
			this.changeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.changeButton.Enabled = false;
			this.changeButton.Location = new System.Drawing.Point(333, 20);
			this.changeButton.Margin = new System.Windows.Forms.Padding(0, 10, 20, 0);
			this.changeButton.Name = "changeButton";
			this.changeButton.Size = new System.Drawing.Size(111, 23);
			this.changeButton.TabIndex = 4;
			this.changeButton.Text = "Ändern";
			this.changeButton.Click += new System.EventHandler(this.changeButton_Click);
			// 
			// OnlineSearchCredentialConfigurationDialog
			// 
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(464, 262);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.changeButton);
			this.Controls.Add(this.mainGrid);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(480, 300);
			this.Name = "OnlineSearchCredentialConfigurationDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "OnlineSearchCredentialConfigurationDialog";
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
