/*
 * Wraps one EquivalentCharactersPair for editing. Source and Destination are written straight
 * through to the wrapped pair, and Changed is raised only when the new value differs.
 */
using System;
using ZenlaNia.Citavi.Search;

namespace ZenlaNia.Citavi.Shell
{
	internal class EquivalentCharactersPairDisplayItem
	{
		internal event EventHandler Changed;
		/// <summary>
		/// Handlers run synchronously inside the setter. The display collection relays this event
		/// as ItemChanged.
		/// </summary>
		private void OnChanged(EventArgs e)
		{
			if (Changed != null)
			{
				Changed(this, e);
			}
		}

		private EquivalentCharactersPair _equivalentCharactersPair;

		internal EquivalentCharactersPairDisplayItem(EquivalentCharactersPair equivalentCharactersPair)
		{
			_equivalentCharactersPair = equivalentCharactersPair;
		}

		#region Properties

		public string Destination
		{
			get { return _equivalentCharactersPair.Destination; }
			set
			{
				// Ordinal comparison is case-sensitive, so changing "a" to "A" counts as a change
				// and raises Changed. Assigning an identical string, or null over null, does
				// nothing.
				if (string.CompareOrdinal(value, _equivalentCharactersPair.Destination) == 0)
					return;
				
				_equivalentCharactersPair.Destination = value;
				OnChanged(EventArgs.Empty);
			}
		}

		internal EquivalentCharactersPair EquivalentCharactersPair
		{
			get { return _equivalentCharactersPair; }
		}

		public string Source
		{
			get { return _equivalentCharactersPair.Source; }
			set
			{
				if (string.CompareOrdinal(value, _equivalentCharactersPair.Source) == 0)
					return;

				_equivalentCharactersPair.Source = value;
				OnChanged(EventArgs.Empty);
			}
		}

		#endregion
	}
}
