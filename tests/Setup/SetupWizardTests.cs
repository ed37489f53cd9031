/*
 * Drives the setup wizard's page view models without showing them. CreatePages gives all pages one
 * shared SetupParameters object, and its two flags decide which pages NextPage and PreviousPage
 * reach. Verify on a page checks that page's part of the parameters and throws on bad input.
 * SqlSetupParametersViewModel also picks the licence file from a temporary setup folder.
 */
using System;
using System.IO;
using Xunit;
using ZenlaNia.Citavi.DbServer.Setup;

namespace ZenlaNia.Tests.Setup
{
	public class SetupWizardTests
	{
		// The pages in the wizard's order, as MainViewModel puts them together.
		static SetupPageCollection CreatePages(bool installSqlServer, bool configureFirewall)
		{
			// With installSqlServer the welcome page leads on to the SQL setup page; with only
			// configureFirewall it skips ahead to index 3; with neither there is no next page.
			var parameters = new SetupParameters { IsSetupInstallationAllowed = installSqlServer, IsFirewallConfigServiceAllowed = configureFirewall };
			return new SetupPageCollection
			{
				new WelcomeViewModel(parameters),
				new SqlSetupParametersViewModel(parameters),
				new LicenceViewModel(parameters),
				new SetupParametersViewModel(parameters),
				new SetupProcessViewModel(parameters),
				new SetupSummaryViewModel(parameters),
			};
		}

		[Fact]
		public void InstallationWalksThePagesInOrder()
		{
			var pages = CreatePages(true, true);

			Assert.False(pages[0].IsPreviousPageEnabled);
			Assert.IsType<SqlSetupParametersViewModel>(pages[0].NextPage());
			// No setup file chosen yet: the page is not complete.
			Assert.False(pages[1].IsCompleted);
			Assert.IsType<WelcomeViewModel>(pages[1].PreviousPage());
			Assert.IsType<LicenceViewModel>(pages[1].NextPage());
		}

		[Fact]
		public void FirewallOnlySkipsToTheSetupParametersAndBack()
		{
			var pages = CreatePages(false, true);

			var setupParameters = pages[0].NextPage();
			Assert.IsType<SetupParametersViewModel>(setupParameters);
			Assert.IsType<WelcomeViewModel>(setupParameters.PreviousPage());
		}

		[Fact]
		public void NothingChosenLeavesNoNextStep()
		{
			var pages = CreatePages(false, false);

			Assert.False(pages[0].IsCompleted);
			Assert.Null(pages[0].NextPage());
		}

		[Fact]
		public void InstanceNameIsVerified()
		{
			// Index 3 is SetupParametersViewModel in the order above.
			var page = (SetupParametersViewModel)CreatePages(false, true)[3];

			page.Parameters.InstanceName = "1st instance";
			// A rejected name appears in the exception's message, and the second name passes
			// without throwing.
			Assert.Contains("1st instance", Assert.ThrowsAny<Exception>(() => page.Verify()).Message);

			page.Parameters.InstanceName = "Citavi_2";
			page.Verify();
		}

		[Fact]
		public void SqlSetupFolderPrefersTheExpressLicenceTerms()
		{
			var folder = Path.Combine(Path.GetTempPath(), "sqlsetup-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "1033"));
			File.WriteAllText(Path.Combine(folder, "Setup.exe"), string.Empty);
			var parameters = new SetupParameters { SetupFile = Path.Combine(folder, "Setup.exe"), SetupDirectory = folder };
			var page = new SqlSetupParametersViewModel(parameters);

			// With no licence file in the 1033 subfolder, Verify throws FileNotFoundException.
			Assert.Throws<FileNotFoundException>(() => page.Verify());

			File.WriteAllText(Path.Combine(folder, "1033", "license.rtf"), "{\\rtf1 }");
			File.WriteAllText(Path.Combine(folder, "1033", "License_Expr.rtf"), "{\\rtf1 }");
			page.Verify();
			// With both license.rtf and License_Expr.rtf present, Verify stores the Express file
			// in LicenceTermsFile.
			Assert.EndsWith("License_Expr.rtf", parameters.LicenceTermsFile);
			Directory.Delete(folder, true);
		}
	}
}
