/*
 * Loads the add-on catalogue, shows it twice in a two-tab window (one list for all add-ons, one
 * for installed ones), and lets the user install, uninstall, activate or deactivate the selected
 * entry. LoadAsync fetches data through GetAddOns, builds one AddOnControl per add-on for each
 * list, then subscribes to the add-on engine. The Selected handlers record the active control of
 * each tab and fill that tab's info panel. Engine change events and the Selected handlers both end
 * in UpdateAddOnState, which refreshes the buttons and moves the selection when the active entry
 * is no longer visible. A single _suspendEvents flag is shared by the navigation handler and the
 * three action buttons, so while one async action runs, clicks on the others and tab switches are
 * ignored.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class AddOnsForm : FormBase
    {
        /// <summary>
        /// Filled by GetAddOns during LoadAsync; it is never null after GetAddOns returns, because
        /// a null service result is replaced by an empty list.
        /// </summary>
        public List<AddOnInfo> AddOns;
        /// <summary>
        /// Currently selected entry on the online tab, or null when nothing is selected there; each
        /// tab tracks its own selection independently.
        /// </summary>
        private AddOnControl ActiveOnlineAddOnControl;
        private AddOnControl ActiveInstalledAddOnControl;
        /// <summary>
        /// Re-entrancy guard. It also stops navigationButton_CheckedChanged from recursing when it
        /// sets Checked on the other navigation button, which raises CheckedChanged again.
        /// </summary>
        private bool _suspendEvents;

        protected override void OnLoad(EventArgs e)
        {
            // Keeps the form invisible while the asynchronous load builds the lists; the finally
            // block in LoadAsync makes it visible again even when loading fails.
            Opacity = 0.0;
            base.OnLoad(e);
        }


        #region Constructors

        public AddOnsForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        protected override bool IsLoadedAsynchronously => true;

        #endregion

        #region Methods

        protected override async Task LoadAsync()
        {
            try
            {

                // GetAddOns must finish before the loop below, since it is what assigns AddOns.
                await GenericProgressDialog.RunTask(this, GetAddOns);

                // Sorts names in descending order. With Dock.Top, a control added later is docked
                // above the earlier ones, so the list reads ascending from top to bottom. For
                // example, with "A" and "B", "B" is added first and "A" ends up at the top.
                AddOns.Sort((a, b) => b.Name.CompareTo(a.Name));
                foreach (var addOn in AddOns)
                {
                    // Online Addons
                    var onlineAddOnControl = new AddOnControl(addOn, false);
                    onlineAddOnControl.Scale(Control2.AutoScaleSize);

                    onlineAddOnControl.Dock = DockStyle.Top;
                    onlineAddOnControl.Selected += OnlineAddOnControl_Selected;
                    onlineAddOnsListPanel.Controls.Add(onlineAddOnControl);


                    // Installed AddOns
                    var installedAddOnControl = new AddOnControl(addOn, true);

                    installedAddOnControl.Scale(Control2.AutoScaleSize);

                    installedAddOnControl.Dock = DockStyle.Top;
                    installedAddOnControl.Selected += InstalledAddOnControl_Selected;
                    installedAddOnsListPanel.Controls.Add(installedAddOnControl);

                }

                // Calling the handler directly with the online button opens the online tab and
                // selects its topmost visible entry, which is the last control in the collection.
                navigationButton_CheckedChanged(onlineAddOnsButton, EventArgs.Empty);

                Observe(true);
                await base.LoadAsync();
            }
            catch (Exception ex)
            {
                // Load failures are only recorded; the form is still shown, with whatever controls
                // were added before the error.
                Telemetry.TrackException(ex);
            }
            finally
            {
                Opacity = 100;
            }
        }

        public override void Localize()
        {
            // The installed tab's info label is not in this list; it copies the online label's
            // text below, so that copy has to come after this call.
            LocalizationSupport.LocalizeControls(this, installAddOnButton, onlineAddOnInfoLabel, deactivateAddOnButton, removeAddOnButton, installedAddOnsButton, onlineAddOnsButton, noAddOnsInstalledLabel);

            installedAddOnAdminLabel.Text = ControlTexts.AddOnsForm_installedAddOnAdminLabel;
            // Both tabs intentionally use the same resource text for the admin notice.
            onlineAddOnAdminLabel.Text = ControlTexts.AddOnsForm_installedAddOnAdminLabel;
            installedAddOnIdTextEditor.ForeColor = installedAddOnAuthorLabel.ForeColor;
            onlineAddOnIdTextEditor.ForeColor = installedAddOnAuthorLabel.ForeColor;
            installedAddOnInfoLabel.Text = onlineAddOnInfoLabel.Text;


            base.Localize();
        }

        private async Task GetAddOns()
        {
            // The second list is built from these results plus add-ons installed via the registry
            // that the "GetAll" call did not return.
            AddOns = await Program.AddOnEngine.ServiceManager.GetAsync<List<AddOnInfo>>("GetAll", CancellationToken.None);

            if (AddOns == null) AddOns = new List<AddOnInfo>();

            foreach (var globalAddOnId in Program.AddOnEngine.Settings.InstalledViaRegistry)
            {
                // Matching compares the string form of the Guid, so it only finds an entry when
                // AddOnInfo.Id uses the same text format as Guid.ToString().
                if (AddOns.Any(addon => addon.Id == globalAddOnId.ToString())) continue;

                // Each registry-installed add-on that is missing from the list is fetched with its
                // own request, so the number of calls grows with the number of missing IDs.
                var globalAddOn = await Program.AddOnEngine.ServiceManager.GetAsync<AddOnInfo>("GetById", CancellationToken.None, $"id={globalAddOnId}", false);

                // A lookup that returns nothing is skipped silently; the ID stays in settings but
                // gets no list entry.
                if (globalAddOn == null)
                {
                    continue;
                }

                if (globalAddOn.Status == BackOfficeEntityStatus.Disabled)
                {
                    continue;
                }

                if (globalAddOn.Status == BackOfficeEntityStatus.WaitingForApproval)
                {
                    continue;
                }

                AddOns.Add(globalAddOn);
            }
        }

        /// <summary>
        /// Brings the buttons and the admin notice in line with the active installed and online
        /// entries. When an active entry becomes hidden, it clears that selection and selects the
        /// first visible control in collection order instead.
        /// </summary>
        private void UpdateAddOnState()
        {
            if (InvokeRequired)
            {
                // Needed because this can be reached from AddOnChanged, which may be raised on a
                // thread other than the UI thread. Invoke blocks until the UI thread has run the
                // update.
                Invoke(new MethodInvoker(UpdateAddOnState));
            }
            else
            {
                if (ActiveInstalledAddOnControl != null)
                {
                    if (ActiveInstalledAddOnControl.AddOnIsDeactivated)
                    {
                        deactivateAddOnButton.Text = ControlTexts.AddOnsForm_activateAddOnButton;
                    }
                    else
                    {
                        deactivateAddOnButton.Text = ControlTexts.AddOnsForm_deactivateAddOnButton;
                    }

                    // Add-ons installed by an administrator cannot be deactivated or removed from
                    // this form.
                    deactivateAddOnButton.Enabled = !ActiveInstalledAddOnControl.AddOnIsAdminInstalled;
                    removeAddOnButton.Enabled = !ActiveInstalledAddOnControl.AddOnIsAdminInstalled;
                    installedAddOnAdminLabel.Visible = ActiveInstalledAddOnControl.AddOnIsAdminInstalled;

                    // Visibility is re-evaluated first, so the VisibleResolved check below sees
                    // the add-on's new state.
                    ActiveInstalledAddOnControl.UpdateVisibliby();
                    if (ActiveInstalledAddOnControl.VisibleResolved == false)
                    {
                        installedAddOnInfoPanel.Visible = false;
                        ActiveInstalledAddOnControl = null;

                        foreach (var control in installedAddOnsListPanel.Controls)
                        {
                            var control1 = control as AddOnControl;
                            if (control1.Visible)
                            {
                                control1.UpdateSelectedState(true);
                                break;
                            }
                        }
                    }
                }

                if (ActiveOnlineAddOnControl != null)
                {
                    if (ActiveOnlineAddOnControl.VisibleResolved == false)
                    {
                        onlineAddOnInfoPanel.Visible = false;
                        ActiveOnlineAddOnControl = null;

                        foreach (var control in onlineAddOnsListPanel.Controls)
                        {
                            var control1 = control as AddOnControl;
                            if (control1.Visible)
                            {
                                control1.UpdateSelectedState(true);
                                break;
                            }
                        }
                    }
                    // Checked again because the block above may have cleared the selection without
                    // selecting a replacement.
                    if (ActiveOnlineAddOnControl != null)
                    {
                        installAddOnButton.Enabled = !ActiveOnlineAddOnControl.AddOnIsAdminInstalled;
                        onlineAddOnAdminLabel.Visible = ActiveOnlineAddOnControl.AddOnIsAdminInstalled;
                    }
                }
            }

        }

        private void Observe(bool start)
        {
            if (start)
            {
                Program.AddOnEngine.AddOnChanged += AddOnEngine_Changed;
            }
            else
            {
                Program.AddOnEngine.AddOnChanged -= AddOnEngine_Changed;
            }
        }

        protected override void UpdateGui()
        {
            // The notice appears only when neither the registry list nor the store list has an
            // entry. BringToFront is needed because the label covers the same area as the
            // installed list within that tab page.
            noAddOnsInstalledLabel.Visible = Program.AddOnEngine.Settings.InstalledViaRegistry.Count() == 0 && Program.AddOnEngine.Settings.InstalledViaStore.Count() == 0;
            if (noAddOnsInstalledLabel.Visible)
                noAddOnsInstalledLabel.BringToFront();
            base.UpdateGui();
        }


        #endregion

        #region Event Handlers


        /// <summary>
        /// Chooses activate or deactivate from the entry's current state. The form's display is
        /// then updated through the engine's AddOnChanged event, not here.
        /// </summary>
        private async void deactivateAddOnButton_Click(object sender, EventArgs e)
        {
            if (_suspendEvents) return;
            _suspendEvents = true;
            try
            {
                if (ActiveInstalledAddOnControl.AddOnIsDeactivated)
                {
                    await Program.AddOnEngine.ActivateAddOnAsync(ActiveInstalledAddOnControl.AddOnId, CancellationToken.None);
                    MessageBox.Show(Strings.AddOn_Activted_OK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    await Program.AddOnEngine.DeactivateAddOnAsync(ActiveInstalledAddOnControl.AddOnId, CancellationToken.None);

                    MessageBox.Show(Strings.AddOn_Deactivted_OK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                // Activation errors use the same install/remove failure message as the other
                // actions.
                MessageBox.Show(String.Format(Strings.AddOn_InstallRemove_Failed, ex.Message), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _suspendEvents = false;
            }

        }

        private async void removeAddOnButton_Click(object sender, EventArgs e)
        {
            if (_suspendEvents) return;
            _suspendEvents = true;

            try
            {
                await Program.AddOnEngine.UninstallAsync(ActiveInstalledAddOnControl.AddOnId, CancellationToken.None);

                MessageBox.Show(Strings.AddOn_UnInstall_OK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                MessageBox.Show(String.Format(Strings.AddOn_InstallRemove_Failed, ex.Message), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _suspendEvents = false;
            }
        }

        private void AddOnEngine_Changed(object sender, Guid e)
        {
            // Events for add-ons that are not selected on either tab are ignored. When a side has
            // no selection, the null-conditional gives null, which never equals the Guid.
            if (ActiveInstalledAddOnControl?.AddOnId == e || ActiveOnlineAddOnControl?.AddOnId == e)
            {
                UpdateAddOnState();
            }
        }

        private void addOnInfoLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url;
            // Both info links share this handler, and the sender decides which tab's selection
            // supplies the URL.
            if (sender == installedAddOnInfoLabel)
            {
                url = ActiveInstalledAddOnControl?.AddOn.Url;
            }
            else
            {
                url = ActiveOnlineAddOnControl?.AddOn.Url;
            }

            try
            {
                if (String.IsNullOrEmpty(url)) return;

                // A "c7prg/" prefix marks a link inside the program's own site. The six prefix
                // characters are removed, so "c7prg/help" becomes "help" before it is passed to
                // OnlineLinks.
                if (url.StartsWith("c7prg/"))
                {
                    OnlineLinks.OpenWithoutLanguageSpecificURL(this, url.Substring(6));
                    return;
                }

                // Any other value must be an absolute http or https URI; relative paths, file URIs
                // and other schemes are ignored without a message.
                if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return;
                if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return;

                // The URI is handed to the shell, which opens it in the default browser.
                Process.Start(uri.AbsoluteUri, "");
            }
            catch (Exception ex)
            {
                // Recorded as a warning only and shown to the user, so a failed link never closes
                // the form.
                Telemetry.TrackException(ex, SeverityLevel.Warning);
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void navigationButton_CheckedChanged(object sender, EventArgs e)
        {

            // Returns early while another handler holds the flag, including during a pending
            // install or uninstall, so the tab cannot be switched then.
            if (_suspendEvents) return;
            try
            {
                _suspendEvents = true;

                if (sender == installedAddOnsButton)
                {
                    installedAddOnsButton.Checked = true;
                    onlineAddOnsButton.Checked = false;
                    mainTabControl.Tabs["InstalledAddOns"].Selected = true;
                    if (ActiveInstalledAddOnControl == null)
                    {
                        // Walks backwards so that the first control chosen is the last one added,
                        // which Dock.Top places at the top of the list.
                        for (var i = installedAddOnsListPanel.Controls.Count - 1; i >= 0; i--)
                        {
                            if (installedAddOnsListPanel.Controls[i].Visible)
                            {
                                (installedAddOnsListPanel.Controls[i] as AddOnControl).UpdateSelectedState(true);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    onlineAddOnsButton.Checked = true;
                    installedAddOnsButton.Checked = false;
                    mainTabControl.Tabs["OnlineAddOns"].Selected = true;
                    if (ActiveOnlineAddOnControl == null)
                    {
                        for (var i = onlineAddOnsListPanel.Controls.Count - 1; i >= 0; i--)
                        {
                            if (onlineAddOnsListPanel.Controls[i].Visible)
                            {
                                (onlineAddOnsListPanel.Controls[i] as AddOnControl).UpdateSelectedState(true);
                                break;
                            }
                        }
                    }
                }

            }
            finally
            {
                _suspendEvents = false;
            }
        }

        private async void installAddOnButton_Click(object sender, EventArgs e)
        {
            if (_suspendEvents) return;
            _suspendEvents = true;
            try
            {
                // The same button either uninstalls or installs, depending on the selected entry's
                // current state.
                if (ActiveOnlineAddOnControl.AddOnIsInstalled)
                {
                    await Program.AddOnEngine.UninstallAsync(ActiveOnlineAddOnControl.AddOnId, CancellationToken.None);

                    MessageBox.Show(Strings.AddOn_UnInstall_OK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    await Program.AddOnEngine.InstallAsync(ActiveOnlineAddOnControl.AddOnId, CancellationToken.None);

                    MessageBox.Show(Strings.AddOn_Install_OK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                MessageBox.Show(String.Format(Strings.AddOn_InstallRemove_Failed, ex.Message), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _suspendEvents = false;
            }
        }

        private void InstalledAddOnControl_Selected(object sender, EventArgs e)
        {
            try
            {
                // Selecting the active entry again changes nothing and skips the refresh.
                if (ActiveInstalledAddOnControl == sender) return;

                if (ActiveInstalledAddOnControl != null) ActiveInstalledAddOnControl.UpdateSelectedState(false);

                ActiveInstalledAddOnControl = sender as AddOnControl;

                // Shows the lower of the catalogue version and the locally installed version. For
                // example, with a catalogue version of 2.1.0 and an installed version of 2.0.3,
                // the label reads 2.0.3.
                var version = ActiveInstalledAddOnControl.AddOn.Version.ConvertIntegerToVersion();
                var installedAddOn = Program.AddOnEngine.AddOns.FirstOrDefault(a => a.Id.ToString() == ActiveInstalledAddOnControl.AddOn.Id);
                if(installedAddOn != null && (installedAddOn.Version < version))
                {
                    version = installedAddOn.Version;
                }

                installedAddOnDescriptionLabel.Value = ActiveInstalledAddOnControl.AddOn.Description;
                installedAddOnAuthorLabel.Text = $"{ActiveInstalledAddOnControl.AddOn.Author}, {ControlTexts.AddOnsForm_addOnVersionLabel} {version}";
                // The info link is disabled when the add-on has no URL, which matches the
                // empty-URL check in addOnInfoLabel_LinkClicked.
                installedAddOnInfoLabel.Enabled = !String.IsNullOrEmpty(ActiveInstalledAddOnControl.AddOn.Url);
                installedAddOnIdTextEditor.Text = "ID: " + ActiveInstalledAddOnControl.AddOn.Id;
                installedAddOnInfoPanel.Visible = true;
            }
            catch (Exception ex)
            {
                // Clears the selection on failure, so the info panel shown below may no longer
                // match any selected entry.
                ActiveInstalledAddOnControl = null;
                Telemetry.TrackException(ex);
            }

            // Runs even after an exception, so the button states always follow the current
            // selection value.
            UpdateAddOnState();
        }

        private void OnlineAddOnControl_Selected(object sender, EventArgs e)
        {
            try
            {
                if (ActiveOnlineAddOnControl == sender) return;

                if (ActiveOnlineAddOnControl != null) ActiveOnlineAddOnControl.UpdateSelectedState(false);

                ActiveOnlineAddOnControl = sender as AddOnControl;

                onlineAddOnDescriptionLabel.Value = ActiveOnlineAddOnControl.AddOn.Description;
                // Unlike the installed tab, this tab always shows the catalogue version.
                onlineAddOnAuthorLabel.Text = $"{ActiveOnlineAddOnControl.AddOn.Author}, {ControlTexts.AddOnsForm_addOnVersionLabel} {ActiveOnlineAddOnControl.AddOn.Version.ConvertIntegerToVersion()}";
                onlineAddOnInfoLabel.Enabled = !String.IsNullOrEmpty(ActiveOnlineAddOnControl.AddOn.Url);
                onlineAddOnIdTextEditor.Text = "ID: " + ActiveOnlineAddOnControl.AddOn.Id;
                onlineAddOnInfoPanel.Visible = true;
            }
            catch (Exception ex)
            {
                ActiveOnlineAddOnControl = null;
                Telemetry.TrackException(ex);
            }

            UpdateAddOnState();
        }

        #endregion
    }
}
