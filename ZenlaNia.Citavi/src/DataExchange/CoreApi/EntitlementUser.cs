using System;

namespace ZenlaNia.Citavi.DataExchange.CoreApi
{
	/// <summary>
	/// Describes a user of an organization who has a valid user entitlement
	/// </summary>		
	public class EntitlementUser
	{
		/// <summary>
		/// Gets or sets the product id.
		/// </summary>
		/// <value>
		/// The product id.
		/// </value>
		public int ProductId { get; set; }

		/// <summary>
		/// Gets or sets the product tier code.
		/// </summary>
		/// <value>
		/// The product tier code.
		/// </value>
		public string productTierCode { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the start date.
		/// </summary>
		/// <value>
		/// The start date.
		/// </value>
		public DateTime? StartDate { get; set; }

		/// <summary>
		/// Gets or sets the end date.
		/// </summary>
		/// <value>
		/// The end date.
		/// </value>
		public DateTime? EndDate { get; set; }
	}
}
