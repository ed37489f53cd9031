/*
 * Event handlers for the welcome wizard: they move projects between three trees, track button
 * choices through the sender's Tag string, show conversion progress, and retry the cloud
 * connection before moving to another page. The tree handlers work in pairs: a project leaves the
 * selected nodes of one tree and joins the legacy tree or the SQLite tree. The Next and Start
 * buttons both call Navigate. Connection retries run TryConnectAsync under a progress dialog and
 * then read the shared connectivity state to choose the next page.
 */
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class WelcomeWizardDialog : FormBase
	{
		#region Eventhandling

		private void cloudProjectsRemoveButton_Click(object sender, EventArgs e)
		{
			// The query is lazy, so each ForEach below runs the Select again over the tree's
			// current selection. Removal from the cloud tree runs before adding to the legacy
			// tree.
			IEnumerable<KnownProject> selectedProjects = cloudProjectsTree.SelectedNodes.All
				.Select((node) => ((UltraTreeNode)node).Tag as KnownProject);

			selectedProjects.ForEach((kp) => RemoveProjectNode(cloudProjectsTree, kp));
			selectedProjects.ForEach((kp) => AddProjectNode(legacyProjectsTree, kp));
		}

		private void sqliteProjectsAddButton_Click(object sender, EventArgs e)
		{
			IEnumerable<KnownProject> selectedProjects = legacyProjectsTree.SelectedNodes.All
				.Select((node) => ((UltraTreeNode)node).Tag as KnownProject);

			selectedProjects.ForEach((kp) => RemoveProjectNode(legacyProjectsTree, kp));
			selectedProjects.ForEach((kp) => AddProjectNode(sqliteProjectsTree, kp));
		}

		private void sqliteProjectsRemoveButton_Click(object sender, EventArgs e)
		{
			IEnumerable<KnownProject> selectedProjects = sqliteProjectsTree.SelectedNodes.All
				.Select((node) => ((UltraTreeNode)node).Tag as KnownProject);

			selectedProjects.ForEach((kp) => RemoveProjectNode(sqliteProjectsTree, kp));
			selectedProjects.ForEach((kp) => AddProjectNode(legacyProjectsTree, kp));
		}

		private void ceipPanel_Click(object sender, EventArgs e)
		{
			// The panel's Tag names the choice, and UpdateCEIPButtons restyles the buttons to
			// match it.
			UpdateCEIPButtons((sender as Control).Tag.ToString());
		}

		private void CreateAccountButtons_Click(object sender, EventArgs e)
		{
			var value = (sender as Control).Tag.ToString();
			UpdateCreateAccountButtons(value);
		}

		private void createAccountNotOkTitleInfoLabel_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start("https://www.productvendor.example/account-registration-failed");
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void convertProjectsSelectionButton_Click(object sender, EventArgs e)
		{
			var convert = (sender as Control).Tag.ToString();
			UpdateConvertProjectsSelectioButtons(convert);
		}

		private void convertProjectsSelectionRadioButtons_CheckedChanged(object sender, System.EventArgs e)
		{
			var convert = (sender as Control).Tag.ToString();

			// CheckedChanged fires both for the button being cleared and for the one being set.
			// Returning unless this button is now checked means the buttons update only once per
			// change.
			if (!_convertProjectsSelectionRadioButtons[convert].Checked)
				return;

			UpdateConvertProjectsSelectioButtons(convert);
		}

		private void ConvertProjects_ProgressChanged(object sender, System.Threading.Tasks.PercentageAndTextProgressInfo e)
		{
			// Progress can be reported from a worker thread. In that case the handler calls itself
			// again through Invoke, so the controls are only touched on the UI thread.
			if (InvokeRequired)
			{
				Invoke((MethodInvoker)delegate
				{
					this.ConvertProjects_ProgressChanged(sender, e);
				});
			}
			else
			{
				if (e.Tag?.ToString() == "Progress")
				{
					convertProjectsProgressBar.Value = e.Percentage;

					// At 100 percent the completion text replaces any text sent with the event,
					// and the Next button is enabled. The early return stops e.Text from
					// overwriting that text.
					if (e.Percentage == 100)
					{
						convertProjectsProgressLabel.Text = ZenlaNia.Resources.Strings.ProjectConversionCompleted;
						ceipNextButton.Enabled = true;
						return;
					}
				}

				// Null or empty text leaves the current label text unchanged.
				if (string.IsNullOrEmpty(e.Text))
					return;

				convertProjectsProgressLabel.Text = e.Text;
			}
		}

		private void cloudProjectsTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// A double-click acts like the remove button only when exactly one node is selected.
			if (cloudProjectsTree.SelectedNodes.Count == 1)
			{
				cloudProjectsRemoveButton_Click(sender, e);
			}
		}

		private void legacyProjectsTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Moving a project to the SQLite tree by double-click is only allowed while no account
			// is logged in.
			if (!CitaviAccount.IsLoggedIn && legacyProjectsTree.SelectedNodes.Count == 1)
			{
				sqliteProjectsAddButton_Click(sender, e);
			}
		}

		private void sqliteProjectsTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (sqliteProjectsTree.SelectedNodes.Count == 1)
			{
				sqliteProjectsRemoveButton_Click(sender, e);
			}
		}
		private void nextButton_Click(object sender, EventArgs e)
		{
			Navigate();
		}

		private void NoInternetConnectifityControls_Click(object sender, EventArgs e)
		{
			var value = (sender as Control).Tag.ToString();
			UpdateNoInternetConnectifityButtons(value);
		}

		private async void noInternetConnectifityNextButton_Click(object sender, EventArgs e)
		{
			// The light blue background marks "check again" as the chosen option. Any other choice
			// skips the retry and goes straight to project conversion.
			if (noInternetConnectifityCheckAgainPanel.BackColor == ColorSchemes.Blue.Light)
			{
				await GenericProgressDialog.RunTask(this, TryConnectAsync);

				// If the retry still finds no connection, a warning is shown and the wizard stays
				// on this page.
				if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Disconnected)
				{
					MessageBox.Show(Strings.NoInternetConnection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					CurrentPage = WelcomeTabPages.Account;
					ShowCurrentPage();
				}
			}
			else
			{
				CurrentPage = WelcomeTabPages.ConvertProjectsSelection;
				ShowCurrentPage();
			}
		}

		private async void proxySettingsButton_Click(object sender, EventArgs e)
		{
			using (ProxyConfigurationDialog dialog = new ProxyConfigurationDialog(this))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// The web proxy is read again from the settings before retrying the
					// connection.
					_proxy = Program.Engine.Settings.DataExchange.WebProxy;

					await GenericProgressDialog.RunTask(this, TryConnectAsync);

					// The page changes only on success. Any other connectivity state leaves the
					// wizard where it is, without a message.
					if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected)
					{
						CurrentPage = WelcomeTabPages.Account;
						ShowCurrentPage();
					}
				}
			}
		}

		private void showCitaviAccountHelpLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				OnlineLinks.OpenWithoutLanguageSpecificURL(this, "account");
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void sqliteProjectsFolderLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var preferLocalAppData = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
			using (var dialog = new CommonOpenFileDialog())
			{
				dialog.IsFolderPicker = true;
				dialog.InitialDirectory = FolderPath;

				// Cancelling the picker leaves the folder, label and tooltip unchanged.
				if (dialog.ShowDialog(Handle) != CommonFileDialogResult.Ok)
					return;

				// The comparison is exact and case-sensitive. Picking the default projects folder
				// shows "[Default]" instead of the path.
				if (String.Equals(preferLocalAppData, dialog.FileName))
				{
					sqliteProjectFolderValueLabel.Text = $"[{Strings.Default}]";
				}
				else
				{
					sqliteProjectFolderValueLabel.Text = dialog.FileName;
				}

				FolderPath = dialog.FileName;

				// A custom folder clears every tooltip set by this tooltip component. For the
				// default folder, the label's tooltip shows the real path that "[Default]" hides.
				if (FolderPath != preferLocalAppData)
				{
					projectFolderToolTip.RemoveAll();
				}
				else
				{
					projectFolderToolTip.SetToolTip(sqliteProjectFolderValueLabel, FolderPath);
				}
			}
		}

		private void welcomeStartButton_Click(object sender, EventArgs e)
		{
			Navigate();
		}


		protected override void Dispose(bool disposing)
		{
			// Designer-created components are disposed only on an explicit Dispose, not during
			// finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Eventhandling
	}
}
