/*
 * Typed list of Recipient items over ReadOnlyCollectionBase's InnerList. Like
 * AttachmentCollection, it exposes add, insert and remove methods. Index arguments are passed
 * straight to InnerList.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenlaNia.Installer.Management
{
	public class RecipientCollection : ReadOnlyCollectionBase
	{
		#region Constructors

		public RecipientCollection() { }

		#endregion Constructors

		#region Indexers

		public Recipient this[Int32 index]
		{
			get
			{
				return (Recipient)InnerList[index];
			}
		}

		#endregion Indexers

		#region Methods

		public Int32 Add(Recipient recipient)
		{
			// Inserting at Count appends. The returned Count - 1 is the index of the new item.
			Insert(Count, recipient);
			return Count - 1;
		}

		public Recipient Add(string name, string address)
		{
			// Builds a trimmed Recipient and then uses the other Add overload, so both add paths
			// go through Insert.
			Recipient recipient = new Recipient(name, address);

			Add(recipient);
			return recipient;
		}

		public void Clear()
		{
			InnerList.Clear();
		}

		public Int32 IndexOf(Recipient recipient)
		{
			return InnerList.IndexOf(recipient);
		}

		public void Insert(Int32 index, Recipient recipient)
		{
			InnerList.Insert(index, recipient);
		}

		public void Remove(Recipient recipient)
		{
			InnerList.Remove(recipient);
		}

		public void RemoveAt(Int32 index)
		{
			InnerList.RemoveAt(index);
		}

		#endregion Methods
	}
}
