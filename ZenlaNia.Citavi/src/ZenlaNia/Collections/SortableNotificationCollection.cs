/*
 * A notification collection that turns its items into bytes and back and tells whether it differs
 * from another for a save. Both ToByteArray forms write, into a stream made from the first item,
 * an int Header, a JSON list of Guids with its length, then each item's own bytes. Both
 * FromByteArray forms clear the list, check the header, read the Guids and, once per Guid, an
 * entity, then add the project's matching entity if IsValidForTransaction accepts it. One pair
 * keeps the items' own Guids; the other maps them between source and target ProjectReferences
 * through FindFirst and FindSecond.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Breeze.ContextProvider;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Ably;
using ZenlaNia.Citavi.Azure;

namespace ZenlaNia.Collections
{
	public partial class SortableNotificationCollection<T> : NotificationCollectionBase<T>, ISerializableByReference, IBableSerializable, ISaveToDbComparable<SortableNotificationCollection<T>>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SortableNotificationCollection{T}"/> class.
		/// </summary>
		/// <param name="items">The items.</param>
		public SortableNotificationCollection(IReadOnlyList<T> items) : base(items) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SortableNotificationCollection{T}"/> class.
		/// </summary>
		/// <param name="items">The items.</param>
		public SortableNotificationCollection(SortableNotificationCollection<T> items) : this((IEnumerable<T>)items)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SortableNotificationCollection{T}"/> class.
		/// </summary>
		/// <param name="items">The items.</param>
		public SortableNotificationCollection(IEnumerable<T> items) : base(items.ToArray()) { }

		#endregion

		#region Interfaces

		#region Methods

		/// <summary>
		/// The copy constructor copies the items into a new list, so the clone has its own list
		/// holding the same items.
		/// </summary>
		public object Clone()
		{
			var collection = new SortableNotificationCollection<T>(this);

			return collection;
		}

		#endregion

		#region IBableSerializable

		public byte[] ToByteArray()
		{
			var items = new List<T>();
			var guids = new List<Guid>();

			var anyItem = false;

			foreach (var item in this)
			{
				if (anyItem == false)
					anyItem = true;

				items.Add(item);

				AddGuid(guids, item);
			}

			// An empty collection gives an empty array, which FromByteArray reads back as an empty
			// list.
			if (!anyItem)
				return new byte[0];

			// The stream comes from the first item, which is why the empty case returns before
			// this line.
			using var stream = items.First().ToStream(true);
			
			using var bw = new BinaryWriter(stream, Encoding.UTF8);

			bw.Write(Header);

			var json = JsonUtility.ToJsonString(guids);

			// An int goes ahead of the string, and Write(string) adds its own length prefix too;
			// the reader reads the int, then ReadString.
			bw.Write(json.Length);
			bw.Write(json);

			// Item bytes follow in list order, the same order as the Guids, and the reader reads
			// one entity per Guid.
			foreach (var citaviEntity in items)
				bw.Write(citaviEntity.ToByteArray());

			return stream.ToArray();
		}

		public void FromByteArray(byte[] bytes, ProjectReferences projectReferences)
		{
			// Clearing first means every early return below, on empty bytes or a wrong header,
			// leaves the collection empty.
			this.Clear();

			if (bytes.Length == 0)
				return;

			using (var stream = bytes.ToStream())
			using (var br = new BinaryReader(stream))
			{
				var header = br.ReadInt32();

				// A wrong header returns quietly with an empty collection.
				if (header != Header)
					return;

				var length = br.ReadInt32();
				// ReadString reads the length prefix written by BinaryWriter.Write(string).
				var json   = br.ReadString();

				var guids = JsonUtility.ToList<Guid>(json);

				for(var i = 0; i < guids.Count; i++)
				{
					try
					{
						// Reading the entity moves the reader past its bytes, so the next pass
						// starts at the next item.
						var entity = CreateEntity(br);
						
						var reference = projectReferences.FindFirst(guids[i]);

						// Only a Guid found in projectReferences and accepted by
						// IsValidForTransaction is added, so the result can be shorter than the
						// Guid list.
						if(reference != null && IsValidForTransaction(reference) == true)
							this.Add((T)reference);
					}
					catch(Exception ex)
					{
						// A failing item is written to Trace and the loop goes on with the next
						// Guid.
						Trace.WriteLine($"{ex.Message} {ex.StackTrace}");
					}
				}
			}
		}

		#endregion

		#region ISerializableByReference

		public byte[] ToByteArray(ProjectReferences targetProjectReferences)
		{
			var items = new List<T>();

			var anyItem = false;

			foreach (var item in this)
			{
				if (anyItem == false)
					anyItem = true;

				items.Add(item);
			}

			if (!anyItem)
				return new byte[0];

			using var stream = items.First().ToStream(true);

			using var bw = new BinaryWriter(stream, Encoding.UTF8);

			bw.Write(Header);

			var guids = new List<Guid>();

			foreach (var item in items)
			{
				// An item with no match in the target gets Guid.Empty, so the list keeps one Guid
				// per item.
				var targetEntity = targetProjectReferences.FindSecond(item);

				guids.Add(targetEntity != null ? targetEntity.Guid : Guid.Empty);
			}

			var json = JsonUtility.ToJsonString(guids);

			bw.Write(json.Length);
			bw.Write(json);

			foreach (var citaviEntity in items)
				bw.Write(citaviEntity.ToByteArray());

			return stream.ToArray();
		}

		public void FromByteArray(byte[] bytes, ProjectReferences sourceProjectReferences, ProjectReferences targetProjectReferences)
		{
			this.Clear();

			try
			{
				using (var stream = bytes.ToStream())
				using (var br = new BinaryReader(stream))
				{
					var header = br.ReadInt32();

					if (header != Header)
						return;

					var length = br.ReadInt32();
					var json   = br.ReadString();

					var guids = JsonUtility.ToList<Guid>(json);

					for (var i = 0; i < guids.Count; i++)
					{
						try
						{
							T tEntity = (T)CreateEntity(br);
							// Here the lookup uses the Guid of the entity read from the stream;
							// the header's Guid list only sets how many entities the loop reads.
							var tSourceProjectReferences = (T)sourceProjectReferences.FindSecond(tEntity.Guid);

							if(tSourceProjectReferences == null)
								continue;

							// The source entity's Guid is then looked up in the target references.
							var reference = targetProjectReferences.FindFirst(tSourceProjectReferences.Guid);

							if(reference != null && IsValidForTransaction(reference) == true)
								this.Add((T)reference);
						}
						catch (Exception ex)
						{
							Trace.WriteLine($"{ex.Message} {ex.StackTrace}");
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Errors outside the item loop, such as a stream too short for the header, are
				// traced; the collection keeps whatever was added so far.
				Trace.WriteLine($"{ex.Message} {ex.StackTrace}");
			}
		}
		#endregion

		#region ISaveToDbComparable

		/// <summary>
		/// Detached and Added give -1 and Deleted gives 1 without looking at the items; for any
		/// other state the result is 0 only when both lists hold equal items in the same order,
		/// else -1.
		/// </summary>
		public int CompareTo(SortableNotificationCollection<T> other, EntityState entityState)
		{
			switch (entityState)
			{
				case EntityState.Detached:
				case EntityState.Added:
					return -1;

				case EntityState.Deleted:
					return 1;
			}

			// Past the switch the result is only 0 for equal or -1 for different, not an ordering.
			if (this.Count != other.Count)
				return -1;

			var thisCitaviEntities  = this.ToArray();
			var otherCitaviEntities = other.ToArray();

			for (var i = 0; i < this.Count; i++)
			{
				var thisCitaviEntity  = thisCitaviEntities[i];
				var otherCitaviEntity = otherCitaviEntities[i];

				// Items implementing ISaveToDbComparable<T> compare under the same entity state;
				// others fall back to Equals. Lists [a, b] and [a, c] with b unequal to c give -1
				// at index 1.
				if (thisCitaviEntity is ISaveToDbComparable<T> saveToDBComparable)
				{
					if (saveToDBComparable.CompareTo(otherCitaviEntity, entityState) != 0)
						return -1;

					continue;
				}

				if (!thisCitaviEntity.Equals(otherCitaviEntity))
					return -1;
			}

			return 0;
		}

		#endregion

		#endregion
	}
}
