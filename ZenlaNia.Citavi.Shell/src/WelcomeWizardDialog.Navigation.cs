/*
 * Drives the welcome wizard: it localizes the controls, moves from page to page, and converts
 * legacy projects. Navigate reads CurrentPage together with the start type or the stored option
 * tag, then sets the next page and calls ShowCurrentPage. It skips that call where it closes the
 * dialog or hands off to AccountLogin or ShowNoInternetConnectifity. The ConvertProjects and
 * ConvertProjectsSelection steps fill the shared _convertJobs list, which RunConversionAsync takes
 * as input. That method turns each legacy project into a new local SQLite project under
 * FolderPath, or into a cloud project by way of a temporary local copy, and returns which jobs
 * succeeded and which threw.
 */
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using KnownProject = ZenlaNia.Citavi.Settings.KnownProject;

namespace ZenlaNia.Citavi.Shell
{
	public partial class WelcomeWizardDialog : FormBase
	{
		#region Methods
		/// <summary>
		/// Bulk-localizes the listed labels before base.Localize, then sets a few texts by hand:
		/// link-style labels through Value, one shared Next text for every Next button, and the
		/// legacy-version labels formatted with VeryFirstStartHelper.LegacyVersion.
		/// </summary>
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, 
																					accountTitleLabel, 
																					accountInfoLabel, 
																					accountInfo2LabelLabel, 
																					accountButton1Label, 
																					accountButton2Label, 
																					accountButton2InfoLabel, 
																					accountButton3Label, 
																					accountButton3InfoLabel, 
																					convertProjectProgressTitelLabel, 
																					ceipTitle2Label, 
																					ceipNoTitleLabel, 
																					ceipNoDescriptionLabel, 
																					ceipYesTitleLabel, 
																					createAccountTitleLabel, 
																					createAccountOkTitleLabel, 
																					createAccountNotOkTitleLabel, 
																					createAccountNotOkTitleInfoLabel, 
																					convertProjectsTitleLabel, 
																					legacyProjectsTitleLabel, 
																					cloudProjectsTitleLabel, 
																					sqliteProjectsTitleLabel, 
																					sqliteProjectsFolderLabel, 
																					noInternetConnectivityTitleLabel, 
																					noInternetConnectifityTitleInfoLabel, 
																					noInternetConnectifityIgnoreLabel, 
																					skipAccountLoginTitleLabel, 
																					skipAccountLoginInfoLabel, 
																					welcomeTitleInfoLabel, 
																					welcomeTitleLabel, 
																					welcomeStartButton,
																					convertProjectsSelectionTitleLabel,
																					convertProjectsSelectionTitleInfoLabel,
																					convertProjectsSelectionTitle2Label,
																					convertProjectsSelectionCloudTitleLabel,
																					convertProjectsSelectionCloudTitleInfoLabel,
																					convertProjectsSelectionSqliteTitleLabel,
																					convertProjectsSelectionSqliteTitleInfoLabel,
																					convertProjectsSelectionIndividuelTitleLabel,
																					convertProjectsSelectionIndividuelTitleInfoLabel,
																					convertProjectsSelectionSkipTitleLabel,
																					convertProjectsSelectionSkipTitleInfoLabel);
			
			base.Localize();

			// These Value assignments run after the bulk localization, so these strings are the
			// ones left on the labels, including accountButton2InfoLabel, which is also in the
			// list above.
			ceipYesDescriptionLinkLabel.Value = ControlTexts.WelcomeWizardDialog_ceipYesDescriptionLinkLabel;
			noInternetConnectifityCheckAgainLabel.Value = ControlTexts.WelcomeWizardDialog_noInternetConnectifityCheckAgainLabel;
			accountButton2InfoLabel.Value = ControlTexts.WelcomeWizardDialog_accountButton2InfoLabel;
			
