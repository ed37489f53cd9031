using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// The fields a macro reports, in document order.
	/// </summary>
	public class WordFieldCollection
	{
		#region Properties

		public int Count
		{
			get { return InnerList.Count; }
		}

		public List<WordField> InnerList { get; } = new List<WordField>();

		#endregion

		#region Methods

		public void Add(WordField field)
		{
			InnerList.Add(field);
		}

		public WordField GetFieldAtIndex(int index)
		{
			return InnerList[index];
		}

		/// <summary>
		/// Removes every field that matches; returns how many were removed.
		/// </summary>
		public int Remove(Predicate<WordField> match)
		{
			return InnerList.RemoveAll(match);
		}

		#endregion
	}
}
