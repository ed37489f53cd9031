/*
 * Holds pairs of strings that search treats as equivalent, and a list of such pairs. Each pair has
 * a non-empty Destination and a Source, and equality ignores which string fills which role. The
 * collection creates pairs through its own Insert. It finds pairs by exact ordinal match on either
 * side and lists distinct destinations, longest first.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Search
{
	public class EquivalentCharactersPair
	{
		#region Properties

		public string Destination
		{
			get
			{
				return _destination;
			}
			set
			{
				// Both setters reject null or empty, but the constructor checks only destination,
				// so Source can start out null or empty.
				if (String.IsNullOrEmpty(value))
					throw new ArgumentNullException();

				if (String.CompareOrdinal(value, _destination) != 0)
					_destination = value;
			}
		}

		public string Source
		{
			get
			{
				return _source;
			}
			set
			{
				if (String.IsNullOrEmpty(value))
					throw new ArgumentNullException();

				if (String.CompareOrdinal(value, _source) != 0)
					_source = value;
			}
		}

		#endregion

		#region Constructors

		public EquivalentCharactersPair(string source, string destination)
		{
			if (String.IsNullOrEmpty(destination))
				throw new ArgumentNullException("destination", "Destination must not be null or empty.");

			_source = source;
			_destination = destination;
		}

		#endregion

		#region Fields

		string _destination;
		string _source;

		#endregion

		#region Methods

		public override bool Equals(object obj)
		{
			if (obj is EquivalentCharactersPair)
			{
				EquivalentCharactersPair pair = (EquivalentCharactersPair)obj;
				// Equality is symmetric in the two roles, so ("ae","a") equals ("a","ae"); == on
				// strings compares ordinally.
				return
					((Source == pair.Source) && (Destination == pair.Destination)) ||
					((Source == pair.Destination) && (Destination == pair.Source));
			}
			return false;
		}

		public override int GetHashCode()
		{
			// XOR does not depend on order, which matches Equals: swapped pairs give the same
			// hash. A null side counts as 0.
			return (Source == null ? 0 : Source.GetHashCode()) ^ (Destination == null ? 0 : Destination.GetHashCode());
		}

		public override string ToString()
		{
			// Destination fills the first format slot and Source the second.
			return String.Format(Strings.EquivalentCharactersPair_ToString, Destination, Source);
		}

		#endregion
	}

	public class EquivalentCharactersPairCollection : Collection<EquivalentCharactersPair>
	{
		#region Constructors

		public EquivalentCharactersPairCollection()
		{ }

		#endregion

		#region Methods

		/// <summary>
		/// Appends by inserting at Count, so every pair added by strings goes through Insert below.
		/// </summary>
		public EquivalentCharactersPair Add(string source, string destination)
		{
			return Insert(Count, source, destination);
		}

		public List<string> GetDestinations()
		{
			List<string> destinations = new List<string>();

			foreach (EquivalentCharactersPair pair in this)
				if (!destinations.Contains(pair.Destination))
					destinations.Add(pair.Destination);

			// Negating the length comparison sorts longest first, so "sch","s","ss" becomes
			// "sch","ss","s". List.Sort does not fix the order among equal lengths.
			destinations.Sort((x, y) => { return x.Length.CompareTo(y.Length) * -1; });

			return destinations;
		}

		public EquivalentCharactersPairCollection GetPairsByDestination(string destination)
		{
			EquivalentCharactersPairCollection equivalentCharactersPairs = new EquivalentCharactersPairCollection();

			// The result holds the same pair objects, not copies, so editing one also changes it
			// in this collection.
			foreach (EquivalentCharactersPair pair in this)
				if (String.CompareOrdinal(destination, pair.Destination) == 0)
					equivalentCharactersPairs.Add(pair);

			return equivalentCharactersPairs;
		}

		public EquivalentCharactersPairCollection GetPairsBySource(string source)
		{
			EquivalentCharactersPairCollection equivalentCharactersPairs = new EquivalentCharactersPairCollection();

			foreach (EquivalentCharactersPair pair in this)
				if (String.CompareOrdinal(source, pair.Source) == 0)
					equivalentCharactersPairs.Add(pair);

			return equivalentCharactersPairs;
		}

		public EquivalentCharactersPair Insert(int index, string source, string destination)
		{
			EquivalentCharactersPair pair = new EquivalentCharactersPair(source, destination);
			base.Insert(index, pair);
			return pair;
		}

		/// <summary>
		/// Unlike Equals, this match is directional: source must equal Source and destination must
		/// equal Destination. The first match in list order is returned.
		/// </summary>
		public bool TryGetEquivalentCharactersPair(string source, string destination, out EquivalentCharactersPair value)
		{
			foreach (EquivalentCharactersPair pair in this)
				if (String.CompareOrdinal(source, pair.Source) == 0 && String.CompareOrdinal(destination, pair.Destination) == 0)
				{
					value = pair;
					return true;
				}

			value = null;
			return false;
		}

		#endregion
	}
}
