using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell;

public class CustomFieldDialog : ProjectShellForm
{
	#region Fields

	private ReferencePropertyDescriptor _property;

	private ZenlaNia.Controls.Label nameLabel;
	private ZenlaNia.Controls.TextEditor labelTextEditor;
	private ZenlaNia.Controls.Button cancelledButton;
	private ZenlaNia.Controls.Button okButton;
	private Panel contentPanel;
	private ZenlaNia.Controls.Label compareTypeLabel;
	private ZenlaNia.Controls.TextEditor compareTypeEditor;
	private ZenlaNia.Controls.CheckBox showAsDropDownCheckBox;
	private ZenlaNia.Controls.Label defaultValueLabel;
	private ZenlaNia.Controls.TextEditor defaultValueEditor;

	#endregion

	#region Constructors

	internal CustomFieldDialog( ProjectShell projectShell, ReferencePropertyDescriptor property ) : base( projectShell )
	{
		InitializeComponent();
		_property = property;
	}

	#endregion

	#region Overrides

	protected override void OnLoad( EventArgs e )
	{
		base.OnLoad( e );
		// Cosmetics
		MaximumSize = new(Control2.ScaleX( 1000 ), Height);
		MinimumSize = new(Control2.ScaleX( 378 ), Height);
		compareTypeEditor.SetListItemsFromEnum( typeof( CompareType ) );

		if( _property is not null )
		{
			var name = _property.GetNameLocalized( false );
			Text = string.IsNullOrEmpty( name ) ? ProductName : name + " - " + ProductName;
			compareTypeEditor.SelectedItem = Project.ProjectSettings.CustomFields[ _property ].CompareType;
			defaultValueEditor.Text = Project.ProjectSettings.CustomFields[ _property ].DefaultValue;
			labelTextEditor.Text = _property.GetNameLocalized( Project );
			showAsDropDownCheckBox.Checked = Project.ProjectSettings.CustomFields[ _property ].DropDownStyle != DropDownStyle.Standard;
		}
	}

	#endregion

	#region Properties

	private int EditorLeft => int.Parse( ZenlaNia.Citavi.Shell.Properties.Resources.CustomFieldDialogTextEditorDefaultLeft );

	#endregion

	#region Methods

	public override void Localize()
	{
		LocalizationSupport.LocalizeControls( this, nameLabel, compareTypeLabel, defaultValueLabel, showAsDropDownCheckBox, okButton, cancelledButton );
		var l = Control2.ScaleX( EditorLeft - 2 );
		var wdh = Control2.ScaleX( EditorLeft );
		var w = contentPanel.ClientRectangle.Width - wdh - Control2.ScaleX( 10 );

		nameLabel.Width = l;
		labelTextEditor.Left = wdh;
		labelTextEditor.Width = w;
		compareTypeLabel.Width = l;
		compareTypeEditor.Left = wdh;
		compareTypeEditor.Width = w;
		defaultValueLabel.Width = l;
		defaultValueEditor.Left = wdh;
		defaultValueEditor.Width = w;
		showAsDropDownCheckBox.Left = wdh;
		base.Localize();
	}

	private void okButton_Click( object sender, EventArgs e )
	{
		Project.ProjectSettings.CustomFields[ _property ].CompareType = (CompareType) compareTypeEditor.SelectedItem;
		Project.ProjectSettings.CustomFields[ _property ].DefaultValue = defaultValueEditor.Text;
		Project.ProjectSettings.CustomFields[ _property ].LabelText = labelTextEditor.Text;
		Project.ProjectSettings.CustomFields[ _property ].DropDownStyle =
			showAsDropDownCheckBox.Checked ? DropDownStyle.ReturnList | DropDownStyle.MatchCase : DropDownStyle.Standard;
		_ = Project.ProjectSettings.SaveAsync();
		DialogResult = DialogResult.OK;
	}

	#endregion

	#region Designer

