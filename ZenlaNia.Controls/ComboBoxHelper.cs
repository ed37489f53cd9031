/*
 * Stores display items, each pairing an arbitrary value with text, in a list that only Add and
 * Insert fill, so every entry is a ComboBoxHelper created here. Items can be found by predicate,
 * text or value, removed, and sorted by text through ComboBoxHelperComparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenlaNia.Controls
{
	public class ComboBoxHelper
	{
		public ComboBoxHelper(object value, string text)
		{
			Value = value;
			Text = text;
		}

		string _text = string.Empty;

		public string Text
		{
			get { return _text; }
			// A null text becomes empty, so ToString and the text lookups below never see null.
			set { _text = value ?? string.Empty; }
		}

		public object Value { get; set; }

		public override string ToString()
		{
			return _text;
		}
	}

	/// <summary>Orders <see cref="ComboBoxHelper"/>s by their text, culture-sensitively.</summary>
	public class ComboBoxHelperComparer : IComparer, IComparer<ComboBoxHelper>
	{
		public int Compare(object x, object y)
		{
			return Compare(x as ComboBoxHelper, y as ComboBoxHelper);
		}

		public int Compare(ComboBoxHelper x, ComboBoxHelper y)
		{
			// A null argument compares equal to anything, and so does a non-helper argument passed
			// through the object overload.
			if (x == null || y == null) return 0;
			return string.Compare(x.Text, y.Text, StringComparison.CurrentCulture);
		}
	}

	/// <summary>List of <see cref="ComboBoxHelper"/>s. Items are created by Add and Insert.</summary>
	public class ComboBoxHelperCollection : ReadOnlyCollectionBase, IEnumerable<ComboBoxHelper>
	{
		/// <summary>The first helper that matches, or null.</summary>
		public ComboBoxHelper Find(Predicate<ComboBoxHelper> match)
		{
			foreach (ComboBoxHelper helper in InnerList)
				if (match(helper)) return helper;
			return null;
		}

		public ComboBoxHelper Add(object value, string text)
		{
			// Inserting at Count appends; Insert throws ArgumentOutOfRangeException for an index
			// outside 0..Count.
			return Insert(Count, value, text);
		}

		public void Clear()
		{
			InnerList.Clear();
		}

		public int IndexOf(ComboBoxHelper comboBoxHelper)
		{
			return InnerList.IndexOf(comboBoxHelper);
		}

		public ComboBoxHelper Insert(int index, object value, string text)
		{
			var comboBoxHelper = new ComboBoxHelper(value, text);
			InnerList.Insert(index, comboBoxHelper);
			return comboBoxHelper;
		}

		public void Remove(ComboBoxHelper comboBoxHelper)
		{
			InnerList.Remove(comboBoxHelper);
		}

		public void RemoveAt(int index)
		{
			InnerList.RemoveAt(index);
		}

		/// <summary>Removes every helper that matches; returns how many were removed.</summary>
		public int RemoveAll(Predicate<ComboBoxHelper> match)
		{
			int count = 0;
			// Runs backwards so each removal shifts only items already visited: for A, B, C with A
			// and C matching, i=2 removes C, i=1 keeps B, i=0 removes A, and 2 is returned.
			for (int i = InnerList.Count - 1; i >= 0; i--)
			{
				if (!match((ComboBoxHelper)InnerList[i])) continue;
				InnerList.RemoveAt(i);
				count++;
			}
			return count;
		}

		public void Sort()
		{
			InnerList.Sort(new ComboBoxHelperComparer());
		}

		/// <summary>The first item whose text equals <paramref name="text"/> (ordinal, case-sensitive).</summary>
		public bool TryGetComboBoxHelper(string text, out ComboBoxHelper comboBoxHelper)
		{
			foreach (ComboBoxHelper item in InnerList)
			{
				// Ordinal comparison; a null text matches nothing, since item texts are never
				// null.
				if (item.Text.Equals(text))
				{
					comboBoxHelper = item;
					return true;
				}
			}
			comboBoxHelper = null;
			return false;
		}

		/// <summary>The first item whose value equals <paramref name="value"/>.</summary>
		public bool TryGetComboBoxHelper(object value, out ComboBoxHelper comboBoxHelper)
		{
			foreach (ComboBoxHelper item in InnerList)
			{
				// The static Equals lets a null value match an item whose Value is null.
				if (Equals(item.Value, value))
				{
					comboBoxHelper = item;
					return true;
				}
			}
			comboBoxHelper = null;
			return false;
		}

		public ComboBoxHelper this[int index]
		{
			get { return (ComboBoxHelper)InnerList[index]; }
		}

		/// <summary>
		/// Typed enumeration, so LINQ and foreach see ComboBoxHelper without casting.
		/// </summary>
		IEnumerator<ComboBoxHelper> IEnumerable<ComboBoxHelper>.GetEnumerator()
		{
			foreach (ComboBoxHelper item in InnerList) yield return item;
		}
	}
}
