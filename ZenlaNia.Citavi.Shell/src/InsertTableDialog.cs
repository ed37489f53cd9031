using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell;

public class InsertTableDialog : ProjectShellForm
{
	#region Fields

	private Panel contentPanel;
	private UltraNumericEditor numberOfColumnsEditor;
	private ZenlaNia.Controls.Label numberOfColumnsLabel;
	private ZenlaNia.Controls.Label numberOfRowsLabel;
	private UltraNumericEditor numberOfRowsEditor;
	private ZenlaNia.Controls.Button okButton;
	private ZenlaNia.Controls.Button cancelledButton;

	#endregion

	#region Constructors

	public InsertTableDialog( ProjectShellForm dialogOwner ) : base( dialogOwner )
	{
		InitializeComponent();
	}

	#endregion

	#region Properties

	public int NumberOfColumns => (int) numberOfColumnsEditor.Value;
	public int NumberOfRows => (int) numberOfRowsEditor.Value;

	#endregion

	#region Methods

	public override void Localize()
	{
		LocalizationSupport.LocalizeControls( this, numberOfColumnsLabel, numberOfRowsLabel, okButton, cancelledButton );
		base.Localize();
	}

	#endregion

	#region Designer

	[System.CodeDom.Compiler.GeneratedCode( "Windows Forms Designer", "2010" )]
	private void InitializeComponent()
	{
		contentPanel = new Panel();
		okButton = new ZenlaNia.Controls.Button();
		cancelledButton = new ZenlaNia.Controls.Button();
		numberOfRowsLabel = new ZenlaNia.Controls.Label();
		numberOfRowsEditor = new UltraNumericEditor();
		numberOfColumnsLabel = new ZenlaNia.Controls.Label();
		numberOfColumnsEditor = new UltraNumericEditor();
		contentPanel.SuspendLayout();
		( (ISupportInitialize) numberOfRowsEditor ).BeginInit();
		( (ISupportInitialize) numberOfColumnsEditor ).BeginInit();
		SuspendLayout();
		//
		// contentPanel
		//
		contentPanel.Controls.Add( okButton );
		contentPanel.Controls.Add( cancelledButton );
		contentPanel.Controls.Add( numberOfRowsLabel );
		contentPanel.Controls.Add( numberOfRowsEditor );
		contentPanel.Controls.Add( numberOfColumnsLabel );
		contentPanel.Controls.Add( numberOfColumnsEditor );
		contentPanel.Cursor = Cursors.Default;
		contentPanel.Dock = DockStyle.Fill;
		contentPanel.Location = new Point( 20, 20 );
		contentPanel.Name = "contentPanel";
		contentPanel.Size = new Size( 174, 78 );
		contentPanel.TabIndex = 0;
		//
		// okButton
		//
		okButton.DialogResult = DialogResult.OK;
		okButton.Location = new Point( -1, 55 );
		okButton.Name = "okButton";
		okButton.Size = new Size( 85, 23 );
		okButton.TabIndex = 4;
		okButton.Text = "OK";
		//
		// cancelledButton
		//
		cancelledButton.DialogResult = DialogResult.Cancel;
		cancelledButton.Location = new Point( 89, 55 );
		cancelledButton.Name = "cancelledButton";
		cancelledButton.Size = new Size( 85, 23 );
		cancelledButton.TabIndex = 5;
		cancelledButton.Text = "Cancel";
		//
		// numberOfRowsLabel
		//
		numberOfRowsLabel.Location = new Point( 0, 22 );
		numberOfRowsLabel.Name = "numberOfRowsLabel";
		numberOfRowsLabel.Size = new Size( 76, 15 );
		numberOfRowsLabel.TabIndex = 2;
		numberOfRowsLabel.Text = "Zeilenanzahl:";
		//
		// numberOfRowsEditor
		//
		numberOfRowsEditor.Location = new Point( 119, 20 );
		numberOfRowsEditor.MaskInput = "nn";
		numberOfRowsEditor.MaxValue = 20;
		numberOfRowsEditor.MinValue = 1;
		numberOfRowsEditor.Name = "numberOfRowsEditor";
		numberOfRowsEditor.PromptChar = ' ';
		numberOfRowsEditor.Size = new Size( 55, 23 );
		numberOfRowsEditor.SpinButtonDisplayStyle = ButtonDisplayStyle.Always;
		numberOfRowsEditor.TabIndex = 3;
		numberOfRowsEditor.TabNavigation = MaskedEditTabNavigation.NextSection;
		numberOfRowsEditor.UseFlatMode = DefaultableBoolean.True;
		numberOfRowsEditor.Value = 2;
		//
		// numberOfColumnsLabel
		//
		numberOfColumnsLabel.Location = new Point( 0, 3 );
		numberOfColumnsLabel.Name = "numberOfColumnsLabel";
		numberOfColumnsLabel.Size = new Size( 83, 15 );
		numberOfColumnsLabel.TabIndex = 0;
		numberOfColumnsLabel.Text = "Spaltenanzahl:";
		//
		// numberOfColumnsEditor
		//
		numberOfColumnsEditor.Location = new Point( 119, 0 );
		numberOfColumnsEditor.MaskInput = "nn";
		numberOfColumnsEditor.MaxValue = 20;
		numberOfColumnsEditor.MinValue = 1;
		numberOfColumnsEditor.Name = "numberOfColumnsEditor";
		numberOfColumnsEditor.PromptChar = ' ';
		numberOfColumnsEditor.Size = new Size( 55, 23 );
		numberOfColumnsEditor.SpinButtonDisplayStyle = ButtonDisplayStyle.Always;
		numberOfColumnsEditor.TabIndex = 1;
		numberOfColumnsEditor.TabNavigation = MaskedEditTabNavigation.NextSection;
		numberOfColumnsEditor.UseFlatMode = DefaultableBoolean.True;
		numberOfColumnsEditor.Value = 2;
		//
		// InsertTableDialog
		//
		AcceptButton = okButton;
		CancelButton = cancelledButton;
		ClientSize = new Size( 214, 108 );
		Controls.Add( contentPanel );
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "InsertTableDialog";
		Padding = new Padding( 20, 20, 20, 10 );
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Tabelle einfügen";
		contentPanel.ResumeLayout( false );
		contentPanel.PerformLayout();
		( (ISupportInitialize) numberOfRowsEditor ).EndInit();
		( (ISupportInitialize) numberOfColumnsEditor ).EndInit();
		ResumeLayout( false );
	}

	#endregion
}