	[System.CodeDom.Compiler.GeneratedCode( "Windows Forms Designer", "2010" )]
	private void InitializeComponent()
	{
		nameLabel = new ZenlaNia.Controls.Label();
		labelTextEditor = new ZenlaNia.Controls.TextEditor();
		cancelledButton = new ZenlaNia.Controls.Button();
		okButton = new ZenlaNia.Controls.Button();
		contentPanel = new Panel();
		showAsDropDownCheckBox = new ZenlaNia.Controls.CheckBox();
		compareTypeLabel = new ZenlaNia.Controls.Label();
		defaultValueLabel = new ZenlaNia.Controls.Label();
		compareTypeEditor = new ZenlaNia.Controls.TextEditor();
		defaultValueEditor = new ZenlaNia.Controls.TextEditor();
		contentPanel.SuspendLayout();
		SuspendLayout();
		//
		// nameLabel
		//
		nameLabel.AutoSize = false;
		nameLabel.Location = new Point( 10, 12 );
		nameLabel.Name = "nameLabel";
		nameLabel.Size = new Size( 140, 15 );
		nameLabel.TabIndex = 0;
		nameLabel.Text = "Beschriftung:";
		//
		// labelTextEditor
		//
		labelTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		labelTextEditor.EnterBehavior = TextEditorEnterBehavior.AcceptButton;
		labelTextEditor.Location = new Point( 158, 10 );
		labelTextEditor.MaxLength = 50;
		labelTextEditor.Name = "labelTextEditor";
		labelTextEditor.Size = new Size( 275, 21 );
		labelTextEditor.TabIndex = 1;
		//
		// cancelledButton
		//
		cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelledButton.DialogResult = DialogResult.Cancel;
		cancelledButton.Location = new Point( 348, 119 );
		cancelledButton.Margin = new Padding( 6, 10, 10, 10 );
		cancelledButton.Name = "cancelledButton";
		cancelledButton.Size = new Size( 85, 23 );
		cancelledButton.TabIndex = 8;
		cancelledButton.Text = "Cancel";
		//
		// okButton
		//
		okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		okButton.Location = new Point( 257, 119 );
		okButton.Margin = new Padding( 6, 10, 0, 10 );
		okButton.Name = "okButton";
		okButton.Size = new Size( 85, 23 );
		okButton.TabIndex = 7;
		okButton.Text = "OK";
		okButton.Click += okButton_Click;
		//
		// contentPanel
		//
		contentPanel.Controls.Add( compareTypeEditor );
		contentPanel.Controls.Add( showAsDropDownCheckBox );
		contentPanel.Controls.Add( defaultValueEditor );
		contentPanel.Controls.Add( labelTextEditor );
		contentPanel.Controls.Add( cancelledButton );
		contentPanel.Controls.Add( okButton );
		contentPanel.Controls.Add( compareTypeLabel );
		contentPanel.Controls.Add( defaultValueLabel );
		contentPanel.Controls.Add( nameLabel );
		contentPanel.Cursor = Cursors.Default;
		contentPanel.Dock = DockStyle.Fill;
		contentPanel.Location = new Point( 0, 0 );
		contentPanel.Margin = new Padding( 0 );
		contentPanel.Name = "contentPanel";
		contentPanel.Padding = new Padding( 10 );
		contentPanel.Size = new Size( 443, 152 );
		contentPanel.TabIndex = 0;
		//
		// showAsDropDownCheckBox
		//
		showAsDropDownCheckBox.AutoSize = true;
		showAsDropDownCheckBox.Location = new Point( 158, 81 );
		showAsDropDownCheckBox.Margin = new Padding( 0, 10, 0, 0 );
		showAsDropDownCheckBox.Name = "showAsDropDownCheckBox";
		showAsDropDownCheckBox.Size = new Size( 161, 19 );
		showAsDropDownCheckBox.TabIndex = 6;
		showAsDropDownCheckBox.Text = "Als Auswahlliste anzeigen";
		//
		// compareTypeLabel
		//
		compareTypeLabel.AutoSize = false;
		compareTypeLabel.Location = new Point( 10, 32 );
		compareTypeLabel.Name = "compareTypeLabel";
		compareTypeLabel.Size = new Size( 140, 15 );
		compareTypeLabel.TabIndex = 2;
		compareTypeLabel.Text = "Sortierreihenfolge:";
		//
		// defaultValueLabel
		//
		defaultValueLabel.AutoSize = false;
		defaultValueLabel.Location = new Point( 10, 52 );
		defaultValueLabel.Name = "defaultValueLabel";
		defaultValueLabel.Size = new Size( 140, 15 );
		defaultValueLabel.TabIndex = 4;
		defaultValueLabel.Text = "Vorgabe:";
		//
		// compareTypeEditor
		//
		compareTypeEditor.AllowCut = false;
		compareTypeEditor.AllowPaste = false;
		compareTypeEditor.AllowUndo = false;
		compareTypeEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		compareTypeEditor.Cursor = Cursors.Arrow;
		compareTypeEditor.DropDownStyle = DropDownStyle.DropDownList | DropDownStyle.MatchCase;
		compareTypeEditor.EnterBehavior = TextEditorEnterBehavior.AcceptButton;
		compareTypeEditor.Location = new Point( 158, 30 );
		compareTypeEditor.MaxLength = 50;
		compareTypeEditor.Name = "compareTypeEditor";
		compareTypeEditor.ReadOnly = true;
		compareTypeEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SelectAll;
		compareTypeEditor.Size = new Size( 275, 21 );
		compareTypeEditor.TabIndex = 3;
		//
		// defaultValueEditor
		//
		defaultValueEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		defaultValueEditor.EnterBehavior = TextEditorEnterBehavior.AcceptButton;
		defaultValueEditor.Location = new Point( 158, 50 );
		defaultValueEditor.MaxLength = 50;
		defaultValueEditor.Name = "defaultValueEditor";
		defaultValueEditor.Size = new Size( 275, 21 );
		defaultValueEditor.TabIndex = 5;
		//
		// CustomFieldDialog
		//
		AcceptButton = okButton;
		CancelButton = cancelledButton;
		ClientSize = new Size( 443, 152 );
		Controls.Add( contentPanel );
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "CustomFieldDialog";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Freitext";
		contentPanel.ResumeLayout( false );
		contentPanel.PerformLayout();
		ResumeLayout( false );
	}

	#endregion
}
