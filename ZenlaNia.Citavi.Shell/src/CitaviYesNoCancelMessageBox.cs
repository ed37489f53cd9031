/*
 * Shows a dialog with a read-only text editor and Yes, No and Cancel buttons, whose message can be
 * set as plain text, RTF or tagged text. Each of those setters shows the editor for a non-empty
 * value and hides it for an empty one. Escape closes the dialog with Cancel only when
 * CancelWithEscape is set, and Localize replaces the Yes and No captions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;

namespace ZenlaNia.Citavi.Shell;

public partial class CitaviYesNoCancelMessageBox : FormBase
{
	/// <summary>
	/// Off by default, so Escape does nothing unless a caller opts in.
	/// </summary>
	private bool _cancelWithEscape = false;

	#region Constructors

	public CitaviYesNoCancelMessageBox(Form dialogOwner) : base(dialogOwner)
	{
		InitializeComponent();
		// Replaces the designer's placeholder caption with ProductName.
		Text = ProductName;
	}

	#endregion

	#region Properties

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Button CancelledButton => cancelledButton;

	public bool CancelWithEscape
	{
		get => _cancelWithEscape;
		set => _cancelWithEscape = value;
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string Caption
	{
		get => Text;
		set
		{
			if (value != Text)
				Text = value;
		}
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string Description
	{
		get => descriptionEditor.Text;
		set
		{
			// The compare runs before the empty check: after "A" then "", the editor is hidden but
			// still holds "A", so setting "A" again matches and leaves it hidden.
			if (value != descriptionEditor.Text)
			{
				if (string.IsNullOrEmpty(value))
				{
					descriptionEditor.Visible = false;
					// Returning here leaves the previous text in the editor, so the getter still
					// returns it.
					return;
				}

				descriptionEditor.Visible = true;
				descriptionEditor.Text = value;
			}
		}
	}
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public TextEditor DescriptionEditor => descriptionEditor;

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string DescriptionRtf
	{
		get => descriptionEditor.Rtf;
		set
		{
			if (value != descriptionEditor.Rtf)
			{
				if (string.IsNullOrEmpty(value))
				{
					descriptionEditor.Visible = false;
					return;
				}

				descriptionEditor.Visible = true;
				descriptionEditor.Rtf = value;
			}
		}
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string DescriptionTagged
	{
		get => descriptionEditor.TaggedText;
		set
		{
			if (value != descriptionEditor.TaggedText)
			{
				if (string.IsNullOrEmpty(value))
				{
					descriptionEditor.Visible = false;
					return;
				}

				descriptionEditor.Visible = true;
				descriptionEditor.TaggedText = value;
			}
		}
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

	public CheckBox DontShowAgainCheckBox => dontShowMessageAgainCheckBox;
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Button YesButton => yesButton;
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int Result => -1;

	#endregion

	#region Methods

	public override void Localize()
	{
		yesButton.Text = Strings.Yes;
		noButton.Text = Strings.No;

		// Only fills an empty checkbox text, so a text a caller set earlier is kept.
		if (string.IsNullOrEmpty(dontShowMessageAgainCheckBox.Text))
			dontShowMessageAgainCheckBox.Text = ControlTexts.CitaviMessageBox_dontShowMessageAgainCheckBox;

		base.Localize();
	}
	#endregion

	protected override void OnShown(EventArgs e) => base.OnShown(e);
	private System.ComponentModel.IContainer? components = null;

	protected override void UpdateGui() => base.UpdateGui();

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components is not null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	protected override void OnKeyUp(KeyEventArgs e)
	{
		// Keys already handled by a child control skip the Escape logic.
		if (e.Handled)
		{
			base.OnKeyUp(e);
			return;
		}
		if (e.KeyCode == Keys.Escape)
		{
			if (_cancelWithEscape)
			{
				// Setting DialogResult closes the modal form; the key is not marked handled, so
				// base still sees it.
				DialogResult = DialogResult.Cancel;
			}
		}
		base.OnKeyUp(e);
	}
}
