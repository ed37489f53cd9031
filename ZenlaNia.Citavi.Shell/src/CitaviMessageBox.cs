/*
 * Shows a modal dialog with an icon, a read-only description and an optional list of option nodes,
 * and reports which node the user chose. A caller creates the form, sets Caption, one of the
 * Description variants and Icon, and adds options with AddRadioButton. After ShowDialog returns,
 * the caller reads Result or ResultNode. The static Show covers the plain case with no options.
 * Selecting a node checks it, and double-clicking a node closes the dialog with OK. OnShown sizes
 * the tree to its nodes and then places the buttons and sizes the form around it, so all content
 * must be set before the dialog is shown.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

#endregion

namespace ZenlaNia.Citavi.Shell;

/// <summary>A simple message box to show messages to the user.
/// If possible, use the global Show method of Forms.</summary>
public class CitaviMessageBox : FormBase
{
	#region Constructors

	/// <summary>Initializes a new instance of the MessageBox class.</summary>
	public CitaviMessageBox(Form dialogOwner) : base(dialogOwner)
	{
		InitializeComponent();

		// The caption starts as the product name until Caption is assigned.
		Text = ProductName;
	}

	#endregion Constructors

	/// <summary>Gets a reference to the Cancel Button.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ZenlaNia.Controls.Button CancelledButton { get { return cancelledButton; } }

	/// <summary>Cancel the dialogue when the escape key is pressed.</summary>
	public bool CancelWithEscape
	{
		get { return _cancelWithEscape; }
		set { _cancelWithEscape = value; }
	}

	/// <summary>Gets or sets the Caption of this dialog box.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string Caption
	{
		get { return Text; }
		// Text is written only when the value differs, so assigning the same caption again does
		// nothing.
		set { if (value != Text) Text = value; }
	}

	/// <summary>Gets or sets the description text.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string Description
	{
		get { return descriptionEditor.Text; }
		set
		{
			// A null or empty value only hides the editor and does not clear it, so the getter
			// still returns the earlier text.
			if (value != descriptionEditor.Text)
			{
				if (string.IsNullOrEmpty(value))
				{
					descriptionEditor.Visible = false;
				}
				else
				{
					descriptionEditor.Visible = true;
					descriptionEditor.Text = value;
				}
			}
		}
	}

	/// <summary>Gets a reference to the underlying textEditor.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public TextEditor DescriptionEditor
	{
		get { return descriptionEditor; }
	}

	/// <summary>Gets or sets the Description text with RTF formatting.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string DescriptionRtf
	{
		get { return descriptionEditor.Rtf; }
		set
		{
			// Same rule as Description: empty RTF hides the editor and leaves its previous content
			// in place.
			if (value != descriptionEditor.Rtf)
			{
				if (string.IsNullOrEmpty(value))
				{
					descriptionEditor.Visible = false;
				}
				else
				{
					descriptionEditor.Visible = true;
					descriptionEditor.Rtf = value;
				}
			}
		}
	}

	/// <summary>Gets or sets the Description text with tagged information..</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string DescriptionTagged
	{
		get { return descriptionEditor.TaggedText; }
		set
		{
			// Same rule as Description, applied to the editor's tagged text.
			if (value != descriptionEditor.TaggedText)
			{
				if (string.IsNullOrEmpty(value))
				{
					descriptionEditor.Visible = false;
				}
				else
				{
					descriptionEditor.Visible = true;
					descriptionEditor.TaggedText = value;
				}
			}
		}
	}

	/// <summary>Gets a reference to the 'DontShowAgain' CheckBox.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ZenlaNia.Controls.CheckBox DontShowAgainCheckBox { get { return this.dontShowMessageAgainCheckBox; } }

	/// <summary>Gets or sets the icon of this message box.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public MessageBoxIcon Icon
	{
		get { return _icon; }
		set
		{
			// Repeating the current value is skipped. The MessageBoxIcon aliases Hand, Stop,
			// Exclamation and Asterisk share values with Error, Warning and Information, so they
			// take the same branches. Question reuses the information image, and None or any other
			// value clears the picture.
			if (value != _icon)
			{
				_icon = value;

				switch (value)
				{
					case MessageBoxIcon.Error:
						this.iconPictureBox.Image = Properties.Resources.Error32.ScaleBitmap();
						break;

					case MessageBoxIcon.Warning:
						this.iconPictureBox.Image = Properties.Resources.Exclamation32.ScaleBitmap();
						break;

					case MessageBoxIcon.Information:
						this.iconPictureBox.Image = Properties.Resources.Information32.ScaleBitmap();
						break;

					case MessageBoxIcon.Question:
						this.iconPictureBox.Image = Properties.Resources.Information32.ScaleBitmap();
						break;

					default:
						this.iconPictureBox.Image = null;
						break;
				}
			}
		}
	}

	/// <summary>Gets a reference to the Ok Button.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ZenlaNia.Controls.Button OkButton { get { return okButton; } }

	/// <summary>Gets the result.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int Result
	{
		get
		{
			// Only top-level nodes are scanned, and the first checked one wins. For example, if
			// the second node is checked, the result is 1. With no nodes, or with none checked,
			// the result is -1.
			foreach (UltraTreeNode node in mainTree.Nodes)
				if (node.CheckedState == CheckState.Checked)
					return node.Index;

			return -1;
		}
	}

	/// <summary>Returns the result node or null if nothing was selected</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public UltraTreeNode ResultNode
	{
		get
		{
			// Walks the same first-checked rule as Result but returns the node itself, or null
			// when nothing is checked.
			foreach (UltraTreeNode node in mainTree.Nodes)
				if (node.CheckedState == CheckState.Checked)
					return node;

			return null;
		}
	}

	/// <summary>Gets a reference to the underlying treeview.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public UltraTree Tree
	{
		get { return mainTree; }
	}

	#region Functions

	/// <summary>Adds a radiobutton that is not checked and enabled.</summary>
	public UltraTreeNode AddRadioButton(string text)
	{
		return AddRadioButton(text, false, true);
	}

	/// <summary>Adds a radiobutton that is enabled.</summary>
	public UltraTreeNode AddRadioButton(string text, bool isChecked)
	{
		return AddRadioButton(text, isChecked, true);
	}

	/// <summary>Adds a radiobutton.</summary>
	public UltraTreeNode AddRadioButton(string text, bool isChecked, bool enabled)
	{
		// The node is added with a null key. A pre-checked node also becomes the active node so
		// that it starts focused. Enabled is applied last, whatever the checked state.
		UltraTreeNode node = mainTree.Nodes.Add(null, text);
		if (isChecked)
		{
			node.CheckedState = CheckState.Checked;
			mainTree.ActiveNode = node;
		}
		node.Enabled = enabled;

		return node;
	}

	/// <summary>Hides the Cancel Buttons and moves the Ok Button to its place.</summary>
	internal void HideCancelButton()
	{
		// OnShown later recalculates both button positions from cancelledButton.Visible, so this
		// move only matters until the dialog is shown.
		cancelledButton.Visible = false;
		okButton.Location = cancelledButton.Location;
	}

	/// <summary>Localizes all controls in this form.</summary>
	public override void Localize()
	{
		// Check, whether the hardcoded title is the standard ignore title.
		if (this.dontShowMessageAgainCheckBox.Text != Strings.IgnoreIsbnDuplicate)
			LocalizationSupport.LocalizeControls(this, this.dontShowMessageAgainCheckBox, this.okButton, this.cancelledButton);

		base.Localize();
	}

	/// <summary>Updates the GUI.</summary>
	protected override void UpdateGui()
	{
		try
		{
			// With no option nodes, OK is always enabled. With options, OK needs at least one
			// checked node. Any exception is sent to telemetry and swallowed, and base.UpdateGui
			// still runs.
			if (this.mainTree.Nodes.Count == 0)
				this.okButton.Enabled = true;
			else
				this.okButton.Enabled = this.mainTree.CheckedNodes.Count > 0;
		}
		catch (Exception e)
		{
			Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Eat);
		}
		base.UpdateGui();
	}

	#endregion

	#region Show

	/// <summary>Shows CitaviMessageBox.</summary>
	public static DialogResult Show(Form owner, string description, string caption, MessageBoxIcon icon, bool hideCancelButton)
	{
		// The using block disposes the form after the modal loop returns. The result comes from
		// the OK or Cancel button's DialogResult, or from a double-click on a node.
		using (CitaviMessageBox dialog = new CitaviMessageBox(owner))
		{
			dialog.Caption = caption;
			dialog.Description = description;
			dialog.Icon = icon;

			if (hideCancelButton)
				dialog.HideCancelButton();

			return dialog.ShowDialog(owner);
		}
	}

	#endregion Show

	#region Event handlers

	private void mainTree_AfterSelect(object sender, SelectEventArgs e)
	{
		// Turns a selection into a check, so keyboard or mouse selection of a node becomes the
		// chosen option.
		if (e.NewSelections != null && e.NewSelections.Count != 0) e.NewSelections[0].CheckedState = CheckState.Checked;
	}

	private void mainTree_MouseDoubleClick(object sender, MouseEventArgs e)
	{
		// Only a double-click that hits a node closes the dialog; a double-click on empty tree
		// space does nothing. Setting DialogResult on a modal form ends ShowDialog.
		UltraTreeNode node = mainTree.GetNodeFromPoint(e.X, e.Y);

		if (node != null)
		{
			DialogResult = DialogResult.OK;
		}
	}

	#endregion Event handlers

	#region Windows Forms Designer generated code

	/// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
	private void InitializeComponent()
	{
		var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(CitaviMessageBox));
		var override1 = new Infragistics.Win.UltraWinTree.Override();
		var appearance1 = new Infragistics.Win.Appearance();
		mainTree = new CheckBoxTreeView();
		descriptionEditor = new ZenlaNia.Controls.TextEditor();
		iconPictureBox = new PictureBox();
		okButton = new ZenlaNia.Controls.Button();
		cancelledButton = new ZenlaNia.Controls.Button();
		dontShowMessageAgainCheckBox = new ZenlaNia.Controls.CheckBox();
		((ISupportInitialize)mainTree).BeginInit();
		((ISupportInitialize)iconPictureBox).BeginInit();
		SuspendLayout();
		// 
		// mainTree
		// 
		mainTree.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		appearance1.BackColor = System.Drawing.Color.Transparent;
		mainTree.Appearance = appearance1;
		mainTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
		mainTree.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
		mainTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
		mainTree.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
		mainTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
		mainTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
		mainTree.Location = new System.Drawing.Point(72, 78);
		mainTree.Margin = new Padding(0, 20, 0, 20);
		mainTree.Name = "mainTree";
		override1.MaxLabelWidth = 450;
		override1.Multiline = Infragistics.Win.DefaultableBoolean.True;
		override1.NodeSpacingAfter = 10;
		override1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.OptionTree;
		override1.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
		mainTree.Override = override1;
		mainTree.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.Hide;
		mainTree.Size = new System.Drawing.Size(472, 170);
		mainTree.TabIndex = 1;
		mainTree.AfterSelect += mainTree_AfterSelect;
		mainTree.MouseDoubleClick += mainTree_MouseDoubleClick;
		// 
		// descriptionEditor
		// 
		descriptionEditor.AllowCut = false;
		descriptionEditor.AllowPaste = false;
		descriptionEditor.AllowZoom = false;
		descriptionEditor.AmbientBackColor = true;
		descriptionEditor.AutoHeight = true;
		descriptionEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
		descriptionEditor.Cursor = Cursors.Arrow;
		descriptionEditor.DetectHiddenLinks = true;
		descriptionEditor.Location = new System.Drawing.Point(72, 20);
		descriptionEditor.Multiline = true;
		descriptionEditor.Name = "descriptionEditor";
		descriptionEditor.ReadOnly = true;
		descriptionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultipleLines;
		descriptionEditor.ShowLinkTooltips = false;
		descriptionEditor.Size = new System.Drawing.Size(472, 21);
		descriptionEditor.TabIndex = 0;
		// 
		// iconPictureBox
		// 
		iconPictureBox.Location = new System.Drawing.Point(20, 20);
		iconPictureBox.Margin = new Padding(0, 0, 20, 0);
		iconPictureBox.Name = "iconPictureBox";
		iconPictureBox.Size = new System.Drawing.Size(32, 32);
		iconPictureBox.TabIndex = 2;
		iconPictureBox.TabStop = false;
		// 
		// okButton
		// 
		okButton.DialogResult = DialogResult.OK;
		okButton.Location = new System.Drawing.Point(368, 274);
		okButton.Margin = new Padding(0);
		okButton.Name = "okButton";
		okButton.Size = new System.Drawing.Size(85, 23);
		okButton.TabIndex = 3;
		okButton.Text = "OK";
		// 
		// cancelledButton
		// 
		cancelledButton.DialogResult = DialogResult.Cancel;
		cancelledButton.Location = new System.Drawing.Point(459, 274);
		cancelledButton.Name = "cancelledButton";
		cancelledButton.Size = new System.Drawing.Size(85, 23);
		cancelledButton.TabIndex = 4;
		cancelledButton.Text = "Cancel";
		// 
		// dontShowMessageAgainCheckBox
		// 
		dontShowMessageAgainCheckBox.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
		dontShowMessageAgainCheckBox.AutoSize = true;
		dontShowMessageAgainCheckBox.Location = new System.Drawing.Point(20, 276);
		dontShowMessageAgainCheckBox.Margin = new Padding(0);
		dontShowMessageAgainCheckBox.Name = "dontShowMessageAgainCheckBox";
		dontShowMessageAgainCheckBox.Size = new System.Drawing.Size(216, 19);
		dontShowMessageAgainCheckBox.TabIndex = 2;
		dontShowMessageAgainCheckBox.Text = "Diese Meldung nicht mehr anzeigen";
		dontShowMessageAgainCheckBox.Visible = false;
		// 
		// CitaviMessageBox
		// 
		AcceptButton = okButton;
		CancelButton = cancelledButton;
		ClientSize = new System.Drawing.Size(558, 307);
		ControlBox = false;
		Controls.Add(iconPictureBox);
		Controls.Add(mainTree);
		Controls.Add(dontShowMessageAgainCheckBox);
		Controls.Add(cancelledButton);
		Controls.Add(descriptionEditor);
		Controls.Add(okButton);
		DoubleBuffered = true;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		KeyPreview = true;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "CitaviMessageBox";
		Padding = new Padding(20, 20, 20, 10);
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "CitaviMessageBox";
		((ISupportInitialize)mainTree).EndInit();
		((ISupportInitialize)iconPictureBox).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}

	#endregion Windows Forms Designer generated code

	/// <summary>
	/// Only forwards to the base class.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
	}

	/// <summary>
	/// The layout runs on first show, after the caller has filled the description and the nodes.
	/// The tree sits 15 scaled pixels from the top when the description is empty, otherwise
	/// directly under the editor. Its height is the sum of each node's height plus
	/// NodeSpacingAfter, plus 20. For example, two 30-pixel nodes with spacing 10 give 80 + 20 =
	/// 100 at 100% scale.
	/// </summary>
	protected override void OnShown(EventArgs e)
	{
		// Calculate height...
		var height = 0;

		// Tree
		mainTree.Top = descriptionEditor.TextLength == 0 ? 15.ScaleY() : descriptionEditor.Bottom;

		foreach (UltraTreeNode node in mainTree.Nodes)
			height += node.Bounds.Height + mainTree.Override.NodeSpacingAfter;

		mainTree.Height = height + 20.ScaleY();

		// Width
		var width = 0;

		// The width is the widest node text, capped at the editor width. For example, a 600-pixel
		// label with a 472-pixel editor yields 472. The tree is only ever widened here, never
		// narrowed.
		using (var g = mainTree.CreateGraphics())
		{
			foreach (UltraTreeNode node in mainTree.Nodes)
			{
				var nodeSize = g.MeasureString(node.Text, mainTree.Font).ToSize();
				if (nodeSize.Width > width)
					width = Math.Min(nodeSize.Width, descriptionEditor.Width);
			}
		}

		if (width > mainTree.Width)
		{
			mainTree.Width = width;
		}

		// Controls
		if (cancelledButton.Visible)
		{
			// Cancel's right edge sits 20 scaled pixels inside the tree's right edge, and OK sits
			// 8 pixels to the left of Cancel. Both are placed at the tree's bottom.
			cancelledButton.Location = new System.Drawing.Point(mainTree.Right - cancelledButton.Width - 20.ScaleX(), mainTree.Bottom);
			okButton.Location = new System.Drawing.Point(cancelledButton.Left - okButton.Width - 8.ScaleX(), mainTree.Bottom);
		}
		else
			okButton.Location = new System.Drawing.Point(mainTree.Right - okButton.Width - 20.ScaleX(), mainTree.Bottom);

		// Form Size
		ClientSize = new System.Drawing.Size(mainTree.Right + 40.ScaleX(), okButton.Bottom + 20.ScaleY());

		// Location of ignore check box (will be visible on demand)
		dontShowMessageAgainCheckBox.Location = new System.Drawing.Point(dontShowMessageAgainCheckBox.Location.X, okButton.Location.Y);

		base.OnShown(e);
	}

	protected override void OnKeyUp(KeyEventArgs e)
	{
		// A key already handled by a child control goes only to the base class, so it cannot
		// trigger the Escape cancel.
		if (e.Handled == true)
		{
			base.OnKeyUp(e);
			return;
		}

		// Escape closes with Cancel only when CancelWithEscape is true; the flag defaults to
		// false.
		if (e.KeyCode == Keys.Escape && this._cancelWithEscape)
		{
			DialogResult = DialogResult.Cancel;
		}

		base.OnKeyUp(e);
	}

	#region Variables

	/// <summary>
	/// Holds the option nodes; Result, ResultNode and the OnShown sizing read only its top-level
	/// Nodes.
	/// </summary>
	private CheckBoxTreeView mainTree;
	private TextEditor descriptionEditor;
	private PictureBox iconPictureBox;

	private ZenlaNia.Controls.Button okButton;
	private ZenlaNia.Controls.Button cancelledButton;
	private ZenlaNia.Controls.CheckBox dontShowMessageAgainCheckBox;

	private bool _cancelWithEscape = false;
	private MessageBoxIcon _icon = MessageBoxIcon.None;

	#endregion Variables
}
