/*
 * Describes the Visible property of PeriodicalCompositionRow for generic get and set access, and
 * keeps a single static instance for it. On binary serialization GetObjectData writes only the id
 * and names the helper class as the type to create. After the formatter fills the helper's
 * _propertyId, GetRealObject returns the static Visible descriptor, so a round trip ends on the
 * same instance. Ids other than Visible read as null, are ignored on set, and deserialize to null.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public sealed class PeriodicalCompositionRowPropertyDescriptor : PropertyDescriptor<PeriodicalCompositionRow>,
		ISerializable
	{
		private PeriodicalCompositionRowPropertyId _propertyId;

		private PeriodicalCompositionRowPropertyDescriptor(PeriodicalCompositionRowPropertyId propertyId)
		{
			this._propertyId = propertyId;
		}

		public override bool CanSetValue { get { return true; } }
		public override Type ComponentType { get { return typeof(PeriodicalCompositionRow); } }
		public override Enum PropertyEnum { get { return _propertyId; } }

		/// <summary>
		/// Returns 0 for every pair, so sorting by this descriptor imposes no order.
		/// </summary>
		public override int Compare(PeriodicalCompositionRow x, PeriodicalCompositionRow y)
		{
			return 0;
		}

		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			return string.Empty;
		}

		public override object GetValue(PeriodicalCompositionRow item)
		{
			switch (_propertyId)
			{
				case PeriodicalCompositionRowPropertyId.Visible:
					return item.Visible;
				default:
			    return null;
			}
		}

		/// <summary>
		/// Created eagerly when the type is initialized, so Visible always returns the same object.
		/// </summary>
		private static PeriodicalCompositionRowPropertyDescriptor _visible = new PeriodicalCompositionRowPropertyDescriptor(PeriodicalCompositionRowPropertyId.Visible);
		public static PeriodicalCompositionRowPropertyDescriptor Visible { get { return _visible; } }

		public override void SetValue(PeriodicalCompositionRow item, object value)
		{
			switch (_propertyId)
			{
				case PeriodicalCompositionRowPropertyId.Visible:
					// The value must be a boxed bool; null or another type throws on the unboxing
					// cast.
					item.Visible = (bool)value;
					break;
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The helper type replaces this class in the stream, and the "_propertyId" entry name
			// must match the helper's field for the formatter to fill it.
			info.SetType(typeof(PeriodicalCompositionRowPropertyDescriptorSerializationHelper));
			info.AddValue("_propertyId", _propertyId);
		}
	}

	[Serializable]
	internal class PeriodicalCompositionRowPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Set by the formatter from the "_propertyId" value that GetObjectData wrote.
		/// </summary>
		PeriodicalCompositionRowPropertyId _propertyId;

		/// <summary>
		/// Maps the id back to the static descriptor instance; an id with no case gives null.
		/// </summary>
		public object GetRealObject(StreamingContext context)
		{
			switch (_propertyId)
			{
				case PeriodicalCompositionRowPropertyId.Visible:
					return PeriodicalCompositionRowPropertyDescriptor.Visible;
                default:
                    return null;
			}
		}
	}
}
