/*
 * A dialog that asks for a number. The constructor sets the label caption and stores a screen
 * position, which OnLoad applies. The KeyPress handler filters the typed keys, and Number turns
 * the text into a nullable int.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class GoToNumberDialog : ProjectShellForm
	{
		#region Override

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// Point.Empty means no position was given, so the designer's CenterParent start
			// position is left as it is.
			if ( _location != Point.Empty ) Location = _location;
		}

		#endregion

		#region Constructors

		public GoToNumberDialog( ProjectShellForm dialogOwner, string caption, Point location ) : base( dialogOwner )
		{
			InitializeComponent();
			_location = location;
			numberLabel.Text = caption;
		}

		#endregion

		#region Variables

		private Point _location;
		private Panel contentPanel;
		private ZenlaNia.Controls.Label numberLabel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.TextEditor numberEditor;

		#endregion

		#region Properties

		public int? Number
		{
			get
			{
				try
				{
					// An empty editor gives null instead of throwing.
					return String.IsNullOrEmpty(numberEditor.Text) ? new int?() : int.Parse( numberEditor.Text );
				}
				catch ( Exception ex )
				{
					// Text that int.Parse rejects, such as "3000000000" (more than int.MaxValue),
					// is logged and returned as null.
					Gibraltar.Agent.Log.Warning( ex, string.Empty, ex.Message, null );
					return new int?();
				}
			}
		}

		#endregion

		#region Methods

		public override void Localize()
		{
			ZenlaNia.Controls.LocalizationSupport.LocalizeControls( this, this.numberLabel, okButton, cancelledButton );
			base.Localize();
		}

		#endregion

		#region EventHandler

		private void numberEditor_KeyPress( object sender, KeyPressEventArgs e )
		{
			// Control characters such as Backspace still get through so the text can be edited.
			if ( !Char.IsNumber( e.KeyChar ) && !Char.IsControl( e.KeyChar ) )
			{
				e.Handled = true;
			}
		}

		#endregion

		#region Designer

		private void InitializeComponent()
		{
			this.contentPanel = new System.Windows.Forms.Panel();
			this.numberEditor = new ZenlaNia.Controls.TextEditor();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.numberLabel = new ZenlaNia.Controls.Label();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add( this.numberEditor );
			this.contentPanel.Controls.Add( this.okButton );
			this.contentPanel.Controls.Add( this.cancelledButton );
			this.contentPanel.Controls.Add( this.numberLabel );
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point( 10, 10 );
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size( 176, 65 );
			this.contentPanel.TabIndex = 0;
			// 
			// numberEditor
			// 
			this.numberEditor.Location = new System.Drawing.Point( 102, 0 );
			this.numberEditor.Margin = new System.Windows.Forms.Padding( 10, 3, 3, 3 );
			this.numberEditor.Name = "numberEditor";
			this.numberEditor.Size = new System.Drawing.Size( 80, 21 );
			this.numberEditor.TabIndex = 1;
			this.numberEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numberEditor_KeyPress );
			// 
			// okButton
			// 
			this.okButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point( 0, 42 );
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size( 85, 23 );
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point( 91, 42 );
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size( 85, 23 );
			this.cancelledButton.TabIndex = 3;
			this.cancelledButton.Text = "Abbrechen";
			// 
			// numberLabel
			// 
			this.numberLabel.Location = new System.Drawing.Point( 0, 3 );
			this.numberLabel.Name = "numberLabel";
			this.numberLabel.Size = new System.Drawing.Size( 87, 17 );
			this.numberLabel.TabIndex = 0;
			this.numberLabel.Text = "Laufnummer:";
			// 
			// GoToNumberDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size( 196, 85 );
			this.Controls.Add( this.contentPanel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GoToNumberDialog";
			this.Padding = new System.Windows.Forms.Padding( 10 );
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Gehe zu...";
			this.contentPanel.ResumeLayout( false );
			this.ResumeLayout( false );

		}

		#endregion
	}
}
