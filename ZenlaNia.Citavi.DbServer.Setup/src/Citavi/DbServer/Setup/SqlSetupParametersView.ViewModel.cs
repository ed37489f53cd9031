/*
 * Page view model for choosing the SQL Server Express setup executable. The command opens a file
 * dialog and writes the chosen file and its folder into the shared SetupParameters. IsCompleted
 * checks that both values are usable. Verify then confirms the file exists and searches the setup
 * folder tree for the licence terms RTF, which it stores in LicenceTermsFile; it throws when
 * either the file or the licence is missing.
 */
using Microsoft.Win32;
using ZenlaNia.Resources;
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	public class SqlSetupParametersViewModel : PageViewModelBase
	{
		private ICommand _chooseSqlSetupDirectoryCommand;
		#region Constructors
		public SqlSetupParametersViewModel(SetupParameters parameters) : base(parameters)
		{

		}
		#endregion
		#region Commands
		public ICommand ChooseSqlSetupDirectoryCommand
		{
			get
			{
				// The RelayCommand is created on first read and the same instance is returned
				// afterwards.
				return _chooseSqlSetupDirectoryCommand ?? (_chooseSqlSetupDirectoryCommand = new RelayCommand(ChooseSqlSetupDirectoryCommand_Execute));
			}
		}

		private void ChooseSqlSetupDirectoryCommand_Execute(object sender)
		{

			// The filter lists only files named Setup.exe.
			var fileDialog = new OpenFileDialog
			{
				Filter = "SQL Server Express Setup|Setup.exe"
			};

			// ShowDialog returns a nullable bool; only true updates the parameters, so cancelling
			// leaves the earlier choice in place.
			if (fileDialog.ShowDialog() == true)
			{
				Parameters.SetupFile = fileDialog.FileName;
				Parameters.SetupDirectory = Path.GetDirectoryName(fileDialog.FileName);
			}
		}



		#endregion
		#region Properties
		public override bool IsCompleted
		{
			get
			{
				// Only a non-empty file name and an existing folder are required here; whether the
				// file itself exists is checked in Verify.
				return (string.IsNullOrEmpty(Parameters.SetupFile) == false && Directory.Exists(Parameters.SetupDirectory) == true);
			}
		}
		#endregion
		#region Methodes
		public override void Verify()
		{
			if (File.Exists(Parameters.SetupFile) == false)
			{
				throw new DirectoryNotFoundException(DbServerManager.DbServerManager_Setup_SetupPathNotFound);
			}

			// All subfolders of the setup directory are searched, not just the top level.
			string[] files = Directory.GetFiles(Parameters.SetupDirectory, "*.rtf", SearchOption.AllDirectories);

			// license_expr.rtf takes precedence over license.rtf, and the first match in GetFiles
			// order is used.
			if (files.Any((file) => file.EndsWith("license_expr.rtf", StringComparison.OrdinalIgnoreCase)))
			{
				Parameters.LicenceTermsFile = files.FirstOrDefault((file) => file.EndsWith("license_expr.rtf", StringComparison.OrdinalIgnoreCase));
			}
			else if (files.Any((file) => file.EndsWith("license.rtf", StringComparison.OrdinalIgnoreCase)))
			{
				Parameters.LicenceTermsFile = files.FirstOrDefault((file) => file.EndsWith("license.rtf", StringComparison.OrdinalIgnoreCase));
			}
			else
			{
				throw new System.IO.FileNotFoundException(DbServerManager.DbServerManager_Setup_LicencePathNotFound);
			}
		}

		#endregion
	}
}
