/*
 * Data-contract shape of a resource manifest; members given a Name use that snake_case JSON key,
 * the rest use the property name.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	[DataContract]
	public abstract class CitaviResourceManifest
	{
		#region Properties

		[DataMember(Name = "manifest_version")]
		public int ManifestVersion { get; set; }

		[DataMember(Name = "citavi_min_version")]
		public Version CitaviMinVersion { get; set; }

		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Localized texts sit beside the plain Description and Name, each in a string-to-string
		/// dictionary.
		/// </summary>
		[DataMember(Name = "description_localized")]
		public Dictionary<string, string> DescriptionLocalized { get; set; }

		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public string Name { get; set; }
		
		[DataMember(Name = "name_localized")]
		public Dictionary<string, string> NameLocalized { get; set; }

		[DataMember]
		public Version Version { get; set; }

		#endregion
	}
}
