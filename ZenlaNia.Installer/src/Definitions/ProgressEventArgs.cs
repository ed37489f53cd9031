using System;

namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// One progress report. ProgressPanel reads ProgressType by reflection, so it stays a public
	/// property.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		#region Constructors

		/// <summary>
		/// value is what the step is about: the reporting installer, an item count or an item
		/// description, or null.
		/// </summary>
		public ProgressEventArgs(object value, ProgressType progressType)
		{
			_value = value;
			_progressType = progressType;
		}

		#endregion

		#region Properties

		public ProgressType ProgressType
		{
			get
			{
				return _progressType;
			}
		}

		public object Value
		{
			get
			{
				return _value;
			}
		}

		#endregion

		#region Fields

		private ProgressType _progressType;
		private object _value;

		#endregion
	}

	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
