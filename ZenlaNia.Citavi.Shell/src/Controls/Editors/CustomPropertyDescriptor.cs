/*
 * Wraps another PropertyDescriptor so that reads, writes and resets always act on the parent
 * object fixed at construction, whatever component the caller passes. Name, display name, type and
 * read-only state come from the inner descriptor; attributes and description are reported as
 * empty, and reset and serialization are always allowed.
 */
using System;
using System.ComponentModel;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    internal class CustomPropertyDescriptor : PropertyDescriptor
    {
        #region Variables
        private object _parent;
        private PropertyDescriptor _innerDescriptor;
        #endregion

        #region Constructors
        /// <summary>
        /// The base gets the inner name and no attributes; each override below ignores its
        /// component argument in favour of _parent.
        /// </summary>
        public CustomPropertyDescriptor(object parent, PropertyDescriptor propertyDescriptor) : base(propertyDescriptor.Name, null)
        {
            _parent = parent;
            _innerDescriptor = propertyDescriptor;
        }
        #endregion

        #region Overrides of PropertyDesciptor
        public override AttributeCollection Attributes => new AttributeCollection(null);

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override string Category => base.Category;

        /// <summary>
        /// Reports the parent's runtime type, which is the object the inner descriptor is actually
        /// invoked on.
        /// </summary>
        public override Type ComponentType => _parent.GetType();

        public override string DisplayName => _innerDescriptor.Name;

        public override string Description => string.Empty;

        public override object GetValue(object component)
        {
            return _innerDescriptor.GetValue(_parent);
        }

        public override bool IsReadOnly => _innerDescriptor.IsReadOnly;

        public override string Name => _innerDescriptor.Name;

        public override Type PropertyType => _innerDescriptor.PropertyType;

        public override void ResetValue(object component)
        {
            _innerDescriptor.ResetValue(_parent);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override void SetValue(object component, object value)
        {
            _innerDescriptor.SetValue(_parent, value);
        }
        #endregion
    }
}
