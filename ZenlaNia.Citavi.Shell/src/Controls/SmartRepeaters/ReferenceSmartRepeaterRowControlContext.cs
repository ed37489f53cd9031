/*
 * Pairs a WinForms control in a reference repeater row with the reference property it shows, and
 * exposes that pairing through the generic row-context interface, where the edit-link-label and
 * row-icon flags are always false. Equality and hashing look only at the property, so two contexts
 * that wrap different controls for the same property compare equal.
 */
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public sealed class ReferenceSmartRepeaterRowControlContext : ISmartRepeaterRowControlContext<Reference>, IEquatable<ReferenceSmartRepeaterRowControlContext>
    {
        #region Constructors

        internal ReferenceSmartRepeaterRowControlContext(Control control, ReferencePropertyDescriptor property)
        {
            this.Control = control;
            this.Property = property;
        }

        /// <summary>
        /// Control-only context: Property stays null, so this context equals every other context
        /// that has no property.
        /// </summary>
        internal ReferenceSmartRepeaterRowControlContext(Control control) : this(control, null)
        {
        }

        #endregion

        #region Properties

        public Control Control { get; private set; }
        public ReferencePropertyDescriptor Property { get; private set; }

        #endregion

        #region ISmartRepeaterRowControlContext<Reference> Members

        bool ISmartRepeaterRowControlContext<Reference>.IsEditLinkLabel
        {
            get { return false; }
        }

        bool ISmartRepeaterRowControlContext<Reference>.IsRowIcon
        {
            get { return false; }
        }

        /// <summary>
        /// Explicit interface member that returns the typed Property through its generic base type.
        /// </summary>
        ZenlaNia.Collections.PropertyDescriptor<Reference> ISmartRepeaterRowControlContext<Reference>.Property
        {
            get { return this.Property; }
        }

        #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            // Anything that is not this exact type, null included, is unequal.
            var context = obj as ReferenceSmartRepeaterRowControlContext;
            if (context == null)
                return false;

            return this.Equals(context);
        }

        public bool Equals(ReferenceSmartRepeaterRowControlContext other)
        {
            if (other == null)
                return false;

            // The Control is ignored, so only the descriptor's == decides equality.
            return this.Property == other.Property;
        }

        public override int GetHashCode()
        {
            // A null property hashes to 0, which matches Equals treating all property-less
            // contexts as equal.
            return this.Property == null ? 0 : this.Property.GetHashCode();
        }

        public override string ToString()
        {
            var property = this.Property;
            // Without a property, this falls back to object's default text, which is the type's
            // full name.
            if (property == null)
                return base.ToString();
            return property.ToString();
        }
        #endregion
    }
}
