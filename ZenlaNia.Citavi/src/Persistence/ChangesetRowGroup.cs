/*
 * Represents a group key for changeset rows that share entity name, operation and updated property
 * list, with value equality and a matching hash code.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Persistence
{
	internal class ChangesetRowGroup : IEquatable<ChangesetRowGroup>
	{

		public String EntityName { get; set; }

		public DbOperation Operation { get; set; }

		public List<ICitaviPropertyDescriptorInternal> UpdatedProperties { get; set; }

		public override bool Equals( object obj ) => Equals( obj as ChangesetRowGroup );
		/// <summary>
		/// Groups are equal when their names match ordinally, their operations match, and their
		/// property lists are either both null or hold equal items in the same order.
		/// </summary>
		public bool Equals( ChangesetRowGroup other ) => other != null &&
			( StringComparer.Ordinal.Compare( EntityName, other.EntityName ) == 0 ) &&
				( Operation == other.Operation ) &&
				( ( ( UpdatedProperties == null ) && ( other.UpdatedProperties == null ) ) ||
					( ( UpdatedProperties != null ) && ( other.UpdatedProperties != null ) && ( UpdatedProperties.SequenceEqual( other.UpdatedProperties ) ) ) );

		public override int GetHashCode()
		{
			int entityHash = EntityName.GetHashCode();
			int operationHash = Operation.GetHashCode();
			int propertiesHash = 7;
			// Item hashes are sorted before they are combined, so lists that are equal in order
			// always hash alike; with item hashes 5 and 3 the result is (7*251+3)*251+5 = 441765,
			// and a null or empty list leaves 7.
			if( ( UpdatedProperties != null ) && ( UpdatedProperties.Any() ) )
				foreach( int hashCode in UpdatedProperties.Select( item => new { item, hashCode = item.GetHashCode() } ).OrderBy( entry => entry.hashCode ).Select( entry => entry.hashCode ) )
				{
					propertiesHash *= 251;
					propertiesHash += hashCode;
				}
			return entityHash + operationHash + propertiesHash;
		}
	}
}
