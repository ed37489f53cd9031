using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// Defines a setup entity for Citavi.
	/// </summary>
	[DataContract]
	public class CitaviSetupInfo : CitaviResourceInfo
	{
		/// <summary>
		/// The download URL.
		/// </summary>
		/// <value>
		/// The download URL.
		/// </value>
		[DataMember]
		public string DownloadUrl { get; set; }

		/// <summary>
		/// Gets the information URL, which contains the release notes.
		/// </summary>
		/// <value>
		/// The information URL.
		/// </value>
		[DataMember]
		public string InfoUrl { get; set; }

		/// <summary>
		/// Gets the hash code of the installer (usually the MD5 hash checksum of the setup).
		/// </summary>
		/// <value>
		/// The hash code.
		/// </value>
		[DataMember]
		public string HashCode { get; set; }

		/// <summary>
		/// Gets or sets the type of the setup (needed for discriminator properties of downloads binaries).
		/// </summary>
		/// <value>
		/// The type of the setup.
		/// </value>
		public BuildType SetupType
		{
			// SetupType is backed by SetupTypeInt, which is always serialized, even when it is
			// zero.
			get => (BuildType)SetupTypeInt;
			set => SetupTypeInt = (int)value;
		}

		/// <summary>
		/// Gets the size of the file in bytes as a <see cref="long"/>.
		/// </summary>
		/// <value>
		/// The filesize in bytes as a <see cref="long"/>.
		/// </value>
		[DataMember]
		public long Size { get; set; }

		/// <summary>
		/// Gets or sets the integer value of the <see cref="SetupType"/> property.
		/// </summary>
		/// <value>
		/// The value as an <c>integer</c>.
		/// </value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DataMember(Name = "SetupType")]
		public int SetupTypeInt { get; set; }

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString()
		{
			// Text summary for display and logs. Id, DownloadUrl and HashCode are left out.
			var result = new StringBuilder();

			result.AppendFormat("Name: {0}\r\n", Name);
			result.AppendFormat("Version: {0}\r\n", Version);
			result.AppendFormat("InfoUrl: {0}\r\n", InfoUrl);
			result.AppendFormat("SetupType: {0}\r\n", SetupType);
			result.AppendFormat("Size: {0}\r\n", Size);
			return result.ToString();
		}
	}
}
