using System;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The SMTP settings a backup report is sent with.
	/// </summary>
	[Serializable]
	public class EmailProvider
	{
		#region Properties

		public string Host { get; set; }

		public int Port { get; set; } = 25;

		public bool EnableSSL { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }

		/// <summary>
		/// The receivers, separated by ";" or ",".
		/// </summary>
		public string Targets { get; set; }

		/// <summary>
		/// When set, mails are written as .eml files into this folder instead of being sent to Host.
		/// </summary>
		public string PickupDirectory { get; set; }

		#endregion

		#region Methods

		public EmailProvider Clone()
		{
			return (EmailProvider)MemberwiseClone();
		}

		#endregion
	}
}
