/*
 * Typed list of Attachment items built on ReadOnlyCollectionBase. It uses the inherited InnerList
 * and adds its own public methods to change it, so callers can fill it although the base class is
 * read-only.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenlaNia.Installer.Management
{
	public class AttachmentCollection : ReadOnlyCollectionBase
	{
		#region Constructors

		public AttachmentCollection() { }

		#endregion Constructors

		#region Indexers

		public Attachment this[Int32 index]
		{
			get
			{
				return (Attachment)InnerList[index];
			}
		}

		#endregion Indexers

		#region Methods

		public Int32 Add(Attachment attachment)
		{
			// Appends at the end and returns the new index. For example, with two items the new
			// one goes in at index 2 and 2 is returned.
			Insert(Count, attachment);
			return Count - 1;
		}

		public Attachment Add(string fileName)
		{
			// The name is trimmed by the Attachment constructor, and null becomes empty.
			Attachment attachment = new Attachment(fileName);

			Add(attachment);
			return attachment;
		}

		public void Clear()
		{
			InnerList.Clear();
		}

		public Int32 IndexOf(Attachment attachment)
		{
			// Returns -1 when the attachment is not in the list.
			return InnerList.IndexOf(attachment);
		}

		public void Insert(Int32 index, Attachment attachment)
		{
			InnerList.Insert(index, attachment);
		}

		public void Remove(Attachment attachment)
		{
			// Removing an item that is not present leaves the list unchanged.
			InnerList.Remove(attachment);
		}

		public void RemoveAt(Int32 index)
		{
			InnerList.RemoveAt(index);
		}

		#endregion Methods
	}
}
