/*
 * Holds one mail recipient as a name and an address. The constructor and both setters trim their
 * input and store null as an empty string, so neither property ever returns null or padded text.
 */
using System;

namespace ZenlaNia.Installer.Management
{
	public class Recipient
	{
		#region Properties

		private string _address = String.Empty;

		private string _name = String.Empty;

		#endregion Properties

		#region Constructors

		public Recipient() { }

		/// <summary>
		/// Either argument may be null. For example, (null, " a ") is stored as name "" and address
		/// "a".
		/// </summary>
		public Recipient(string name, string address)
		{
			if (name == null)
				name = String.Empty;

			if (address == null)
				address = String.Empty;
			_name = name.Trim();
			_address = address.Trim();
		}

		#endregion Constructors

		#region Methods

		public string Address
		{
			get
			{
				return _address;
			}
			set
			{
				if (value == null)
					value = String.Empty;
				value = value.Trim();

				if (value != _address)
					_address = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (value == null)
					value = String.Empty;
				value = value.Trim();

				if (value != _name)
					_name = value;
			}
		}

		#endregion Methods
	}
}
