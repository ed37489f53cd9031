/*
 * Event data carrying the ConnectStatusInfo supplied at construction, exposed read-only through
 * StatusInfo.
 */
using System;
namespace ZenlaNia.Citavi
{
	public class ConnectEventArgs : EventArgs
	{
		#region Fields

		private ConnectStatusInfo _statusInfo;

		#endregion

		#region Init

		public ConnectEventArgs(ConnectStatusInfo statusInfo)
		{
			_statusInfo = statusInfo;
		}

		#endregion

		#region Properties

		public ConnectStatusInfo StatusInfo
		{
			get { return _statusInfo; }
		}

		#endregion
	}
}