			accountNextButton.Text = ControlTexts.NextButton;
			skipLoginNextButton.Text = ControlTexts.NextButton;
			convertProjectsNextButton.Text = ControlTexts.NextButton;
			createAccountNextButton.Text = ControlTexts.NextButton;
			ceipNextButton.Text = ControlTexts.NextButton;
			noInternetConnectifityNextButton.Text = ControlTexts.NextButton;
			convertProjectsSelectionNextButton.Text = ControlTexts.NextButton;

			Text = ControlTexts.WelcomeWizardDialog_welcomeTitleLabel;
			
			sqliteProjectFolderValueLabel.Text = $"[{Strings.Default}]";

			// Both fonts are built from the label's font before it is replaced, so they share its
			// family and size and differ only in style.
			_fontBold = new Font(legacyProjectsTitleLabel.Font, System.Drawing.FontStyle.Bold);
			_fontNormal = new Font(legacyProjectsTitleLabel.Font, System.Drawing.FontStyle.Regular);
			legacyProjectsTitleLabel.Font = _fontBold;
			cloudProjectsTitleLabel.Font = _fontBold;
			sqliteProjectsTitleLabel.Font = _fontBold;
			ceipNoTitleLabel.Font = _fontBold;
			ceipYesTitleLabel.Font = _fontBold;
			convertProjectsSelectionCloudTitleLabel.Font = _fontBold;
			convertProjectsSelectionSqliteTitleLabel.Font = _fontBold;
			convertProjectsSelectionIndividuelTitleLabel.Font = _fontBold;
			convertProjectsSelectionSkipTitleLabel.Font = _fontBold;

			proxySettingsButton.Text = ControlTexts.OptionsDialog_proxyConfigurationButton;
			
			legacyProjectsTitleLabel.Text = string.Format(ControlTexts.WelcomeWizardDialog_legacyProjectsTitleLabel, VeryFirstStartHelper.LegacyVersion);
			convertProjectsTitleInfoLabel.Value = string.Format(ControlTexts.WelcomeWizardDialog_convertProjectsTitleInfoLabel, VeryFirstStartHelper.LegacyVersion);

