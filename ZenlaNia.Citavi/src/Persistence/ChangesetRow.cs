/*
 * Holds one changed entity row: its entity name, id, database operation and the descriptors of the
 * properties it updated.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ZenlaNia.Citavi.Persistence
{
	internal class ChangesetRow
	{

		public String EntityName { get; set; }

		public Guid Id { get; set; }

		List<ICitaviPropertyDescriptorInternal> _updatedProperties;
		/// <summary>
		/// The list is created on first read if it was never set, so readers never see null unless
		/// null is assigned through the setter.
		/// </summary>
		public List<ICitaviPropertyDescriptorInternal> UpdatedProperties { get => LazyInitializer.EnsureInitialized( ref _updatedProperties ); set => _updatedProperties = value; }

		public DbOperation Operation { get; set; }
	}
}
