/*
 * Event data carrying the settings name passed by CitaviEngine.OnSettingsChanged.
 */
using System;
namespace ZenlaNia.Citavi
{
	public class SettingsEventArgs : EventArgs
	{
		#region Init

		public SettingsEventArgs(string name)
		{
			Name = name;
		}

		#endregion

		#region Properties

		public string Name { get; private set; }

		#endregion
	}
}
