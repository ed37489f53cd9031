using System;
using System.Collections.Generic;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// An ordered list of text units that together make up formatted output.
	/// </summary>
	public class TextUnitCollection : List<ITextUnit>
	{
		#region Properties

		private bool _isSuppressed;
		internal bool IsSuppressed
		{
			get { return _isSuppressed; }
			set
			{
				if (value == _isSuppressed)
					return;
				_isSuppressed = value;
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// 	<para>Initializes a new instance of the <see cref="TextUnitCollection"/> class that is empty and has the default initial capacity.</para>
		/// </summary>
		public TextUnitCollection() : base() { }
		/// <summary>
		/// 	<para>Initializes a new instance of the <see cref="TextUnitCollection"/> class that is empty and has the specified initial capacity.</para>
		/// </summary>
		/// <param name="capacity">The number of elements that the new list can initially store.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="capacity"/> is less than 0.</exception>
		public TextUnitCollection(int capacity) : base(capacity) { }
		/// <summary>
		/// 	<para>Initializes a new instance of the <see cref="TextUnitCollection"/> class that contains elements copied from the specified collection and has sufficient capacity to accommodate the number of elements copied.</para>
		/// </summary>
		/// <param name="collection"> The collection whose elements are copied to the new list.</param>
		/// <exception cref="ArgumentNullException"><paramref name="collection"/> is null.</exception>
		public TextUnitCollection(IEnumerable<ITextUnit> collection) : base(collection) { }

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Clones each unit through its own Clone, so the new list gets new wrapper objects, and
		/// the capacity is preset to the current count.
		/// </summary>
		public TextUnitCollection CloneTextUnits()
		{
			var clone = new TextUnitCollection(Count);
			foreach (var textUnitClone in this)
				clone.Add(textUnitClone.Clone());
			return clone;
		}

		/// <summary>
		/// 	<para>Returns a string that represents the current object.</para>
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// Joins only the unit texts, with no separator and no formatting.
			var sb = new StringBuilder();
			foreach (var textUnit in this)
				sb.Append(textUnit.Text);
			return sb.ToString();
		}

		#endregion Methods
	}
}
