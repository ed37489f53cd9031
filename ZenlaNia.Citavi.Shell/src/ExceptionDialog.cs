/*
 * Shows an error dialog for an exception and, when the user confirms, reports it to telemetry
 * together with the caller's local values and the user's own description. The constructor stores
 * the exception and locals. OnLoad fills the session ID field and prefills the description editor
 * with the exception text. okButton_Click builds the telemetry item and switches the global
 * telemetry scope to Saas while it is sent. Afterwards it restores the scope from the settings and
 * closes the form.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using Label = ZenlaNia.Controls.Label;
using LabelStyle = ZenlaNia.Controls.LabelStyle;
using TextEditorStyle = ZenlaNia.Controls.TextEditor;
using BorderStyle = ZenlaNia.Controls.BorderStyle;
using SelectionMode = ZenlaNia.Controls.SelectionMode;

#endregion

namespace ZenlaNia.Citavi.Shell;

public class ExceptionDialog : ProjectShellForm
{
	#region Fields

	private readonly IDictionary<string, object> _locals;
	private readonly Exception _exception;

	#endregion

	#region Controls

	private ZenlaNia.Controls.Button cancelledButton;
	private System.Windows.Forms.Panel contentPanel;
	private Infragistics.Win.UltraWinEditors.UltraPictureBox errorPictureBox;
	private ZenlaNia.Controls.TextEditor contextEditor;
	private ZenlaNia.Controls.Label contextLabel;
	private ZenlaNia.Controls.ButtonPanel buttonPanel;
	private ZenlaNia.Controls.Label infoLabel;
	private ZenlaNia.Controls.TextEditor infoEditor;
	private ZenlaNia.Controls.TextEditor sessionIdEditor;
	private ZenlaNia.Controls.Label sessionIdLabel;
	private ZenlaNia.Controls.Label copySessionIdLabel;
	private ZenlaNia.Controls.Button okButton;

	#endregion

	#region .ctor

	/// <summary>
	/// Both arguments may be null: OnLoad skips the prefilled text and okButton_Click skips the
	/// locals.
	/// </summary>
	public ExceptionDialog(Exception exception, IDictionary<string, object> locals)
	{
		_exception = exception;
		_locals = locals;
		InitializeComponent();
	}

	#endregion

	#region Methods

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		// The session ID is read from the logical call context first; if that gives null or an
		// empty string, the check below falls back to the telemetry client's global session ID.
		sessionIdEditor.Text = CallContext.LogicalGetData("SessionId") as string;

		if (_exception != null)
		{
			// The two leading blank lines leave room for the user to type above the technical
			// text. Because the editor is prefilled, the description sent on OK includes this text
			// unless the user deletes it.
			var sb = $"\r\n\r\nTechnical Information for the Citavi Team:\r\n{_exception}";
			contextEditor.Text = sb;
		}
		if (string.IsNullOrEmpty(sessionIdEditor.Text))
			sessionIdEditor.Text = Telemetry.Client.GlobalSessionId;
	}

	protected override void OnShown(EventArgs e)
	{
		Program.ActivateForm(this);
		base.OnShown(e);
	}

	public override void Localize()
	{
		ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this,
			infoLabel,
			infoEditor,
			contextLabel,
			okButton,
			copySessionIdLabel,
			cancelledButton);
		base.Localize();
	}

	#endregion

	#region Events

	private void copySessionIdLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			// Any failure while setting the clipboard is caught and reported to the user, so the
			// click never throws.
			Clipboard2.SetText(string.Format("SessionId: {0}\r\n{1}", sessionIdEditor.Text, _exception));
		}
		catch
		{
			MessageBox.Show(this, Strings.ExternalClipboardError, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
	}

	private void contextEditor_Enter(object sender, EventArgs e)
	{
		// Clearing AcceptButton lets Enter add a newline in the multiline editor instead of
		// clicking OK. The Leave handler restores it, and infoEditor shares both handlers.
		AcceptButton = null;
	}

	private void contextEditor_Leave(object sender, EventArgs e)
	{
		AcceptButton = okButton;
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		try
		{
			try
			{

				// This scope holds only for this send. The finally block resets it from the
				// settings even if tracking throws.
				Telemetry.Client.SetGlobalScope(TelemetryScope.Saas);

				// The fallback text means the description is never empty, so the check below
				// always adds a "Description" property.
				var description = contextEditor.TextLength == 0 ? "No description provided" : contextEditor.Text;



				var telemetry = new GarretraExceptionTelemetry()
				{
					Exception = _exception,
					SeverityLevel = SeverityLevel.Critical,
					ExceptionTracking = ExceptionTracking.SentByUser

				};

				// Each local value is stored as its string form, and a null value stays null. A
				// local named "Description" is overwritten by the user's text below.
				if (_locals != null)
					foreach (var local in _locals)
						telemetry.Properties[local.Key] = local.Value?.ToString();

				if (!string.IsNullOrEmpty(description))
					telemetry.Properties["Description"] = description;

				// the user wants to send it. send every exception to telemetry service
				Telemetry.TrackException(telemetry);

				// The queue is flushed only when a network is reported. Otherwise a message box is
				// shown whose link opens Explorer with the log file selected.
				if (NetworkInformation.IsNetworkAvailable)
				{
					Telemetry.Flush();
					MessageBox.Show(this,
						   Strings.ExceptionDialog_TelemetrySuccess,
						   ProductName,
						   MessageBoxButtons.OK,
						   MessageBoxIcon.None);

				}

				else
					using (var messageBox = new CitaviMessageBox2(this))
					{
						messageBox.Owner = this;
						messageBox.Description = Strings.ExceptionDialog_NoInternetConnectionSendFailed;
						messageBox.Icon = MessageBoxIcon.Asterisk;
						messageBox.StartPosition = FormStartPosition.CenterParent;
						messageBox.TopMost = true;
						messageBox.DescriptionLabel.LinkClicked += (o, args) =>
						{
							var locaAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
							var error = Path.Combine(
								locaAppData,
								"ZenlaNia Software",
								"Citavi 7",
								"Log",
								"citavi.log"
							);
							Process.Start("explorer.exe", "/select, " + error);

						};
						messageBox.ShowDialog();
					}
			}
			catch (Exception ex)
			{
				// Any error during sending is shown as a message, and the dialog still closes
				// afterwards.
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		finally
		{
			Telemetry.Client.SetGlobalScope(Program.Engine.Settings.General.TelemetryScope);
		}

		Close();
	}
	#endregion

	#region InitializeComponent
	private void InitializeComponent()
	{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionDialog));
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.contextEditor = new ZenlaNia.Controls.TextEditor();
			this.contextLabel = new ZenlaNia.Controls.Label();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.sessionIdEditor = new ZenlaNia.Controls.TextEditor();
			this.sessionIdLabel = new ZenlaNia.Controls.Label();
			this.copySessionIdLabel = new ZenlaNia.Controls.Label();
			this.infoLabel = new ZenlaNia.Controls.Label();
			this.errorPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.infoEditor = new ZenlaNia.Controls.TextEditor();
			this.buttonPanel = new ZenlaNia.Controls.ButtonPanel();
			this.okButton = new ZenlaNia.Controls.Button();
			this.contentPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(527, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 1;
			this.cancelledButton.Text = "Cancel";
			// 
			// contextEditor
			// 
			this.contextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.contextEditor.Location = new System.Drawing.Point(63, 249);
			this.contextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.contextEditor.Multiline = true;
			this.contextEditor.Name = "contextEditor";
			this.contextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.contextEditor.Size = new System.Drawing.Size(549, 77);
			this.contextEditor.TabIndex = 0;
			this.contextEditor.Enter += new System.EventHandler(this.contextEditor_Enter);
			this.contextEditor.Leave += new System.EventHandler(this.contextEditor_Leave);
			// 
			// contextLabel
			// 
			this.contextLabel.ForeColor = System.Drawing.Color.Black;
			this.contextLabel.Location = new System.Drawing.Point(61, 221);
			this.contextLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.contextLabel.Name = "contextLabel";
			this.contextLabel.Size = new System.Drawing.Size(429, 15);
			this.contextLabel.TabIndex = 7;
			this.contextLabel.Text = "Möchten Sie uns erläutern, unter welchen Umständen der Fehler aufgetreten ist?";
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.sessionIdEditor);
			this.contentPanel.Controls.Add(this.sessionIdLabel);
			this.contentPanel.Controls.Add(this.copySessionIdLabel);
			this.contentPanel.Controls.Add(this.infoLabel);
			this.contentPanel.Controls.Add(this.errorPictureBox);
			this.contentPanel.Controls.Add(this.contextLabel);
			this.contentPanel.Controls.Add(this.infoEditor);
			this.contentPanel.Controls.Add(this.contextEditor);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 0);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.contentPanel.Size = new System.Drawing.Size(632, 336);
			this.contentPanel.TabIndex = 0;
			// 
			// sessionIdEditor
			// 
			this.sessionIdEditor.AllowCut = false;
			this.sessionIdEditor.AllowPaste = false;
			this.sessionIdEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.sessionIdEditor.Location = new System.Drawing.Point(134, 166);
			this.sessionIdEditor.Name = "sessionIdEditor";
			this.sessionIdEditor.ReadOnly = true;
			this.sessionIdEditor.Size = new System.Drawing.Size(251, 21);
			this.sessionIdEditor.TabIndex = 5;
			// 
			// sessionIdLabel
			// 
			this.sessionIdLabel.Location = new System.Drawing.Point(60, 166);
			this.sessionIdLabel.Name = "sessionIdLabel";
			this.sessionIdLabel.Size = new System.Drawing.Size(63, 15);
			this.sessionIdLabel.TabIndex = 4;
			this.sessionIdLabel.Text = "Session ID:";
			// 
			// copySessionIdLabel
			// 
			this.copySessionIdLabel.Location = new System.Drawing.Point(385, 166);
			this.copySessionIdLabel.Name = "copySessionIdLabel";
			this.copySessionIdLabel.Size = new System.Drawing.Size(54, 15);
			this.copySessionIdLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.copySessionIdLabel.TabIndex = 6;
			this.copySessionIdLabel.TabStop = true;
			this.copySessionIdLabel.Text = "Kopieren";
			this.copySessionIdLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.copySessionIdLabel_LinkClicked);
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point(60, 20);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(371, 21);
			this.infoLabel.Style = ZenlaNia.Controls.LabelStyle.LargeFont;
			this.infoLabel.TabIndex = 2;
			this.infoLabel.Text = "Ein Programmfehler ist aufgetreten. Das tut uns leid.";
			// 
			// errorPictureBox
			// 
			this.errorPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.errorPictureBox.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Error32;
			this.errorPictureBox.Location = new System.Drawing.Point(18, 15);
			this.errorPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.errorPictureBox.Name = "errorPictureBox";
			this.errorPictureBox.Size = new System.Drawing.Size(32, 32);
			this.errorPictureBox.TabIndex = 1;
			// 
			// infoEditor
			// 
			this.infoEditor.AllowCut = false;
			this.infoEditor.AllowPaste = false;
			this.infoEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.infoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.infoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.infoEditor.DetectHiddenLinks = true;
			this.infoEditor.Location = new System.Drawing.Point(64, 61);
			this.infoEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.infoEditor.Multiline = true;
			this.infoEditor.Name = "infoEditor";
			this.infoEditor.ReadOnly = true;
			this.infoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.None;
			this.infoEditor.ShowLinkTooltips = false;
			this.infoEditor.Size = new System.Drawing.Size(552, 90);
			this.infoEditor.TabIndex = 3;
			this.infoEditor.Text = resources.GetString("infoEditor.Text");
			this.infoEditor.Enter += new System.EventHandler(this.contextEditor_Enter);
			this.infoEditor.Leave += new System.EventHandler(this.contextEditor_Leave);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Controls.Add(this.cancelledButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 336);
			this.buttonPanel.Margin = new System.Windows.Forms.Padding(0);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.buttonPanel.Size = new System.Drawing.Size(632, 45);
			this.buttonPanel.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(436, 10);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// ExceptionDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(632, 381);
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ZenlaNia.Citavi.Shell.Properties.Resources.QuoteBubble2;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Citavi";
			this.TopMost = true;
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);

	}
	#endregion
}
