/*
 * Ordered list of ComboBoxHelper entries built on ReadOnlyCollectionBase, which exposes no public
 * editing, while these internal methods change InnerList directly. Entries are created from a
 * value and a text, found by linear scan and sorted by text.
 */
using System;
using System.Collections;

namespace ZenlaNia.Installer.Controls
{
	internal class ComboBoxHelperCollection : ReadOnlyCollectionBase
	{
		#region Constructors

		internal ComboBoxHelperCollection()
		{
		}

		#endregion
		#region Methods

		internal ComboBoxHelper Add(object value, string text)
		{
			return Insert(Count, value, text);
		}

		internal void Clear()
		{
			InnerList.Clear();
		}

		internal void CopyTo(Array array)
		{
			InnerList.CopyTo(array);
		}

		internal int IndexOf(ComboBoxHelper comboBoxHelper)
		{
			return InnerList.IndexOf(comboBoxHelper);
		}

		internal ComboBoxHelper Insert(int index, object value, string text)
		{
			var comboBoxHelper = new ComboBoxHelper(value, text);
			InnerList.Insert(index, comboBoxHelper);
			return comboBoxHelper;
		}

		internal void Remove(ComboBoxHelper comboBoxHelper)
		{
			InnerList.Remove(comboBoxHelper);
		}

		internal void RemoveAt(int index)
		{
			InnerList.RemoveAt(index);
		}

		internal void Sort()
		{
			InnerList.Sort(new ComboBoxHelperComparer());
		}

		/// <summary>
		/// Returns the first entry whose Text equals text ordinally and case-sensitively. A string
		/// argument binds to this overload, so cast to object to search by Value.
		/// </summary>
		internal bool TryGetComboBoxHelper(string text, out ComboBoxHelper comboBoxHelper)
		{
			foreach (ComboBoxHelper comboBoxHelperInnerList in this)
			{
				if (comboBoxHelperInnerList.Text.Equals(text))
				{
					comboBoxHelper = comboBoxHelperInnerList;
					return true;
				}
			}

			comboBoxHelper = null;
			return false;
		}

		internal bool TryGetComboBoxHelper(object value, out ComboBoxHelper comboBoxHelper)
		{
			foreach (ComboBoxHelper comboBoxHelperInnerList in this)
			{
				// Uses the stored value's own Equals, so boxed numbers match only the same type:
				// an int 1 does not equal a long 1.
				if (comboBoxHelperInnerList.Value.Equals(value))
				{
					comboBoxHelper = comboBoxHelperInnerList;
					return true;
				}
			}

			comboBoxHelper = null;
			return false;
		}

		#endregion
		#region Properties

		internal ComboBoxHelper this[int index]
		{
			get { return (ComboBoxHelper)InnerList[index]; }
		}

		#endregion
	}
}
