/*
 * Shows a fixed-size dialog that tracks a BackgroundWorker's progress. Initialize attaches the
 * worker, stores the DoWork delegate, and sets up either a fixed maximum or a timer-driven
 * marquee; Observe wires and unwires the worker events. Completion sets DialogResult OK, which
 * closes the dialog. Closing then stops the timer, requests cancellation if the worker is still
 * busy and detaches the handlers.
 */
using Gibraltar.Agent;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class ProgressDialog : FormBase
	{
		#region Variables

		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.ProgressBar mainProgressBar;
		private ZenlaNia.Controls.Label statusLabel;
		private System.Windows.Forms.Timer _marqueeTimer;
		private DoWorkEventHandler _doWorkDelegate;
		private string _progressText;
		private BackgroundWorker _worker;
		private ZenlaNia.Controls.Button cancelledButton;

		#endregion

		#region Methdods

		public ProgressDialog()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.statusLabel = new ZenlaNia.Controls.Label();
			this.mainProgressBar = new ZenlaNia.Controls.ProgressBar();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(249, 45);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 1;
			this.cancelledButton.Text = "Abbrechen";
			this.cancelledButton.Click += this.cancelledButton_Click;
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.statusLabel);
			this.contentPanel.Controls.Add(this.mainProgressBar);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(334, 68);
			this.contentPanel.TabIndex = 0;
			// 
			// statusLabel
			// 
			this.statusLabel.AutoSize = false;
			this.statusLabel.Location = new System.Drawing.Point(0, 0);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(334, 15);
			this.statusLabel.TabIndex = 2;
			// 
			// mainProgressBar
			// 
			this.mainProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			appearance1.BackColor = System.Drawing.Color.White;
			this.mainProgressBar.Appearance = appearance1;
			this.mainProgressBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.mainProgressBar.Location = new System.Drawing.Point(0, 20);
			this.mainProgressBar.Margin = new System.Windows.Forms.Padding(0);
			this.mainProgressBar.Name = "mainProgressBar";
			this.mainProgressBar.Size = new System.Drawing.Size(334, 21);
			this.mainProgressBar.TabIndex = 0;
			this.mainProgressBar.Text = "[Formatted]";
			this.mainProgressBar.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			// 
			// ProgressDialog
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(374, 98);
			this.ControlBox = false;
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Fortschritt...";
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// _worker is dereferenced without a null check, so Initialize must have run before the
		/// dialog closes.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (_marqueeTimer != null) _marqueeTimer.Stop();
			if (_worker.IsBusy)
			{
				_worker.CancelAsync();
			}
			this.Observe(false);
			base.OnClosing(e);
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			this.mainProgressBar.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, cancelledButton);
			statusLabel.AutoEllipsis = true;
			base.Localize();
		}

		public override void LocalizeFormText()
		{
			this.Text = Strings.ProgressDialogDefaultCaption;
			base.LocalizeFormText();
		}

		/// <summary>
		/// Detaching the DoWork delegate too means it will not run on a later RunWorkerAsync of the
		/// same worker.
		/// </summary>
		private void Observe(bool start)
		{
			if (_worker == null) return;
			if (start)
			{
				_worker.ProgressChanged += this.Worker_ProgressChanged;
				_worker.RunWorkerCompleted += this.Worker_RunWorkerCompleted;
				_worker.DoWork += _doWorkDelegate;
			}
			else
			{
				_worker.ProgressChanged -= this.Worker_ProgressChanged;
				_worker.RunWorkerCompleted -= this.Worker_RunWorkerCompleted;
				_worker.DoWork -= _doWorkDelegate;
			}
		}

		/// <summary>
		/// A progressMaximum of -1 selects marquee mode: the label shows progressText and a
		/// one-second timer cycles the bar. Otherwise the bar's maximum is set and worker reports
		/// drive it. Cancellation support and progress reporting are switched on either way.
		/// </summary>
		internal void Initialize(BackgroundWorker worker, DoWorkEventHandler doWorkDelegate, int progressMaximum, string progressText, bool allowCancel = true)
		{
			_worker = worker;
			_worker.WorkerSupportsCancellation = true;
			_worker.WorkerReportsProgress = true;
			_doWorkDelegate = doWorkDelegate;
			_progressText = progressText;
			this.cancelledButton.Visible = allowCancel;
			if (progressMaximum == -1)
			{
				this.mainProgressBar.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
				this.statusLabel.Text = _progressText;
				this.mainProgressBar.TextVisible = true;
				this.mainProgressBar.Text = string.Empty;
				_marqueeTimer = new System.Windows.Forms.Timer();
				_marqueeTimer.Interval = 1000;
				_marqueeTimer.Tick += this._marqueeTimer_Tick;
				_marqueeTimer.Start();
			}
			else
			{
				this.mainProgressBar.Maximum = progressMaximum;
			}
			this.Observe(true);
		}

		/// <summary>
		/// Wraps to zero at Maximum before incrementing, so the bar loops; exceptions are
		/// swallowed.
		/// </summary>
		private void _marqueeTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				if (mainProgressBar.Value == this.mainProgressBar.Maximum)
				{
					this.mainProgressBar.Value = 0;
				}
				this.mainProgressBar.Value += 1;
			}
			catch { }
		}

		/// <summary>
		/// CancelAsync only sets CancellationPending, which the DoWork delegate must check; the
		/// button's DialogResult Cancel also closes the dialog.
		/// </summary>
		private void cancelledButton_Click(object sender, EventArgs e)
		{
			if (_marqueeTimer != null) _marqueeTimer.Stop();
			_worker.CancelAsync();
		}

		private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			try
			{
				if (IsHandleCreated == false) return;

				// progressText acts as a format string with UserState as {0}: "Importing {0}" with
				// "a.ris" shows "Importing a.ris".
				if (e.UserState != null && string.IsNullOrEmpty(_progressText) == false)
				{
					this.statusLabel.Text = string.Format(_progressText, e.UserState.ToString());
				}
				else if (e.UserState != null)
				{
					this.statusLabel.Text = e.UserState.ToString();
				}
				else if (string.IsNullOrEmpty(_progressText) == false)
				{
					this.statusLabel.Text = _progressText;
				}
				if (this.mainProgressBar.Value == this.mainProgressBar.Maximum) return;
				// -1 advances the bar by one step and any other value sets it directly; once the
				// bar is at Maximum, further reports leave it unchanged.
				if (e.ProgressPercentage == -1)
				{
					this.mainProgressBar.Value += 1;
				}
				else
				{
					this.mainProgressBar.Value = e.ProgressPercentage;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, string.Empty, ex.Message, null);
			}
		}

		/// <summary>
		/// Setting DialogResult on a form shown with ShowDialog closes it, which triggers
		/// OnClosing.
		/// </summary>
		void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		#endregion
	}
}
