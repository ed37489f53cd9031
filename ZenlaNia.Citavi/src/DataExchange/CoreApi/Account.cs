using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange.CoreApi
{
	/// <summary>
	/// Describes one user who has access to a couple of user entitlements
	/// </summary>
	public class Account
	{
		/// <summary>
		/// Gets or sets the account id.
		/// </summary>
		/// <value>
		/// The id.
		/// </value>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the account name.
		/// </summary>
		/// <value>
		/// The account name.
		/// </value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the entitlement users.
		/// </summary>
		/// <value>
		/// The entitlement users.
		/// </value>
		public List<EntitlementUser> EntitlementUsers { get; set; }
	}
}
