/*
 * Describes the one settable property of SeriesTitleCompositionRow, Visible, so that rows can
 * report changes and be read or written generically by id. The private constructor is called only
 * from the Visible getter, which lazily creates a single shared instance. Binary serialization
 * goes through a helper that resolves back to that instance, so reference comparisons of
 * descriptors stay valid after deserialization.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
    [Serializable]
    public sealed class SeriesTitleCompositionRowPropertyDescriptor : PropertyDescriptor<SeriesTitleCompositionRow>, ISerializable
    {
        SeriesTitleCompositionRowPropertyId _propertyId;

        static SeriesTitleCompositionRowPropertyDescriptor _visible;

        SeriesTitleCompositionRowPropertyDescriptor(SeriesTitleCompositionRowPropertyId propertyId)
        {
            _propertyId = propertyId;
        }
        
        public override bool CanSetValue { get { return true; } }

        public override Type ComponentType { get { return typeof(SeriesTitleCompositionRow); } }

        public override Enum PropertyEnum { get { return _propertyId; } }

        public static SeriesTitleCompositionRowPropertyDescriptor Visible { get { if (_visible == null) _visible = new SeriesTitleCompositionRowPropertyDescriptor(SeriesTitleCompositionRowPropertyId.Visible); return _visible; } }

        /// <summary>
        /// All rows compare equal, so sorting by this descriptor imposes no order among them.
        /// </summary>
        public override int Compare(SeriesTitleCompositionRow x, SeriesTitleCompositionRow y)
        {
            return 0;
        }

        /// <summary>
        /// No display name is provided; callers get an empty string.
        /// </summary>
        public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
        {
            return string.Empty;
        }

        public override object GetValue(SeriesTitleCompositionRow item)
        {
            switch (_propertyId)
            {
                case SeriesTitleCompositionRowPropertyId.Visible: return item.Visible;
            }
            // Ids without a matching case return null.
            return null;
        }

        public override void SetValue(SeriesTitleCompositionRow item, object value)
        {
            switch (_propertyId)
            {
                // The cast throws if value is not a boxed bool; assigning through Visible raises
                // the row's PropertyChanged only when the flag actually changes.
                case SeriesTitleCompositionRowPropertyId.Visible: item.Visible = (bool)value; break;
            }
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The formatter records the helper type instead of this class, so deserialization
            // creates a helper and fills its _propertyId field from the value added under the same
            // name.
            info.SetType(typeof(SeriesTitleCompositionRowPropertyDescriptorSerializationHelper));
            info.AddValue("_propertyId", _propertyId);
        }
    }

    [Serializable]
    internal class SeriesTitleCompositionRowPropertyDescriptorSerializationHelper : IObjectReference
    {
        SeriesTitleCompositionRowPropertyId _propertyId;

        /// <summary>
        /// Called after the helper is deserialized; it returns the shared Visible instance, so no
        /// second descriptor is created for the same id, and it returns null for an unknown id.
        /// </summary>
        public object GetRealObject(StreamingContext context)
        {
            switch (_propertyId)
            {
                case SeriesTitleCompositionRowPropertyId.Visible: return SeriesTitleCompositionRowPropertyDescriptor.Visible;
            }
            return null;
        }
    }
}
