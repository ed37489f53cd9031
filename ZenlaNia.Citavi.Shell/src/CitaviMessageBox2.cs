/*
 * Shows a modal message dialog with an icon, a formatted description, optional radio-button
 * choices in a tree, OK and Cancel buttons and a hidden "don't show again" checkbox. Callers set
 * Caption, Description and Icon, add choices with AddRadioButton before showing, then read Result
 * or ResultNode after the dialog closes. The tree's position and size are worked out only in
 * OnShown, from the description label's bottom and the nodes' measured sizes. Selecting a node
 * checks it, a double-click on a node closes with OK, and UpdateGui keeps OK disabled while
 * choices exist but none is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public partial class CitaviMessageBox2 : FormBase
	{
		public CitaviMessageBox2(Form dialogOwner) : base(dialogOwner)
		{
			InitializeComponent();
			// Replaces the designer caption with the product name; Caption can override it later.
			Text = ProductName;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		protected override void OnShown(EventArgs e)
		{
			var nodesHeight = 0;
			// Places the tree 10 scaled pixels below the description, but never above 15 scaled
			// pixels, which matters when the description is hidden.
			mainTree.Top = Math.Max(descriptionLabel.Bottom + 10.ScaleY(), 15.ScaleY());

			foreach (var node in mainTree.Nodes)
			{
				// The sum of all heights plus the space after the node
				nodesHeight += node.Bounds.Height + mainTree.Override.NodeSpacingAfter;
			}

			// Resize the Tree according to all nodes
			mainTree.Height = nodesHeight + 20.ScaleY();

			// Expand the widths of nodes, if longer than the controle
			var maxWidth = 0;
			// Widens the tree to its longest node text, capped at the description label's width;
			// e.g. texts 300 and 600 pixels wide give maxWidth = min(600, 472) = 472, so a
			// 466-wide tree grows to 472.
			using (var g = mainTree.CreateGraphics())
			{
				foreach (var item in mainTree.Nodes)
				{
					var currentNodeSize = g.MeasureString(item.Text, mainTree.Font).ToSize();
					if (currentNodeSize.Width > maxWidth) maxWidth = Math.Min(currentNodeSize.Width, descriptionLabel.Width);
				}
			}

			// The tree is only ever widened here, never narrowed.
			if (maxWidth > mainTree.Width)
			{
				mainTree.Width = maxWidth;
			}

			base.OnShown(e);
		}

		public bool CancelWithEscape
		{
			get => _cancelWithEscape;
			set => _cancelWithEscape = value;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// The form has KeyPreview set, so Escape reaches here before the focused control,
			// unless that control already handled it.
			if (!e.Handled)
			{
				switch (e.KeyCode)
				{
					case Keys.Escape:
						if (CancelWithEscape)
							DialogResult = DialogResult.Cancel;
						break;
				}
			}

			base.OnKeyUp(e);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZenlaNia.Controls.Button CancelledButton => cancelledButton;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Caption
		{
			get => Text;
			set
			{
				// Assigns Text only when the value differs.
				if (value != Text)
					Text = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Description
		{
			get => descriptionLabel.Value.ToString();
			set
			{
				if (value != descriptionLabel.Value.ToString())
				{
					// A null or empty value only hides the label and leaves its previous Value in
					// place.
					if (string.IsNullOrEmpty(value))
					{
						descriptionLabel.Visible = false;
					}
					else
					{
						descriptionLabel.Visible = true;
						descriptionLabel.Value = value;
					}
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FormattedLinkLabel DescriptionLabel => descriptionLabel;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZenlaNia.Controls.CheckBox DontShowAgainCheckBox => dontShowMessageAgainCheckBox;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MessageBoxIcon Icon
		{
			get => _icon;
			set
			{
				if (value != _icon)
				{
					_icon = value;

					// Hand, Exclamation and Asterisk also cover the same-valued Error, Warning and
					// Information members; Question uses the information image, and None or other
					// values clear the picture.
					switch (value)
					{
						case MessageBoxIcon.Hand:
							iconPictureBox.Image = Properties.Resources.Error32.ScaleBitmap();
							break;
						case MessageBoxIcon.Exclamation:
							iconPictureBox.Image = Properties.Resources.Exclamation32.ScaleBitmap();
							break;
						case MessageBoxIcon.Asterisk:
							iconPictureBox.Image = Properties.Resources.Information32.ScaleBitmap();
							break;
						case MessageBoxIcon.Question:
							iconPictureBox.Image = Properties.Resources.Information32.ScaleBitmap();
							break;
						default:
							iconPictureBox.Image = null;
							break;
					}
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZenlaNia.Controls.Button OkButton => okButton;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Result
		{
			get
			{
				// Returns the index of the first checked top-level node, or -1 when none is
				// checked or no choices were added.
				foreach (var node in mainTree.Nodes)
				{
					if (node.CheckedState == CheckState.Checked)
						return node.Index;
				}

				return -1;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTreeNode ResultNode
		{
			get
			{
				foreach (var node in mainTree.Nodes)
				{
					if (node.CheckedState == CheckState.Checked)
						return node;
				}

				return null;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTree Tree => mainTree;

		public UltraTreeNode AddRadioButton(string text)
		{
			return AddRadioButton(text, false, true);
		}

		public UltraTreeNode AddRadioButton(string text, bool isChecked)
		{
			return AddRadioButton(text, isChecked, true);
		}

		public UltraTreeNode AddRadioButton(string text, bool isChecked, bool enabled)
		{
			// Adds a top-level node; with the tree's option-button style it shows as a radio
			// button.
			var node = mainTree.Nodes.Add(null, text);

			if (isChecked)
			{
				node.CheckedState = CheckState.Checked;
				// Making the checked node active gives it the initial focus in the tree.
				mainTree.ActiveNode = node;
			}
			node.Enabled = enabled;
			return node;
		}

		internal void HideCancelButton()
		{
			cancelledButton.Visible = false;
			// Moves OK into Cancel's right-hand slot so no gap is left at the right edge.
			okButton.Location = cancelledButton.Location;
		}

		private bool _cancelWithEscape = false;
		private MessageBoxIcon _icon = MessageBoxIcon.None;

		public override void Localize()
		{
			// When the checkbox already shows the ISBN-duplicate string, the three controls keep
			// their current texts instead of being localized.
			if (dontShowMessageAgainCheckBox.Text != ZenlaNia.Resources.Strings.IgnoreIsbnDuplicate)
			{
				LocalizationSupport.LocalizeControls(
					this,
					dontShowMessageAgainCheckBox, okButton, cancelledButton);
			}

			base.Localize();
		}

		protected override void UpdateGui()
		{
			try
			{
				// Enable or Disable OKButton (only if there are nodes)
				okButton.Enabled = mainTree.Nodes.Count == 0 || mainTree.CheckedNodes.Count != 0;
			}
			catch (Exception ex)
			{
				// Exceptions are reported to telemetry and swallowed, so the base update still
				// runs.
				ApplicationInsights.Telemetry.TrackException(ex);
			}

			base.UpdateGui();
		}

		#region Methods

		public static DialogResult Show(Form owner, string description, string caption, MessageBoxIcon icon, bool hideCancelButton)
		{
			// The using block disposes the dialog after ShowDialog returns its result.
			using (var mb = new CitaviMessageBox(owner))
			{
				mb.Caption = caption;
				mb.Description = description;
				mb.Icon = icon;
				if (hideCancelButton)
					mb.HideCancelButton();

				return mb.ShowDialog(owner);
			}
		}
		#endregion

		#region Events

		private void mainTree_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			// If an element in the list is selected,
			// it will automatically be also checked
			if (e.NewSelections != null && e.NewSelections.Count != 0)
			{
				// Only the first new selection is checked.
				e.NewSelections[0].CheckedState = CheckState.Checked;
			}
		}

		private void mainTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			var node = mainTree.GetNodeFromPoint(e.X, e.Y);

			// Close if the click hit the node
			if (node != null)
			{
				// Setting DialogResult closes the modal dialog; double-clicks on empty tree space
				// are ignored.
				DialogResult = DialogResult.OK;
			}
		}

		#endregion
	}
}
