#region Using Directives

using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Convert = System.Convert;
using Button = ZenlaNia.Controls.Button;

#endregion Using Directives

namespace ZenlaNia.Citavi.Shell
{
	public class KeyReplacementDialog : FormBase
	{
		#region Variables

		private Button okButton;
		private Button cancelledButton;
		private Button deleteButton;
		private Button addButton;
		private UltraGrid mainGrid;
		private Panel contentPanel;

		#endregion

		protected override void OnLoad(EventArgs e)
		{
			ChangeColorScheme(ColorScheme);

			base.OnLoad(e);
		}

		#region Constructors

		public KeyReplacementDialog(Form dialogOwner) : base(dialogOwner)
		{

			// This call is required by the Windows Form Designer.
			InitializeComponent();
			this.mainGrid.DisplayLayout.Appearance.BorderColor = KnownColors.LineGray;
		}

		#endregion

		#region Properties

		private List<char> _charsToRemove = new List<char>();

		internal List<char> CharsToRemove
		{
			get => _charsToRemove;
			set
			{
				_charsToRemove.AddRange(value);
				Initialize();
			}
		}

		private List<string> _dataList = new List<string>();

		#endregion

		#region Methods

		private void Accept()
		{
			this._charsToRemove.Clear();
			foreach (var item in this._dataList)
			{
				_charsToRemove.Add(GetChar(item));
			}
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			this.mainGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		private void Initialize()
		{
			foreach (var item in _charsToRemove)
			{
				this._dataList.Add(this.GetCharName(item));
			}
			this.mainGrid.DataSource = this._dataList;
			if (this.mainGrid.Rows.Count > 0)
			{
				this.mainGrid.ActiveRow = this.mainGrid.Rows[0];
				this.mainGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.FirstRowInBand);
			}

			this.mainGrid.DisplayLayout.Bands[0].Columns[0].Width = this.mainGrid.Width - 20;
			this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Deferred;
			this.mainGrid.DisplayLayout.Bands[0].Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Show;
			this.mainGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption = Strings.Char;
			this.mainGrid.DisplayLayout.Bands[0].ScrollTipField = this.mainGrid.DisplayLayout.Bands[0].Columns[0].Key;
		}
		private string GetCharName(char c)
		{
			switch (c)
			{
				case '.':
					{
						return SpecialChars.DotReplacement;
					}
				case ',':
					{
						return SpecialChars.CommaReplacement;
					}
				case ';':
					{
						return SpecialChars.SemicolonReplacement;
					}
				case ':':
					{
						return SpecialChars.ColonReplacement;
					}
				case ' ':
					{
						return SpecialChars.SpaceReplacement;
					}
				case '\u00A0':
					{
						return SpecialChars.NonBreakingSpace;
					}
				default:
					{
						return c.ToString();
					}
			}
		}
		private char GetChar(string c)
		{
			if (c == SpecialChars.DotReplacement)
				return '.';
			else if (c == SpecialChars.CommaReplacement)
				return ',';
			else if (c == SpecialChars.SemicolonReplacement)
				return ';';
			else if (c == SpecialChars.ColonReplacement)
				return ':';
			else if (c == SpecialChars.SpaceReplacement)
				return ' ';
			else if (c == SpecialChars.NonBreakingSpace)
				return '\u00A0';

			else
				return Convert.ToChar(c);
		}
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, addButton, deleteButton, okButton, cancelledButton);
			base.Localize();
		}

		protected override void UpdateGui()
		{
			this.deleteButton.Enabled = this.mainGrid.Rows.Count > 0;
			base.UpdateGui();
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			this.addButton = new ZenlaNia.Controls.Button();
			this.deleteButton = new ZenlaNia.Controls.Button();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(253, 215);
			this.okButton.Margin = new System.Windows.Forms.Padding(10, 0, 0, 6);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(100, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(253, 244);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(100, 23);
			this.cancelledButton.TabIndex = 3;
			this.cancelledButton.Text = "Abbrechen";
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.mainGrid);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.addButton);
			this.contentPanel.Controls.Add(this.deleteButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(353, 267);
			this.contentPanel.TabIndex = 0;
			// 
			// mainGrid
			// 
			this.mainGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridBand1.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			ultraGridBand1.Override.TipStyleHeader = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			ultraGridBand1.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			appearance6.BorderColor = System.Drawing.Color.LightGray;
			appearance6.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.mainGrid.DisplayLayout.Override.CellAppearance = appearance6;
			this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.mainGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.Button;
			appearance1.BorderColor = System.Drawing.Color.Transparent;
			appearance1.FontData.BoldAsString = "True";
			this.mainGrid.DisplayLayout.Override.GroupByRowAppearance = appearance1;
			this.mainGrid.DisplayLayout.Override.GroupByRowSpacingBefore = 5;
			appearance2.TextHAlignAsString = "Left";
			appearance2.TextTrimming = Infragistics.Win.TextTrimming.Word;
			appearance2.ThemedElementAlpha = Infragistics.Win.Alpha.Opaque;
			this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance2;
			this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
			appearance3.TextVAlignAsString = "Middle";
			this.mainGrid.DisplayLayout.Override.RowAppearance = appearance3;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.RowSelectorWidth = 20;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.mainGrid.DisplayLayout.MaxBandDepth = 1;
			this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.mainGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.mainGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.mainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.mainGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.mainGrid.Location = new System.Drawing.Point(0, 0);
			this.mainGrid.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.Size = new System.Drawing.Size(242, 267);
			this.mainGrid.TabIndex = 70;
			// 
			// addButton
			// 
			this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.addButton.Location = new System.Drawing.Point(253, 0);
			this.addButton.Margin = new System.Windows.Forms.Padding(10, 0, 0, 6);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(100, 23);
			this.addButton.TabIndex = 0;
			this.addButton.Text = "Hinzufügen...";
			this.addButton.Click += new System.EventHandler(this.replacementsButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.deleteButton.Location = new System.Drawing.Point(253, 29);
			this.deleteButton.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(100, 23);
			this.deleteButton.TabIndex = 1;
			this.deleteButton.Text = "Entfernen";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// KeyReplacementDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(393, 297);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(368, 303);
			this.Name = "KeyReplacementDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zeichen unterdrücken";
			this.contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void replacementsButton_Click(object sender, EventArgs e)
		{
			this.mainGrid.ResetLayouts();
			using (var keyReplacementInputDialog = new KeyReplacementInputDialog(this))
			{
				keyReplacementInputDialog.ColorScheme = ColorScheme;
				if (keyReplacementInputDialog.ShowDialog(this) == DialogResult.OK)
				{
					var charName = this.GetCharName(keyReplacementInputDialog.Char);
					if (!this._dataList.Contains(charName))
					{
						this._dataList.Add(charName);
						this.mainGrid.DataSource = null;
						this.mainGrid.DataSource = this._dataList;
						this.mainGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;
						this.mainGrid.DisplayLayout.Bands[0].Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
						this.mainGrid.DisplayLayout.Bands[0].Columns[0].Width = this.mainGrid.Width - 20;
						this.mainGrid.ActiveRow = this.mainGrid.Rows[this.mainGrid.Rows.Count - 1];
						this.mainGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.LastRowInBand);
						this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Deferred;
						this.mainGrid.DisplayLayout.Bands[0].Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Show;
						this.mainGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption = Strings.Char;
						this.mainGrid.DisplayLayout.Bands[0].ScrollTipField = this.mainGrid.DisplayLayout.Bands[0].Columns[0].Key;
					}
				}
			}
			this.mainGrid.ResumeLayout();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			this.Accept();
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			this.mainGrid.DeleteSelectedRows(false);
			var list = this.mainGrid.DataSource as List<string>;
			this._dataList = list;
			if (this.mainGrid.Rows.Count > 0)
			{
				this.mainGrid.ActiveRow = this.mainGrid.Rows[0];
				this.mainGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.FirstRowInBand);
			}
		}
	}
}
