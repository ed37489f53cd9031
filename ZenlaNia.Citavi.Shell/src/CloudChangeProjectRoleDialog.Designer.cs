using System;
using System.Windows.Forms;
using ZenlaNia.Azure;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using Panel = System.Windows.Forms.Panel;
using RadioButton = ZenlaNia.Controls.RadioButton;

namespace ZenlaNia.Citavi.Shell;

public class CloudChangeProjectRoleDialog : FormBase
{
	#region Methods

	protected override void OnLoad(EventArgs e)
	{
		projectRoleAuthorRadioButton.Tag = ProjectRoleType.Author;
		projectRoleManagerRadioButton.Tag = ProjectRoleType.Manager;
		projectRoleReaderRadioButton.Tag = ProjectRoleType.Reader;

		base.OnLoad(e);
	}
	protected override void OnKeyUp(KeyEventArgs e)
	{
		if (e.Handled)
		{
			base.OnKeyUp(e);
			return;
		}

		if (e.KeyCode == Keys.Escape)
		{
			DialogResult = DialogResult.Cancel;

			e.Handled = true;
		}
		base.OnKeyUp(e);
	}
	#endregion

	/// <summary>
	/// Required designer variable
	/// </summary>
	private System.ComponentModel.IContainer? components = null;

	#region Constructors

	public CloudChangeProjectRoleDialog(Form dialogOwner)
	{
		InitializeComponent();
	}

	#endregion

	#region Properties

	public object SelectedRadioButtonTag
	{
		#region Get SelectedRadioButtonTag

		get
		{
			foreach (object control in contentPanel.Controls)
			{
				if (control is System.Windows.Forms.RadioButton radioButton && radioButton.Checked)
					return radioButton.Tag;
			}

			return null;
		}

		#endregion
	}

	#endregion

	#region Methods

	internal void DisableProjectRole(ProjectRoleType projectRole)
	{
		switch (projectRole)
		{
			case ProjectRoleType.Author:
				projectRoleAuthorRadioButton.Enabled = false;
				projectRoleReaderRadioButton.Checked = true;
				break;
			case ProjectRoleType.Manager:
				projectRoleManagerRadioButton.Enabled = false;
				projectRoleAuthorRadioButton.Checked = true;

				break;
			case ProjectRoleType.Reader:
				projectRoleReaderRadioButton.Enabled = false;
				projectRoleAuthorRadioButton.Checked = true;

				break;

		}




	}

	public override void Localize()
	{
		LocalizationSupport.LocalizeControls(this, okButton, cancelledButton, titleLabel, projectRoleManagerDescriptionLabel, projectRoleAuthorDescriptionLabel, projectRoleReaderDescriptionLabel);

		projectRoleManagerRadioButton.Text = ResourceHelper.GetEnumName(ProjectRoleType.Manager);
		projectRoleAuthorRadioButton.Text = ResourceHelper.GetEnumName(ProjectRoleType.Author);
		projectRoleReaderRadioButton.Text = ResourceHelper.GetEnumName(ProjectRoleType.Reader);

		base.Localize();
	}

