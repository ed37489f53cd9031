using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Resources;
using RadioButton = ZenlaNia.Controls.RadioButton;

namespace ZenlaNia.Citavi.Shell
{
	public class ReferenceTypeSelectionDialog : ProjectShellForm
	{
		#region Variables

		Rectangle _dragBoxFromMouseDown;
		Rectangle _favoritesRectangle;
		Rectangle _standardRectangle;

		List<ReferenceTypeRadioButtonPair> _dragDropFavoriteReferenceTypeRadioButtons;
		List<ReferenceTypeRadioButtonPair> _dragDropStandardReferenceTypeRadioButtons;
		List<ReferenceTypeRadioButtonPair> _favoriteReferenceTypeRadioButtons;
		List<ReferenceTypeRadioButtonPair> _standardReferenceTypeRadioButtons;

		ReferenceType _referenceType;

		#endregion Variables

		#region Methods

		protected override void OnClosing(CancelEventArgs e)
		{
			if(DialogResult == DialogResult.OK)
				Program.Settings.ReferenceTypeSelectionDialog.SetFavorites(_favoriteReferenceTypeRadioButtons.ConvertAll(item => item.ReferenceType));
			base.OnClosing(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if(e.Handled == true)
				return;

			// Check the typed letter, change the radio button selection, and scroll to the selected item, if necessary
			if(e.KeyChar >= 'a' && e.KeyChar <= 'z')
			{
				e.Handled = true;

				var c = e.KeyChar.ToString();

				int favoriteIndex = -1, standardIndex = -1;

				if(ActiveControl != null)
					favoriteIndex = _favoriteReferenceTypeRadioButtons.FindIndex(item => item.RadioButton == ActiveControl);

				if(ActiveControl != null && favoriteIndex == -1)
					standardIndex = _standardReferenceTypeRadioButtons.FindIndex(item => item.RadioButton == ActiveControl);

				favoriteIndex++;
				standardIndex++;

				// If an item from standard panel has been selected
				if(standardIndex > 0)
				{
					// First search in the standard panel
					for(int i = standardIndex; i < _standardReferenceTypeRadioButtons.Count; i++)
					{
						var radioButton = _standardReferenceTypeRadioButtons[i].RadioButton;
						if(radioButton.Text.StartsWith(c, StringComparison.OrdinalIgnoreCase))
						{
							ActiveControl = radioButton;
							radioButton.Checked = true;
							return;
						}
					}

					// If there is no other equal entry in the standard panel, continue with favoritepanel
					foreach(var item in _favoriteReferenceTypeRadioButtons)
					{
						if(item.RadioButton.Text.StartsWith(c, StringComparison.OrdinalIgnoreCase))
						{
							ActiveControl = item.RadioButton;
							item.RadioButton.Checked = true;
							return;
						}
					}

					// If there is no other equal entry in the favorite panel, continue from top with the standard panel
					for(int i = 0; i < standardIndex; i++)
					{
						var radioButton = _standardReferenceTypeRadioButtons[i].RadioButton;
						if(radioButton.Text.StartsWith(c, StringComparison.OrdinalIgnoreCase))
						{
							ActiveControl = radioButton;
							radioButton.Checked = true;
							return;
						}
					}
				}
				// An item from favorite panel has been selected or nothing at all
				else
				{
					// First search in the favorite panel
					for(int i = favoriteIndex; i < _favoriteReferenceTypeRadioButtons.Count; i++)
					{
						var radioButton = _favoriteReferenceTypeRadioButtons[i].RadioButton;
						if(radioButton.Text.StartsWith(c, StringComparison.OrdinalIgnoreCase))
						{
							ActiveControl = radioButton;
							radioButton.Checked = true;
							return;
						}
					}

					// If there is no other equal entry in the favorite panel, continue with standard panel
					foreach(var item in _standardReferenceTypeRadioButtons)
					{
						if(item.RadioButton.Text.StartsWith(c, StringComparison.OrdinalIgnoreCase))
						{
							ActiveControl = item.RadioButton;
							item.RadioButton.Checked = true;
							return;
						}
					}

					// If there is no other equal entry in the standard panel, continue from top with the favorite panel
					for(int i = 0; i < favoriteIndex; i++)
					{
						var radioButton = _favoriteReferenceTypeRadioButtons[i].RadioButton;
						if(radioButton.Text.StartsWith(c, StringComparison.OrdinalIgnoreCase))
						{
							ActiveControl = radioButton;
							radioButton.Checked = true;
							return;
						}
					}
				}
			}
			base.OnKeyPress(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.ApplyScaling();

			topLine.BackColor = KnownColors.DarkLineGray;
			bottomLine.BackColor = KnownColors.DarkLineGray;
			dropInfoTextEditor.ForeColor = KnownColors.FontGray;

			var favorites = Program.Settings.ReferenceTypeSelectionDialog.GetFavorites();

			_favoriteReferenceTypeRadioButtons = new List<ReferenceTypeRadioButtonPair>();
			_standardReferenceTypeRadioButtons = new List<ReferenceTypeRadioButtonPair>();

			foreach(ReferenceType referenceType in ReferenceType.GetReferenceTypes())
			{
				var radioButton = new RadioButton
				{
					AutoSize = true,
					AutoEllipsis = false,
					Text = referenceType.NameLocalizedAsChild
				};

				radioButton.CheckedChanged += radioButton_CheckedChanged;
				radioButton.DoubleClick += radioButton_DoubleClick;
				radioButton.MouseDown += radioButton_MouseDown;
				radioButton.MouseMove += radioButton_MouseMove;

				contentPanel.Controls.Add(radioButton);

				var pair = new ReferenceTypeRadioButtonPair {ReferenceType = referenceType, RadioButton = radioButton};
				if(favorites.Contains(referenceType))
				{
					_favoriteReferenceTypeRadioButtons.Add(pair);
					pair.RadioButton.ForeColor = KnownColors.TitleBlue;
				}
				else
				{
					_standardReferenceTypeRadioButtons.Add(pair);
				}
			}

			_favoriteReferenceTypeRadioButtons.Sort((x, y) =>
			{
				var i = favorites.IndexOf(x.ReferenceType);
				var j = favorites.IndexOf(y.ReferenceType);

				return i.CompareTo(j);
			});

			// Alphabetical sorting
			SortReferenceTypeRadioButtonPairList(_standardReferenceTypeRadioButtons);

			_favoritesRectangle = new Rectangle(0, Control2.ScaleY(46), contentPanel.Width / 3, bottomLine.Top - Control2.ScaleY(20));
			_standardRectangle = new Rectangle(_favoritesRectangle.Right + Control2.ScaleX(10), Control2.ScaleY(46), contentPanel.Width / 3 * 2 - Control2.ScaleX(10), bottomLine.Top - Control2.ScaleY(66));

			RefreshPrivate(false);
			ReferenceType = _referenceType;
			dropInfoTextEditor.SendToBack();

			base.OnLoad(e);
		}

		internal ReferenceTypeSelectionDialog(ProjectShell projectShell)
			: base(projectShell)
		{
			InitializeComponent();
		}

		public ReferenceType ReferenceType
		{
			get
			{
				if(_standardReferenceTypeRadioButtons is null)
					return _referenceType;

				var pair = _standardReferenceTypeRadioButtons.Find(item => item.RadioButton.Checked);
				if(pair is null)
					pair = _favoriteReferenceTypeRadioButtons.Find(item => item.RadioButton.Checked);

				return pair?.ReferenceType;
			}

			set
			{
				if(_standardReferenceTypeRadioButtons is null)
				{
					_referenceType = value;
					return;
				}

				var pair = _standardReferenceTypeRadioButtons.Find(item => item.ReferenceType == value);
				if(pair is null)
					pair = _favoriteReferenceTypeRadioButtons.Find(item => item.ReferenceType == value);

				if(pair is null)
					return;

				pair.RadioButton.Checked = true;
				pair.RadioButton.Focus();
			}
		}

		public override void Localize()
		{
			if(_standardReferenceTypeRadioButtons is null)
				return;

			LocalizationSupport.LocalizeControls(this, referenceTypesLabel, cancelledButton, okButton);

			dropInfoTextEditor.Text = ControlTexts.ReferenceTypeSelectionDialog_dropInfoTextEditor;

			// Update Standard Radio Buttons
			foreach(var pair in _standardReferenceTypeRadioButtons)
				pair.RadioButton.Text = pair.ReferenceType.NameLocalizedAsChild;

			base.Localize();
		}

		ReferenceTypeRadioButtonPair FindFavoritePairForRadioButton(RadioButton radioButton) =>
			_favoriteReferenceTypeRadioButtons.Find(item => item.RadioButton == radioButton);

		ReferenceTypeRadioButtonPair FindFavoritePairForReferenceType(ReferenceType referenceType) =>
			_favoriteReferenceTypeRadioButtons.Find(item => item.ReferenceType == referenceType);

		ReferenceTypeRadioButtonPair FindStandardPairForRadioButton(RadioButton radioButton) =>
			_standardReferenceTypeRadioButtons.Find(item => item.RadioButton == radioButton);

		ReferenceTypeRadioButtonPair FindStandardPairForReferenceType(ReferenceType referenceType) =>
			_standardReferenceTypeRadioButtons.Find(item => item.ReferenceType == referenceType);

		void RefreshPrivate(bool isDragDrop)
		{
			int x = 0, y = _favoritesRectangle.Top;
			var favoriteReferenceTypeRadioButtons = isDragDrop ? _dragDropFavoriteReferenceTypeRadioButtons : _favoriteReferenceTypeRadioButtons;
			var standardReferenceTypeRadioButtons = isDragDrop ? _dragDropStandardReferenceTypeRadioButtons : _standardReferenceTypeRadioButtons;
			for(int i = 0; i < favoriteReferenceTypeRadioButtons.Count; i++)
			{
				var pair = favoriteReferenceTypeRadioButtons[i];
				pair.RadioButton.Location = new Point(x, y);
				y += pair.RadioButton.Height;
				y += Control2.ScaleY(2);
			}

			dropInfoTextEditor.Location = new Point(x, y + Control2.ScaleY(5));

			x = _standardRectangle.Left;
			y = _standardRectangle.Top;
			for(int i = 0; i < standardReferenceTypeRadioButtons.Count; i++)
			{
				var pair = standardReferenceTypeRadioButtons[i];
				pair.RadioButton.Location = new Point(x, y);
				y += pair.RadioButton.Height + Control2.ScaleY(2);
				if(y > _standardRectangle.Bottom)
				{
					x = _standardRectangle.Left + (_standardRectangle.Width / 2) + Control2.ScaleX(5);
					y = _standardRectangle.Top;
				}
			}

			if(!isDragDrop)
				RefreshTabOrder();
		}

		void RefreshTabOrder()
		{
			for(int i = 0; i < _favoriteReferenceTypeRadioButtons.Count; i++)
				_favoriteReferenceTypeRadioButtons[i].RadioButton.TabIndex = i + 10;

			for(int i = 0; i < _standardReferenceTypeRadioButtons.Count; i++)
				_standardReferenceTypeRadioButtons[i].RadioButton.TabIndex = i + _favoriteReferenceTypeRadioButtons.Count + 10;
		}

		void SortReferenceTypeRadioButtonPairList(List<ReferenceTypeRadioButtonPair> list)
		{
			list.Sort((x, y) =>
			{
				var nameX = x.ReferenceType.NameLocalized;
				var nameY = y.ReferenceType.NameLocalized;
				return nameX.CompareTo(nameY);
			});
		}

		#endregion Methods

		#region Communications

		#region UI.PerformCommand

		protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{
			try
			{
				if(key.StartsWith("Select"))
				{
					var referenceType = ReferenceType.GetReferenceType(key.Substring(6));
					if(referenceType == null)
						return;

					var found = false;
					foreach(var pair in _standardReferenceTypeRadioButtons)
						if(pair.ReferenceType == referenceType)
						{
							pair.RadioButton.Checked = true;
							found = true;
							break;
						}

					if(!found)
						foreach(var pair in _favoriteReferenceTypeRadioButtons)
							if(pair.ReferenceType == referenceType)
							{
								pair.RadioButton.Checked = true;
								found = true;
								break;
							}
				}
				else
				{
					HandlePerformCommandException(null, key, tool, listToolItem);
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch(Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}
		#endregion

		#region contentPanel

		void contentPanel_DragDrop(object sender, DragEventArgs e)
		{
			if(!e.Data.GetDataPresent(typeof(RadioButton)))
				return;

			var radioButton = e.Data.GetData(typeof(RadioButton)) as RadioButton;
			if(radioButton == null)
				return;

			radioButton.Font = Environment.DefaultFont;

			if(e.Effect == DragDropEffects.Move)
			{
				_standardReferenceTypeRadioButtons.Clear();
				_standardReferenceTypeRadioButtons.AddRange(_dragDropStandardReferenceTypeRadioButtons);

				_favoriteReferenceTypeRadioButtons.Clear();
				_favoriteReferenceTypeRadioButtons.AddRange(_dragDropFavoriteReferenceTypeRadioButtons);

				_dragDropStandardReferenceTypeRadioButtons.Clear();
				_dragDropFavoriteReferenceTypeRadioButtons.Clear();

				RefreshTabOrder();
			}
		}

		void contentPanel_DragLeave(object sender, EventArgs e)
		{
			foreach(ReferenceTypeRadioButtonPair pair in _favoriteReferenceTypeRadioButtons)
			{
				pair.RadioButton.Font = Environment.DefaultFont;
				pair.RadioButton.ForeColor = KnownColors.TitleBlue;
			}

			foreach(ReferenceTypeRadioButtonPair pair in _standardReferenceTypeRadioButtons)
			{
				pair.RadioButton.Font = Environment.DefaultFont;
				pair.RadioButton.ForeColor = Color.Black;
			}

			RefreshPrivate(false);

			_dragBoxFromMouseDown = Rectangle.Empty;
		}

		void contentPanel_DragOver(object sender, DragEventArgs e)
		{
			if(!e.Data.GetDataPresent(typeof(RadioButton)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			var radioButton = e.Data.GetData(typeof(RadioButton)) as RadioButton;
			if(radioButton == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			var pair = FindStandardPairForRadioButton(radioButton) ?? FindFavoritePairForRadioButton(radioButton);
			if(pair == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			var point = contentPanel.PointToClient(new Point(e.X, e.Y));

			if(_favoritesRectangle.Contains(point))
			{
				if(dropInfoTextEditor.Bottom > bottomLine.Top - Control2.ScaleY(20) && _dragDropFavoriteReferenceTypeRadioButtons.Count == _favoriteReferenceTypeRadioButtons.Count)
				{
					e.Effect = DragDropEffects.None;
					return;
				}

				// Move standard to favorite
				if(_dragDropStandardReferenceTypeRadioButtons.Contains(pair))
					_dragDropStandardReferenceTypeRadioButtons.Remove(pair);
				else
					pair.RadioButton.ForeColor = KnownColors.TitleBlue;

				int x = -1;
				for(int i = 0; i < _dragDropFavoriteReferenceTypeRadioButtons.Count; i++)
					if(_dragDropFavoriteReferenceTypeRadioButtons[i].RadioButton.Top + _dragDropFavoriteReferenceTypeRadioButtons[i].RadioButton.Height / 2 < point.Y)
						x = i;
					else
						break;

				int originalPosition = _dragDropFavoriteReferenceTypeRadioButtons.IndexOf(pair);
				if(_dragDropFavoriteReferenceTypeRadioButtons.Contains(pair) && x == originalPosition || x == originalPosition - 1)
				{
					e.Effect = DragDropEffects.None;
				}
				else
				{
					int next = originalPosition == -1 || originalPosition >= x ? 1 : 0;
					if (originalPosition != -1)
						_dragDropFavoriteReferenceTypeRadioButtons.Remove(pair);

					_dragDropFavoriteReferenceTypeRadioButtons.Insert(Math.Max(0, x + next), pair);

					e.Effect = DragDropEffects.Move;
				}

				RefreshPrivate(true);
				Refresh();

				e.Effect = DragDropEffects.Move;
			}
			else if(_standardRectangle.Contains(point))
			{
				if(_dragDropFavoriteReferenceTypeRadioButtons.Contains(pair))
				{
					_dragDropFavoriteReferenceTypeRadioButtons.Remove(pair);
					_dragDropStandardReferenceTypeRadioButtons.Add(pair);
					pair.RadioButton.ForeColor = Color.Black;

					SortReferenceTypeRadioButtonPairList(_dragDropStandardReferenceTypeRadioButtons);

					RefreshPrivate(true);
				}

				e.Effect = _favoriteReferenceTypeRadioButtons.Contains(pair) ? DragDropEffects.Move : DragDropEffects.None;
			}
		}

		#endregion

		#region radioButton

		void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			var radioButton = sender as RadioButton;
			if(radioButton == null)
				return;

			if(radioButton.Checked)
				helpBox.ShowHelp(HelpContext.ReferenceTypeSelectionDialog, ReferenceType);
		}

		void radioButton_DoubleClick(object sender, EventArgs e)
		{
			var radioButton = sender as RadioButton;
			if(radioButton == null)
				return;

			radioButton.Checked = true;

			DialogResult = DialogResult.OK;
		}

		void radioButton_MouseDown(object sender, MouseEventArgs e)
		{
			var dragSize = SystemInformation.DragSize;
			_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
		}

		void radioButton_MouseMove(object sender, MouseEventArgs e)
		{
			var radioButton = sender as RadioButton;
			if(radioButton == null)
				return;

			// To support an independent list in Drag and Drop
			if(e.Button == MouseButtons.Left && _dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
			{
				radioButton.Font = Environment.DefaultFontBold;
				_dragDropFavoriteReferenceTypeRadioButtons = new List<ReferenceTypeRadioButtonPair>(_favoriteReferenceTypeRadioButtons);
				_dragDropStandardReferenceTypeRadioButtons = new List<ReferenceTypeRadioButtonPair>(_standardReferenceTypeRadioButtons);
				radioButton.DoDragDrop(radioButton, DragDropEffects.Move);
			}
		}

		#endregion

		#endregion Communications

		private class ReferenceTypeRadioButtonPair
		{
			public RadioButton RadioButton { get; set; }

			public ReferenceType ReferenceType { get; set; }
		}

		#region InitializeComponent

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		void InitializeComponent()
		{
			okButton = new ZenlaNia.Controls.Button();
			cancelledButton = new ZenlaNia.Controls.Button();
			helpBox = new Citavi.Shell.Controls.Help.CitaviHelpBox();
			contentPanel = new System.Windows.Forms.Panel();
			dropInfoTextEditor = new ZenlaNia.Controls.TextEditor();
			bottomLine = new System.Windows.Forms.Panel();
			topLine = new System.Windows.Forms.Panel();
			referenceTypesLabel = new ZenlaNia.Controls.Label();
			paddingPanel = new System.Windows.Forms.Panel();
			contentPanel.SuspendLayout();
			paddingPanel.SuspendLayout();
			SuspendLayout();
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new System.Drawing.Point(518, 451);
			okButton.Margin = new Padding(6, 10, 0, 0);
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(85, 23);
			okButton.TabIndex = 101;
			okButton.Text = "OK";
			// 
			// cancelledButton
			// 
			cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new System.Drawing.Point(609, 451);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new System.Drawing.Size(85, 23);
			cancelledButton.TabIndex = 102;
			cancelledButton.Text = "Cancel";
			// 
			// helpBox
			// 
			helpBox.Dock = DockStyle.Right;
			helpBox.Location = new System.Drawing.Point(735, 0);
			helpBox.Name = "helpBox";
			helpBox.Size = new System.Drawing.Size(200, 504);
			helpBox.TabIndex = 1;
			// 
			// contentPanel
			// 
			contentPanel.AllowDrop = true;
			contentPanel.Controls.Add(dropInfoTextEditor);
			contentPanel.Controls.Add(bottomLine);
			contentPanel.Controls.Add(topLine);
			contentPanel.Controls.Add(referenceTypesLabel);
			contentPanel.Controls.Add(okButton);
			contentPanel.Controls.Add(cancelledButton);
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new System.Drawing.Point(20, 20);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new System.Drawing.Size(695, 474);
			contentPanel.TabIndex = 0;
			contentPanel.DragDrop += contentPanel_DragDrop;
			contentPanel.DragOver += contentPanel_DragOver;
			contentPanel.DragLeave += contentPanel_DragLeave;
			// 
			// dropInfoTextEditor
			// 
			dropInfoTextEditor.AllowCut = false;
			dropInfoTextEditor.AllowPaste = false;
			dropInfoTextEditor.AutoHeight = true;
			dropInfoTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			dropInfoTextEditor.Cursor = Cursors.Arrow;
			dropInfoTextEditor.Location = new System.Drawing.Point(0, 46);
			dropInfoTextEditor.Multiline = true;
			dropInfoTextEditor.Name = "dropInfoTextEditor";
			dropInfoTextEditor.ReadOnly = true;
			dropInfoTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.DisabledAndNoFocus;
			dropInfoTextEditor.Size = new System.Drawing.Size(225, 66);
			dropInfoTextEditor.TabIndex = 2;
			dropInfoTextEditor.TabStop = false;
			dropInfoTextEditor.Text = "Hier ist Platz für Ihre wichtigsten Dokumententypen.\nEinfach herüberziehen und übersichtlich anordnen.";
			// 
			// bottomLine
			// 
			bottomLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			bottomLine.BackColor = Color.Black;
			bottomLine.Location = new System.Drawing.Point(0, 435);
			bottomLine.Margin = new Padding(0);
			bottomLine.Name = "bottomLine";
			bottomLine.Size = new System.Drawing.Size(694, 1);
			bottomLine.TabIndex = 100;
			// 
			// topLine
			// 
			topLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			topLine.BackColor = Color.Black;
			topLine.Location = new System.Drawing.Point(0, 33);
			topLine.Margin = new Padding(0);
			topLine.Name = "topLine";
			topLine.Size = new System.Drawing.Size(694, 1);
			topLine.TabIndex = 1;
			// 
			// referenceTypesLabel
			// 
			referenceTypesLabel.Location = new System.Drawing.Point(0, 0);
			referenceTypesLabel.Name = "referenceTypesLabel";
			referenceTypesLabel.Size = new System.Drawing.Size(139, 21);
			referenceTypesLabel.Style = LabelStyle.InformationHeading1;
			referenceTypesLabel.TabIndex = 0;
			referenceTypesLabel.Text = "Dokumententypen";
			// 
			// paddingPanel
			// 
			paddingPanel.Controls.Add(contentPanel);
			paddingPanel.Cursor = Cursors.Default;
			paddingPanel.Dock = DockStyle.Fill;
			paddingPanel.Location = new System.Drawing.Point(0, 0);
			paddingPanel.Name = "paddingPanel";
			paddingPanel.Padding = new Padding(20, 20, 20, 10);
			paddingPanel.Size = new System.Drawing.Size(735, 504);
			paddingPanel.TabIndex = 0;
			// 
			// ReferenceTypeSelectionDialog
			// 
			AcceptButton = okButton;
			CancelButton = cancelledButton;
			ClientSize = new System.Drawing.Size(935, 504);
			Controls.Add(paddingPanel);
			Controls.Add(helpBox);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ReferenceTypeSelectionDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Dokumententyp";
			contentPanel.ResumeLayout(false);
			contentPanel.PerformLayout();
			paddingPanel.ResumeLayout(false);
			ResumeLayout(false);
		}

		private System.Windows.Forms.Panel paddingPanel;
		private Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private System.Windows.Forms.Panel topLine;
		private ZenlaNia.Controls.Label referenceTypesLabel;
		private System.Windows.Forms.Panel bottomLine;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.TextEditor dropInfoTextEditor;

		#endregion InitializeComponent
	}
}
