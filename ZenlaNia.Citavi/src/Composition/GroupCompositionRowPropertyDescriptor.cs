/*
 * Describes the Visible property of GroupCompositionRow, so generic code can read and write it
 * through GetValue and SetValue. The Visible getter creates the descriptor on first use and
 * returns that same object afterwards. Binary serialization writes a helper type in its place,
 * whose GetRealObject returns the Visible instance, so a deserialized descriptor is the same
 * object as Visible.
 */
using ZenlaNia.Collections;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public sealed class GroupCompositionRowPropertyDescriptor : PropertyDescriptor<GroupCompositionRow>, ISerializable
	{
		private GroupCompositionRowPropertyId _propertyId;

		private GroupCompositionRowPropertyDescriptor(GroupCompositionRowPropertyId propertyId) => this._propertyId = propertyId;

		public override bool CanSetValue => true;
		public override Type ComponentType => typeof(GroupCompositionRow);
		public override Enum PropertyEnum => this._propertyId;

		/// <summary>
		/// Created on first access and returned on every later one.
		/// </summary>
		private static GroupCompositionRowPropertyDescriptor _visible;
		public static GroupCompositionRowPropertyDescriptor Visible
		{
			get
			{
				if (_visible == null)
					_visible = new GroupCompositionRowPropertyDescriptor(GroupCompositionRowPropertyId.Visible);
				return _visible;
			}
		}

		public override int Compare(GroupCompositionRow x, GroupCompositionRow y)
		{
			return 0;
		}

		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			return string.Empty;
		}

		public override object GetValue(GroupCompositionRow item)
		{
			switch (this._propertyId)
			{
				case GroupCompositionRowPropertyId.Visible:
					return item.Visible;
			}

			// Ids other than Visible read as null and are ignored by SetValue.
			return null;
		}

		public override void SetValue(GroupCompositionRow item, object value)
		{
			switch (this._propertyId)
			{
				case GroupCompositionRowPropertyId.Visible:
					// A value that is not a bool throws on this cast.
					item.Visible = (bool)value;
					break;
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only the id is stored, under the name of the helper's field, so deserialization
			// fills that field and resolves it back to the shared descriptor.
			info.SetType(typeof(GroupCompositionRowPropertyDescriptorSerializationHelper));
			info.AddValue("_propertyId", this._propertyId);
		}
	}

	[Serializable]
	internal class GroupCompositionRowPropertyDescriptorSerializationHelper : IObjectReference
	{
		GroupCompositionRowPropertyId _propertyId;

		public object GetRealObject(StreamingContext context)
		{
			switch (this._propertyId)
			{
				case GroupCompositionRowPropertyId.Visible: return GroupCompositionRowPropertyDescriptor.Visible;
			}
			return null;
		}
	}
}