	#endregion

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components is not null))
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
	[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
	private void InitializeComponent()
	{
		contentPanel = new Panel();
		projectRoleReaderDescriptionLabel = new Label();
		projectRoleReaderRadioButton = new RadioButton();
		projectRoleAuthorDescriptionLabel = new Label();
		projectRoleAuthorRadioButton = new RadioButton();
		projectRoleManagerDescriptionLabel = new Label();
		titleLabel = new Label();
		projectRoleManagerRadioButton = new RadioButton();
		okButton = new Button();
		cancelledButton = new Button();
		contentPanel.SuspendLayout();
		SuspendLayout();
		// 
		// contentPanel
		// 
		contentPanel.Controls.Add(projectRoleReaderDescriptionLabel);
		contentPanel.Controls.Add(projectRoleReaderRadioButton);
		contentPanel.Controls.Add(projectRoleAuthorDescriptionLabel);
		contentPanel.Controls.Add(projectRoleAuthorRadioButton);
		contentPanel.Controls.Add(projectRoleManagerDescriptionLabel);
		contentPanel.Controls.Add(titleLabel);
		contentPanel.Controls.Add(projectRoleManagerRadioButton);
		contentPanel.Controls.Add(okButton);
		contentPanel.Controls.Add(cancelledButton);
		contentPanel.Dock = DockStyle.Fill;
		contentPanel.Location = new System.Drawing.Point(20, 20);
		contentPanel.Name = "contentPanel";
		contentPanel.Size = new System.Drawing.Size(419, 209);
		contentPanel.TabIndex = 0;
		// 
		// projectRoleReaderDescriptionLabel
		// 
		projectRoleReaderDescriptionLabel.Location = new System.Drawing.Point(24, 149);
		projectRoleReaderDescriptionLabel.Name = "projectRoleReaderDescriptionLabel";
		projectRoleReaderDescriptionLabel.Size = new System.Drawing.Size(225, 15);
		projectRoleReaderDescriptionLabel.TabIndex = 15;
		projectRoleReaderDescriptionLabel.Text = "Lesern können keine Projektdaten ändern";
		// 
		// projectRoleReaderRadioButton
		// 
		projectRoleReaderRadioButton.AutoSize = true;
		projectRoleReaderRadioButton.Location = new System.Drawing.Point(8, 130);
		projectRoleReaderRadioButton.Name = "projectRoleReaderRadioButton";
		projectRoleReaderRadioButton.Size = new System.Drawing.Size(52, 19);
		projectRoleReaderRadioButton.TabIndex = 14;
		projectRoleReaderRadioButton.Tag = "Reader";
		projectRoleReaderRadioButton.Text = "Leser";
		projectRoleReaderRadioButton.UseVisualStyleBackColor = true;
		// 
		// projectRoleAuthorDescriptionLabel
		// 
		projectRoleAuthorDescriptionLabel.Location = new System.Drawing.Point(24, 106);
		projectRoleAuthorDescriptionLabel.Name = "projectRoleAuthorDescriptionLabel";
		projectRoleAuthorDescriptionLabel.Size = new System.Drawing.Size(203, 15);
		projectRoleAuthorDescriptionLabel.TabIndex = 13;
		projectRoleAuthorDescriptionLabel.Text = "Autoren können Projektdaten ändern";
		// 
		// projectRoleAuthorRadioButton
		// 
		projectRoleAuthorRadioButton.AutoSize = true;
		projectRoleAuthorRadioButton.Checked = true;
		projectRoleAuthorRadioButton.Location = new System.Drawing.Point(8, 87);
		projectRoleAuthorRadioButton.Name = "projectRoleAuthorRadioButton";
		projectRoleAuthorRadioButton.Size = new System.Drawing.Size(55, 19);
		projectRoleAuthorRadioButton.TabIndex = 12;
		projectRoleAuthorRadioButton.TabStop = true;
		projectRoleAuthorRadioButton.Tag = "Author";
		projectRoleAuthorRadioButton.Text = "Autor";
		projectRoleAuthorRadioButton.UseVisualStyleBackColor = true;
		// 
		// projectRoleManagerDescriptionLabel
		// 
		projectRoleManagerDescriptionLabel.Location = new System.Drawing.Point(24, 59);
		projectRoleManagerDescriptionLabel.Name = "projectRoleManagerDescriptionLabel";
		projectRoleManagerDescriptionLabel.Size = new System.Drawing.Size(319, 15);
		projectRoleManagerDescriptionLabel.TabIndex = 11;
		projectRoleManagerDescriptionLabel.Text = "Manager können Projektdaten und das Projektteam ändern";
		// 
		// titleLabel
		// 
		titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		titleLabel.AutoSize = false;
		titleLabel.Location = new System.Drawing.Point(4, 0);
		titleLabel.Name = "titleLabel";
		titleLabel.Size = new System.Drawing.Size(415, 19);
		titleLabel.Style = ZenlaNia.Controls.LabelStyle.Big;
		titleLabel.TabIndex = 10;
		titleLabel.Text = "Projektrolle ändern für 2 ausgewählte Teammitglieder:";
		// 
		// projectRoleManagerRadioButton
		// 
		projectRoleManagerRadioButton.AutoSize = true;
		projectRoleManagerRadioButton.Location = new System.Drawing.Point(8, 40);
		projectRoleManagerRadioButton.Name = "projectRoleManagerRadioButton";
		projectRoleManagerRadioButton.Size = new System.Drawing.Size(72, 19);
		projectRoleManagerRadioButton.TabIndex = 9;
		projectRoleManagerRadioButton.Tag = "Manager";
		projectRoleManagerRadioButton.Text = "Manager";
		projectRoleManagerRadioButton.UseVisualStyleBackColor = true;
		// 
		// okButton
		// 
		okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		okButton.DialogResult = DialogResult.OK;
		okButton.Location = new System.Drawing.Point(243, 186);
		okButton.Name = "okButton";
		okButton.Size = new System.Drawing.Size(85, 23);
		okButton.TabIndex = 1;
		okButton.Text = "OK";
		// 
		// cancelledButton
		// 
		cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelledButton.DialogResult = DialogResult.Cancel;
		cancelledButton.Location = new System.Drawing.Point(334, 186);
		cancelledButton.Name = "cancelledButton";
		cancelledButton.Size = new System.Drawing.Size(85, 23);
		cancelledButton.TabIndex = 2;
		cancelledButton.Text = "Cancel";
		// 
		// CloudChangeProjectRoleDialog
		// 
		AcceptButton = okButton;
		CancelButton = cancelledButton;
		ClientSize = new System.Drawing.Size(459, 239);
		Controls.Add(contentPanel);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "CloudChangeProjectRoleDialog";
		Padding = new Padding(20, 20, 20, 10);
		StartPosition = FormStartPosition.CenterParent;
		Text = "Citavi";
		contentPanel.ResumeLayout(false);
		contentPanel.PerformLayout();
		ResumeLayout(false);
	}

	#endregion


	private Panel contentPanel;
	private Button okButton;
	private Button cancelledButton;
	private RadioButton projectRoleManagerRadioButton;
	private Label titleLabel;
	private Label projectRoleManagerDescriptionLabel;
	private Label projectRoleReaderDescriptionLabel;
	private RadioButton projectRoleReaderRadioButton;
	private Label projectRoleAuthorDescriptionLabel;
	private RadioButton projectRoleAuthorRadioButton;
}