			// Sizes the panel to end 10 scaled pixels below the link label. For example, a label
			// at Y 40 with height 30 and a ScaleY(10) of 10 gives 80. It runs after the link text
			// is assigned.
			ceipYesPanel.Height = ceipYesDescriptionLinkLabel.Location.Y + 
														ceipYesDescriptionLinkLabel.Height +
														Control2.ScaleY(10);
		}

		/// <summary>
		/// Advances one step from CurrentPage. Branches that return leave the display to Close,
		/// AccountLogin or ShowNoInternetConnectifity; every other path ends in ShowCurrentPage.
		/// </summary>
		private void Navigate()
		{
			switch (CurrentPage)
			{
				case WelcomeTabPages.Welcome:
					// From Welcome the next page depends on the start type. The no-connectivity
					// and skip cases return, so ShowCurrentPage is not called for them.
					switch (VeryFirstStartHelper.GetVeryFirstStartType())
					{
						case VeryFirstStartType.AccountAllowed:
							CurrentPage = WelcomeTabPages.Account;

							break;

						case VeryFirstStartType.AccountAllowedButNotAvailable:
							ShowNoInternetConnectifity();
							return;

						case VeryFirstStartType.AccountNotAllowed:
							CurrentPage = WelcomeTabPages.ConvertProjectsSelection;

							break;

						case VeryFirstStartType.MigrationComplete:
							CurrentPage = WelcomeTabPages.MigrationComplete;

							break;

						case VeryFirstStartType.SkipWelcomeScreen:
							Close();
							return;
					}
					break;

				case WelcomeTabPages.Account:
					// The choice is made by comparing the stored tag string with each panel's Tag.
					// The first option starts the login and returns without changing the page.
					if (SelectedAccountButtonTag == accountButton1Panel.Tag.ToString())
					{
						AccountLogin();

						return;
					}
					else if (SelectedAccountButtonTag == accountButton2Panel.Tag.ToString())
					{
						try
						{
							// Opens the registration address built from the authority and two path
							// parts. The page moves to CreateAccount only if the start succeeds;
							// otherwise the error is shown and the Account page is displayed
							// again.
							var registerUrl = UrlBuilder.Combine(new[]
																								{
																									UrlConstants.Authority,
																									"identity",
																									"register?clientId=YOUR_CLIENT_ID"
																								});
							Process2.Start(registerUrl, "");
							CurrentPage = WelcomeTabPages.CreateAccount;
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
						// For any other choice, start types other than AccountNotAllowed lead to
						// SkipAccountLogin. Otherwise the start type is read again to choose
						// between the no-connectivity notice and the selection page.
						if (VeryFirstStartHelper.GetVeryFirstStartType() != VeryFirstStartType.AccountNotAllowed)
							CurrentPage = WelcomeTabPages.SkipAccountLogin;
						else
						{
							if (VeryFirstStartHelper.GetVeryFirstStartType() != VeryFirstStartType.AccountAllowedButNotAvailable)
							{
								ShowNoInternetConnectifity();
								return;
							}
							CurrentPage = WelcomeTabPages.ConvertProjectsSelection;
						}
					}
					break;

				case WelcomeTabPages.CreateAccount:
					// The ok panel's background color serves as the selection marker: Blue.Light
					// means the user chose the option that was created, so login follows.
					if (createAccountOkPanel.BackColor == ColorSchemes.Blue.Light)
					{
						AccountLogin();

						return;
					}

					else
						CurrentPage = WelcomeTabPages.ConvertProjectsSelection;
					break;

				case WelcomeTabPages.SkipAccountLogin:
					// With no legacy projects there is nothing to convert, so the selection page
					// is bypassed.
					if (!VeryFirstStartHelper.HasLegacyProjects)
					{
						CurrentPage = WelcomeTabPages.CEIP;
					}
					else
					{
						CurrentPage = WelcomeTabPages.ConvertProjectsSelection;
					}
					break;

				case WelcomeTabPages.ConvertProjects:
					// Rebuilds the jobs from both trees each time, SQLite entries first and then
					// cloud. Each node's Tag is read with as, so a node with another Tag type adds
					// a null project.
					_convertJobs = new List<Tuple<ProjectType, KnownProject>>();

					sqliteProjectsTree.Nodes.All.Select(node => ((UltraTreeNode)node).Tag as KnownProject).ForEach(kp => _convertJobs.Add(Tuple.Create(ProjectType.DesktopSQLite, kp)));
					cloudProjectsTree.Nodes.All.Select(node => ((UltraTreeNode)node).Tag as KnownProject).ForEach(kp => _convertJobs.Add(Tuple.Create(ProjectType.DesktopCloud, kp)));

					CurrentPage = WelcomeTabPages.CEIP;
					break;

				case WelcomeTabPages.ConvertProjectsSelection:
					// Cleared before the choice is read so that choosing again discards earlier
					// jobs. The individual and skip options leave it empty, and an unmatched tag
					// keeps the page unchanged so it is shown again.
					_convertJobs = new List<Tuple<ProjectType, KnownProject>>();
					if (SelectedConvertProjectsButtonTag == convertProjectsSelectionCloudButtonPanel.Tag.ToString())
					{
						LegacyProjects.ForEach((lp) => _convertJobs.Add(new Tuple<ProjectType, KnownProject>(ProjectType.DesktopCloud, lp)));
						CurrentPage = WelcomeTabPages.CEIP;
					}
					else if (SelectedConvertProjectsButtonTag == convertProjectsSelectionSqliteButtonPanel.Tag.ToString())
					{
						LegacyProjects.ForEach((lp) => _convertJobs.Add(new Tuple<ProjectType, KnownProject>(ProjectType.DesktopSQLite, lp))); 
						CurrentPage = WelcomeTabPages.CEIP;
					}
					else if (SelectedConvertProjectsButtonTag == convertProjectsSelectionIndividuelButtonPanel.Tag.ToString())
					{
						CurrentPage = WelcomeTabPages.ConvertProjects;
					}
					else if (SelectedConvertProjectsButtonTag == convertProjectsSelectionSkipButtonPanel.Tag.ToString())
					{
						Close();
						return;
					}
					break;

				case WelcomeTabPages.MigrationComplete:
					CurrentPage = WelcomeTabPages.Account;
					break;
				// With no page set yet, the wizard starts on Welcome.
				case null:
					CurrentPage = WelcomeTabPages.Welcome;

					break;
			}

			ShowCurrentPage();
		}

		/// <summary>
		/// Processes the jobs one at a time in list order. It returns the new KnownProject entries
		/// and a map from each source project to the exception it threw. Projects rejected by the
		/// checks below are only traced and appear in neither collection.
		/// </summary>
		private async Task<(IEnumerable<KnownProject> Converted, Dictionary<KnownProject, Exception> Failed)> RunConversionAsync(List<Tuple<ProjectType, KnownProject>> convertJobs, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			var converted = new List<KnownProject>();
			var failed = new Dictionary<KnownProject, Exception>();
			// With 3 jobs the step is 100 / 4 = 25, giving reports of 25, 50 and 75, so 100 is
			// never reported here. The position comes from IndexOf, and Tuple compares by its
			// items, so identical duplicate jobs report the first one's percentage.
			var progessStep = 100 / (convertJobs.Count + 1);
			foreach (var convertJob in convertJobs)
			{
				var projectType = convertJob.Item1;
				var kp = convertJob.Item2;

				// The source is opened as DesktopSQLite for both targets; projectType only picks
				// the branch below. Opening gets CancellationToken.None, so it cannot be
				// cancelled.
				var desktopConfiguration = await DesktopProjectConfiguration.OpenAsync(Program.Engine, ProjectType.DesktopSQLite, kp.ConnectionString, true, CancellationToken.None);
				var projectFileName = Path.GetFileNameWithoutExtension(kp.ConnectionString);

				progress.ReportSafe(string.Format(Strings.ConvertProjectProgressText, kp.Name), progessStep * ((convertJobs.IndexOf(convertJob)) + 1));
				
				// The checks run in this order and only the first failing one is traced. A null
				// IsNewerThanSupportedVersion counts the same as true.
				if (!desktopConfiguration.SQLiteProjectInfo.FileExists)
				{
					(kp.ConnectionString + ": FileNotExists").TrackTrace(SeverityLevel.Error);
				}
				else if (desktopConfiguration.SQLiteProjectInfo.HasInvalidMacFilePath)
				{
					(kp.ConnectionString + ": HasInvalidMacFilePath").TrackTrace(SeverityLevel.Error);
				}
				else if (!desktopConfiguration.SQLiteProjectInfo.Success)
				{
					(kp.ConnectionString + ": NotSuccess").TrackTrace(SeverityLevel.Error);
				}
				else if (desktopConfiguration.SQLiteProjectInfo.IsNewerThanSupportedVersion == null || desktopConfiguration.SQLiteProjectInfo.IsNewerThanSupportedVersion == true)
				{
					(kp.ConnectionString + ": IsNewerThanSupportedVersion").TrackTrace(SeverityLevel.Error);
				}
				else
				{
					if (projectType == ProjectType.DesktopSQLite)
					{
						"Convert project (Start)".TrackTrace(SeverityLevel.Information, ("ConnectionString", kp.ConnectionString));
						// CreateProjectFolders lays out the project folders under FolderPath and
						// returns the path of the project file the conversion writes to.
						var projectFolder = new DirectoryInfo(FolderPath);
						var projectFilePath = Program.Engine.Projects.CreateProjectFolders(projectFolder, projectFileName, false);
							try
							{
								await desktopConfiguration.SQLiteProjectInfo.ConvertToCurrentVersionAsync(Program.Engine, projectFilePath, progress, cancellationToken);

								"Convert project (End)".TrackTrace(SeverityLevel.Information, ("ConnectionString", kp.ConnectionString));
								converted.Add(new KnownProject(ProjectType.DesktopSQLite, projectFilePath));
							}
							catch (Exception ex)
							{
								// The failure is recorded, and the partly created project
								// directory is removed. An error during removal is only tracked,
								// so the loop moves on to the next job.
								ex.TrackException();
								failed.Add(kp, ex);

								try
								{
									var projectDir = Path.GetDirectoryName(projectFilePath);

									if (Directory.Exists(projectDir))
										Directory.Delete(projectDir, true);
								}
								catch (Exception ex2)
								{
									ex2.TrackException();
								}
							}
					}
					else if (projectType == ProjectType.DesktopCloud)
					{
						"Convert project (Start)".TrackTrace(SeverityLevel.Information, ("ConnectionString", kp.ConnectionString));
						// Path.GetTempFileName also creates an empty file in the temp folder; only
						// its name without extension is used here, as a fresh folder name under
						// the temp path.
						var projectFolder = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetTempFileName())));
						var projectFilePath = Program.Engine.Projects.CreateProjectFolders(projectFolder, projectFileName, false);
						
						try
						{
							//1. converting to SQLitePro
							await desktopConfiguration.SQLiteProjectInfo.ConvertToCurrentVersionAsync(Program.Engine, projectFilePath, null, cancellationToken);
							// This conversion gets no progress reporter. The copy is opened with
							// AddToKnownProjects false, so the temporary project is not added to
							// known projects.
							var project = await Program.Engine.Projects.OpenAsync(
									desktopConfiguration,
									new OpenProjectOptions { AddToKnownProjects = false },
									null,
									cancellationToken);

							//2. Upload to Cloud
							var uploadTask = project.CreateCloudCopyTask(new CreateCloudCopySettings
							{
								IncludeLinkedFiles = IncludeLinkedFilesType.All,
								ProjectName = kp.Name,
								Description = project.ProjectSettings?.Description ?? string.Empty,
								SaveReferenceCover = true
							});

							// The upload reports to the caller's progress object, and the cast
							// requires that object to be a Progress<PercentageAndTextProgressInfo>
							// instance.
							uploadTask.Progress = (Progress<PercentageAndTextProgressInfo>)progress;
							uploadTask.Start();
							await uploadTask.Task;

							// Only an upload that ran to completion yields a cloud KnownProject,
							// whose connection string is built from the upload's project key and
							// the legacy project's name.
							if (uploadTask.Task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
							{
								var csBuilder = new CloudCSBuilder();
								csBuilder.Key = uploadTask.ProjectKey;
								csBuilder.Name = kp.Name;
									
								converted.Add(new KnownProject(ProjectType.DesktopCloud, project.ProjectSettings.ColorSchemeIdentifier, csBuilder.ToString(), kp.Name));
							}
							else
							{
								"CreateCloudCopyTask failed".TrackTrace(SeverityLevel.Information);
							}

							//3) Delete temp folder to release resources
							projectFolder.Delete(true);
						}
						catch (Exception ex)
						{
							// The temporary folder is removed on failure too. The Exists check
							// covers a failure that happened before the folder was created or
							// after it was already deleted.
							ex.TrackException();
							failed.Add(kp, ex);

							try
							{
								if (projectFolder.Exists)
									projectFolder.Delete(true);
							}
							catch (Exception ex2)
							{
								ex2.TrackException();
							}
						}
					}
				}
			}

			// Converted holds the new projects, not the source ones, while Failed is keyed by the
			// source project.
			return (converted, failed);
		}
		#endregion
	}
}
