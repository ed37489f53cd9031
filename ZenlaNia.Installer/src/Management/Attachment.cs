/*
 * Holds a single attachment file name. Every value passed to the constructor or the setter is
 * trimmed, and null is stored as an empty string.
 */
using System;

namespace ZenlaNia.Installer.Management
{
	public class Attachment
	{
		#region Properties

		private string _fileName = String.Empty;

		#endregion Properties

		#region Constructors

		public Attachment() { }

		public Attachment(string fileName)
		{
			if (fileName == null)
				fileName = String.Empty;
			_fileName = fileName.Trim();
		}

		#endregion Constructors

		#region Methods

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				if (value == null)
					value = String.Empty;
				value = value.Trim();

				if (value != _fileName)
					_fileName = value;
			}
		}

		#endregion Methods
	}
}
