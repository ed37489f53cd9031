using System;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// The base class that represents the DTO for multiple Citavi resources.
	/// </summary>
	[DataContract]
	public abstract class CitaviResourceInfo
	{
		/// <summary>
		/// Contains the backing store for the <see cref="VersionResolved"/> property.
		/// </summary>
		private Version _versionResolved;

		/// <summary>
		/// Gets or sets the name of the resource.
		/// </summary>
		/// <value>
		/// The name of the element.
		/// </value>
		[DataMember(EmitDefaultValue = false)]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the unique base64 encoded ID of the resource.
		/// </summary>
		/// <value>
		/// The ID of the element.
		/// </value>
		[DataMember(EmitDefaultValue = false)]
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the resource version that belongs to the manifest.
		/// </summary>
		/// <remarks>
		/// All version values must be greater than "0" to mark a resource valid, otherwise it won't be installable/upgradable.
		/// </remarks>
		/// <value>
		/// The version as integer.
		/// </value>
		[DataMember(EmitDefaultValue = false)]
		public int Version { get; set; }

		/// <summary>
		/// Gets the unique resource's version number.
		/// </summary>
		public Version VersionResolved
		{
			// Converted once and cached. A cached value equal to default(Version) is converted
			// again on the next read.
			get
			{
				if (_versionResolved == default(Version))
					_versionResolved = VersionConverter.ConvertIntegerToVersion(Version);

				return _versionResolved;
			}
		}

		/// <summary>
		/// Returns the resource's name.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </returns>
		public override string ToString() => Name;
	}
}
