using System;
using ZenlaNia.Citavi.DbServer.Management;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	/// <summary>
	/// Page for the instance name. It counts as complete once the name is non-empty. Verify throws
	/// with the parser's message when the name is invalid.
	/// </summary>
	public class SetupParametersViewModel : PageViewModelBase
	{
		#region Constructors
		public SetupParametersViewModel(SetupParameters parameters) : base(parameters)
		{

		}
		#endregion
		#region Properties
		public override bool IsCompleted
		{
			get { return (string.IsNullOrEmpty(Parameters.InstanceName) == false); }
		}
		#endregion
		#region Methodes

		public override PageViewModelBase PreviousPage()
		{
			//Skip the sqlsetup setup, when it isn`t is needed
			if (Parameters.IsSetupInstallationAllowed == false)
			{
				return SetupPages[SetupPages.IndexOf(typeof(WelcomeViewModel))];
			}
			return base.PreviousPage();
		}
		internal override void StartProcess()
		{
			if (Parameters.IsSetupInstallationAllowed)
			{
				// The default name is set again each time the page is entered while installation
				// is selected.
				Parameters.InstanceName = "CitaviServer";
			}

		}
		public override void Verify()
		{
			string errorMessage;
			// First we have to check if the name for the instance is valid
			if (SqlNameParser.IsValidInstanceName(this.Parameters.InstanceName, out errorMessage))
			{
				return;
			}
			else
			{
				throw new Exception(errorMessage);
			}
		}
		#endregion
	}
}
