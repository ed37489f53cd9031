using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// Profiles used as the ISBN fallback during data exchange.
	/// </summary>
	[DataContract]
	public class DataExchangeSettingsInfo
	{
		/// <summary>
		/// Gets the Ids of the profiles used as ISBN fallback.
		/// </summary>
		[DataMember]
		public IEnumerable<Guid> IsbnFallback { get; set; }
	}
}
