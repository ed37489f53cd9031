using System;
using System.IO;
using Xunit;
using ZenlaNia.Citavi.DbServer.Setup;

namespace ZenlaNia.Tests.Setup
{
	public class SetupWizardTests
	{
		static MainViewModel StartWizard(bool installSqlServer, bool configureFirewall)
		{
			var wizard = new MainViewModel();
			wizard.Initialize();
			wizard.CurrentPage.Parameters.IsSetupInstallationAllowed = installSqlServer;
			wizard.CurrentPage.Parameters.IsFirewallConfigServiceAllowed = configureFirewall;
			return wizard;
		}

		[Fact]
		public void InstallationWalksThePagesInOrder()
		{
			var wizard = StartWizard(true, true);
			Assert.IsType<WelcomeViewModel>(wizard.CurrentPage);
			Assert.False(wizard.PreviousCommand.CanExecute(null));

			wizard.NextCommand.Execute(null);
			Assert.IsType<SqlSetupParametersViewModel>(wizard.CurrentPage);
			// No setup file chosen yet: the page is not complete and Next is not offered.
			Assert.False(wizard.NextCommand.CanExecute(null));

			wizard.PreviousCommand.Execute(null);
			Assert.IsType<WelcomeViewModel>(wizard.CurrentPage);
		}

		[Fact]
		public void FirewallOnlySkipsToTheSetupParametersAndBack()
		{
			var wizard = StartWizard(false, true);

			wizard.NextCommand.Execute(null);
			Assert.IsType<SetupParametersViewModel>(wizard.CurrentPage);

			wizard.PreviousCommand.Execute(null);
			Assert.IsType<WelcomeViewModel>(wizard.CurrentPage);
		}

		[Fact]
		public void NothingChosenLeavesNoNextStep()
		{
			var wizard = StartWizard(false, false);
			Assert.False(wizard.CurrentPage.IsCompleted);
			Assert.False(wizard.NextCommand.CanExecute(null));
		}

		[Fact]
		public void InvalidInstanceNameKeepsTheWizardOnItsPage()
		{
			var wizard = StartWizard(false, true);
			wizard.NextCommand.Execute(null);
			string message = null;
			wizard.RequestNotify += (sender, args) => message = args.Message;

			wizard.CurrentPage.Parameters.InstanceName = "1st instance";
			wizard.NextCommand.Execute(null);

			Assert.IsType<SetupParametersViewModel>(wizard.CurrentPage);
			Assert.Contains("1st instance", message);
		}

		[Fact]
		public void SqlSetupFolderPrefersTheExpressLicenceTerms()
		{
			var folder = Path.Combine(Path.GetTempPath(), "sqlsetup-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "1033"));
			File.WriteAllText(Path.Combine(folder, "Setup.exe"), string.Empty);
			var parameters = new SetupParameters { SetupFile = Path.Combine(folder, "Setup.exe"), SetupDirectory = folder };
			var page = new SqlSetupParametersViewModel(parameters);

			Assert.Throws<FileNotFoundException>(() => page.Verify());

			File.WriteAllText(Path.Combine(folder, "1033", "license.rtf"), "{\\rtf1 }");
			File.WriteAllText(Path.Combine(folder, "1033", "License_Expr.rtf"), "{\\rtf1 }");
			page.Verify();
			Assert.EndsWith("License_Expr.rtf", parameters.LicenceTermsFile);
			Directory.Delete(folder, true);
		}
	}
}
