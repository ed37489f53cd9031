/*
 * Shows a dialog that switches the engine into offline mode and, for cloud projects, can first
 * download remote attachments into the local cache. When the dialog loads with a cloud project
 * open and the cloud connection reported as connected, it shows an attachment checkbox and starts
 * a background task that works out the remaining download size and writes it into the checkbox
 * text. The cancellationTokenSource field is shared between that background task and the Cancel
 * button, so cancelling the dialog also stops the size calculation. Clicking the activate button
 * optionally runs DownloadRemoteAttachmentsAsync under a progress dialog, then calls
 * CitaviEngine.ActivateOfflineMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using BorderStyle = ZenlaNia.Controls.BorderStyle;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell
{
    public class ActivateOfflineModeDialog : FormBase
    {
        /// <summary>
        /// Holds the size-calculation source only while OnLoad's background task runs; it is null
        /// before and after, which is why callers use the null-conditional operator.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private Button cancelledButton;
        private Panel redrawPanel;
        private HelpProvider mainHelpProvider;

        private Label titleLabel;
        private TextEditor descriptionEditor;
        private Button activateOfflineModeButton;
        private TextEditor attachmentsEditor;
        private CheckBox attachmentsCheckbox;

        internal ActivateOfflineModeDialog(Form dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts caching for every remote resource of DesktopCloud projects whose status has
        /// CachingIsRecommended: locations, knowledge items and reference covers. It returns one
        /// task for all of them, and an empty set gives an already completed task. The method is
        /// not async, so a cancellation found during the scan throws straight to the caller before
        /// any task is returned.
        /// </summary>
        private Task DownloadRemoteAttachmentsAsync(CancellationToken cancellationToken)
        {
            var tasks = new List<Task>();

            foreach (var project in Program.Engine.Projects.Where(i => i.ProjectType == ProjectType.DesktopCloud))
            {
                foreach (var location in project.AllLocations)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    if (location.Address.LinkedResourceType != LinkedResourceType.RemoteUri || !location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.CachingIsRecommended))
                        continue;

                    // The caching status is refreshed just before CacheAsync is called, so the
                    // call works from current state. A null result from CacheAsync fails the type
                    // pattern and is not added.
                    location.Address.RefreshCachingStatus();

                    if (location.Address.CacheAsync() is Task task)
                        tasks.Add(task);
                }

                foreach (var knowledgeItem in project.AllKnowledgeItems)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    if (knowledgeItem.Address.LinkedResourceType != LinkedResourceType.RemoteUri || !knowledgeItem.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.CachingIsRecommended))
                        continue;

                    knowledgeItem.Address.RefreshCachingStatus();

                    if (knowledgeItem.Address.CacheAsync() is Task task)
                        tasks.Add(task);
                }

                foreach (var reference in project.References)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    if (reference.CoverPath.LinkedResourceType != LinkedResourceType.RemoteUri ||
                        !reference.CoverPath.LinkedResourceStatus.HasFlag(LinkedResourceStatus.CachingIsRecommended))
                        continue;

                    reference.CoverPath.RefreshCachingStatus();

                    if (reference.CoverPath.CacheAsync() is Task task)
                        tasks.Add(task);
                }
            }

            return Task.WhenAll(tasks);
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, cancelledButton, activateOfflineModeButton, titleLabel);
            // The description texts are RTF resources and are assigned directly rather than
            // through LocalizeControls.
            descriptionEditor.Rtf = ControlTexts.ActivateOfflineModeDialog_Description;
            attachmentsEditor.Rtf = ControlTexts.ActivateOfflineModeDialog_AttachmentsDescription;

            base.Localize();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var containsCloudProjects = Program.Engine.Projects.Any(i => i.ProjectType == ProjectType.DesktopCloud);
            // The attachment option is offered only when a cloud project exists and the cloud
            // connection is reported as connected.
            attachmentsEditor.Visible = containsCloudProjects && AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected;
            attachmentsCheckbox.Visible = containsCloudProjects && AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected;

            if (!containsCloudProjects || AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected)
            {
                // With the attachment section hidden, the form is shortened by 100 pixels, scaled
                // vertically to the display.
                Height -= Control2.ScaleY(100);
            }

            // This placeholder text stays in the checkbox until the background calculation has
            // finished.
            attachmentsCheckbox.Text = ControlTexts.ActivateOfflineModeDialog_AttachmentsCheckbox.FormatString(ControlTexts.ActivateOfflineModeDialog_AttachmentsCheckboxCalculationSize);

            if (Program.Engine.Projects.Any(i => i.ProjectType == ProjectType.DesktopCloud) && AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        using (cancellationTokenSource = new CancellationTokenSource())
                        {
                            // This runs on a thread-pool thread, so the checkbox text below is
                            // posted to the UI thread with BeginInvoke.
                            var remainingSizeInMb = await Program.Engine.Projects.CalculateRemainingCloudAttachmentSizeInMegabytesAsync(cancellationTokenSource.Token);

                            attachmentsCheckbox.BeginInvoke((MethodInvoker) (() =>
                            {
                                attachmentsCheckbox.Text = ControlTexts.ActivateOfflineModeDialog_AttachmentsCheckbox.FormatString(ControlTexts.ActivateOfflineModeDialog_AttachmentsCheckboxDownloadSize.FormatString(remainingSizeInMb.ToString("F")));
                            }));
                        }

                        cancellationTokenSource = null;
                    }
                    catch (OperationCanceledException ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Information, ExceptionFlow.Eat);
                    }
                    finally
                    {
                        // The field is also reset when the calculation is cancelled, so later
                        // calls to Cancel or Dispose do not use a disposed source.
                        cancellationTokenSource = null;
                    }
                });
            }
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            // This stops a size calculation that is still running before the dialog closes.
            cancellationTokenSource?.Cancel();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Offline mode is not activated if the download is cancelled. After any other failure, a
        /// warning is shown and offline mode is still activated.
        /// </summary>
        private async void ActivateOfflineModeButtonClick(object sender, EventArgs e)
        {
            cancellationTokenSource?.Dispose();

            if (attachmentsCheckbox.Checked)
            {

                // This local source shadows the field. Its token is passed to the progress dialog,
                // and the callback registered on it relays a cancellation to every running
                // CacheRemoteAttachmentTask.
                using (var cancellationTokenSource = new CancellationTokenSource())
                {
                    cancellationTokenSource.Token.Register(() =>
                    {
                        CitaviEngine.BackgroundTasks.OfType<CacheRemoteAttachmentTask>().ForEach(i => i.Cancel());
                    });

                    try
                    {
                        await GenericProgressDialog.RunTask(this, async c =>
                        {
                            await DownloadRemoteAttachmentsAsync(c);
                        }, Strings.DownloadingAttachments, cancellationTokenSource: cancellationTokenSource);
                    }
                    catch (OperationCanceledException ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Information, ExceptionFlow.Eat);
                        return;
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
                        MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            
            CitaviEngine.ActivateOfflineMode();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            cancelledButton = new Button();
            redrawPanel = new Panel();
            attachmentsCheckbox = new CheckBox();
            attachmentsEditor = new TextEditor();
            activateOfflineModeButton = new Button();
            descriptionEditor = new TextEditor();
            titleLabel = new Label();
            mainHelpProvider = new HelpProvider();
            redrawPanel.SuspendLayout();
            SuspendLayout();
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelledButton.DialogResult = DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(489, 516);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(103, 23);
            cancelledButton.TabIndex = 3;
            cancelledButton.Text = "Cancel";
            cancelledButton.Click += CancelButtonClick;
            // 
            // redrawPanel
            // 
            redrawPanel.Controls.Add(attachmentsCheckbox);
            redrawPanel.Controls.Add(attachmentsEditor);
            redrawPanel.Controls.Add(activateOfflineModeButton);
            redrawPanel.Controls.Add(descriptionEditor);
            redrawPanel.Controls.Add(cancelledButton);
            redrawPanel.Controls.Add(titleLabel);
            redrawPanel.Cursor = Cursors.Default;
            redrawPanel.Dock = DockStyle.Fill;
            redrawPanel.Location = new System.Drawing.Point(20, 20);
            redrawPanel.Name = "redrawPanel";
            mainHelpProvider.SetShowHelp(redrawPanel, true);
            redrawPanel.Size = new System.Drawing.Size(592, 539);
            redrawPanel.TabIndex = 0;
            // 
            // attachmentsCheckbox
            // 
            attachmentsCheckbox.AutoSize = true;
            attachmentsCheckbox.Location = new System.Drawing.Point(0, 353);
            attachmentsCheckbox.Name = "attachmentsCheckbox";
            attachmentsCheckbox.Size = new System.Drawing.Size(346, 19);
            attachmentsCheckbox.TabIndex = 12;
            attachmentsCheckbox.Text = "Attachments jetzt herunterladen   [Download-Grösse: 23 MB]";
            attachmentsCheckbox.UseVisualStyleBackColor = true;
            // 
            // attachmentsEditor
            // 
            attachmentsEditor.AutoHeight = true;
            attachmentsEditor.BorderStyle = BorderStyle.None;
            attachmentsEditor.Enabled = false;
            attachmentsEditor.Location = new System.Drawing.Point(20, 382);
            attachmentsEditor.Multiline = true;
            attachmentsEditor.Name = "attachmentsEditor";
            attachmentsEditor.Size = new System.Drawing.Size(556, 21);
            attachmentsEditor.TabIndex = 11;
            // 
            // activateOfflineModeButton
            // 
            activateOfflineModeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            activateOfflineModeButton.DialogResult = DialogResult.Yes;
            activateOfflineModeButton.Location = new System.Drawing.Point(241, 516);
            activateOfflineModeButton.Name = "activateOfflineModeButton";
            activateOfflineModeButton.Size = new System.Drawing.Size(242, 23);
            activateOfflineModeButton.TabIndex = 10;
            activateOfflineModeButton.Text = "Offline Modus einschalten";
            activateOfflineModeButton.Click += ActivateOfflineModeButtonClick;
            // 
            // descriptionEditor
            // 
            descriptionEditor.AutoHeight = true;
            descriptionEditor.BorderStyle = BorderStyle.None;
            descriptionEditor.Enabled = false;
            descriptionEditor.Location = new System.Drawing.Point(0, 49);
            descriptionEditor.Multiline = true;
            descriptionEditor.Name = "descriptionEditor";
            descriptionEditor.Size = new System.Drawing.Size(592, 21);
            descriptionEditor.TabIndex = 9;
            // 
            // titleLabel
            // 
            titleLabel.Location = new System.Drawing.Point(0, 0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(104, 21);
            titleLabel.Style = LabelStyle.Header1;
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Offline gehen";
            // 
            // mainHelpProvider
            // 
            mainHelpProvider.HelpNamespace = "../Help/Citavi.chm";
            // 
            // ActivateOfflineModeDialog
            // 
            AcceptButton = cancelledButton;
            ClientSize = new System.Drawing.Size(632, 569);
            Controls.Add(redrawPanel);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ActivateOfflineModeDialog";
            Padding = new Padding(20, 20, 20, 10);
            mainHelpProvider.SetShowHelp(this, true);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Citavi";
            redrawPanel.ResumeLayout(false);
            redrawPanel.PerformLayout();
            ResumeLayout(false);

        }
        #endregion
    }
}
