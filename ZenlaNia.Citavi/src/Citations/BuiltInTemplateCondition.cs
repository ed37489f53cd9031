/*
 * Built-in citation template conditions that test a citation's reference data against a fixed
 * pattern: authors equal editors, authors equal the parent's authors, authors, editors or
 * organizations equal publishers, or authors missing. Each condition exists as one shared
 * instance, reached through its static Default property. IsRelevantFor decides from the reference
 * type, and the parent type where given, whether the condition can apply at all.
 * GetNameLocalizedForReferenceType builds a display label from the field names of those types, and
 * IsMet evaluates a concrete citation. Each condition serializes as a
 * BuiltInTemplateConditionSerializationHelper that carries only its id, and the helper resolves
 * back to the shared instance when deserialized.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// The formatter builds this object in place of a condition, because each condition's
    /// GetObjectData retargets the stream to this type. The id is stored under a key equal to the
    /// field name below, so default field-based deserialization restores it into that field.
    /// </summary>
    [Serializable]
    internal class BuiltInTemplateConditionSerializationHelper : IObjectReference
    {
        private BuiltInTemplateConditionId _builtInTemplateConditionId;

        /// <summary>
        /// The formatter calls this after filling the field, and the helper is replaced by the
        /// matching instance from BuiltInTemplateCondition.All. An id with no match in All yields
        /// null.
        /// </summary>
        public object GetRealObject(StreamingContext context) => BuiltInTemplateCondition.All.FirstOrDefault(condition => condition.BuiltInTemplateConditionId == _builtInTemplateConditionId);
    }

    [Serializable]
    public sealed class AuthorsEqualEditorsTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region BuildInCondition Implementation

        /// <summary>
        /// The constructor is private, so the static _default at the end of the class is the only
        /// instance, and it is the one the serialization helper hands back.
        /// </summary>
        private AuthorsEqualEditorsTemplateCondition()
        { }

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId
            => BuiltInTemplateConditionId.AuthorsEqualEditors;
        public static AuthorsEqualEditorsTemplateCondition Default => _default;
        public override string Notes
            => "Current citation's author(s) equals its editor(s) (or that of its parent reference).";
        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
            => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// Without a reference type, only the generic Name is available. Without a parent type,
        /// both field names come from the reference's own type. When a parent type is given, the
        /// editors label is taken from the parent type.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            if (referenceType == null)
                return Name;

            if (parentReferenceType == null)
                return string.Format(StyleEditor.BuiltInTemplateConditionTwoFieldsEqual, ReferencePropertyDescriptor.Authors.GetNameLocalized(referenceType, culture), ReferencePropertyDescriptor.Editors.GetNameLocalized(referenceType, culture));

            return string.Format(StyleEditor.BuiltInTemplateConditionTwoFieldsEqual, ReferencePropertyDescriptor.Authors.GetNameLocalized(referenceType, culture), ReferencePropertyDescriptor.Editors.GetNameLocalized(parentReferenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            var reference = citation.Reference;

            if (reference == null)
                return false;

            // The own-type branch wins whenever the reference's type has both fields, and the
            // parent is then not consulted. For example, a type with both fields but an empty
            // Editors list returns false even if the parent has matching editors.
            if (reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) && reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors))
            {
                var authors = reference.Authors;
                var editors = reference.Editors;

                // Both lists must be non-empty, because SequenceEqual of two empty sequences is
                // true. The comparison goes element by element, in order, using the elements'
                // default equality, so the same persons in a different order do not match.
                return authors.Any() && editors.Any() && authors.SequenceEqual(editors);
            }

            // This is the fallback for a reference whose type has Authors but not both fields.
            // When the parent's type has Editors, the reference's own authors are compared with
            // the parent's editors.
            if (reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) && reference.ParentReference != null && reference.ParentReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors))
            {
                var authors = reference.Authors;
                var editors = reference.ParentReference.Editors;

                return authors.Any() && editors.Any() && authors.SequenceEqual(editors);
            }

            return false;
        }
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            if (referenceType == null)
                return false;

            // Mirrors the two branches of IsMet at type level, so the condition is reported
            // relevant only for type combinations where IsMet reads both lists.
            return (referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) && referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors))
                || (parentReferenceType != null && referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) && parentReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors));
        }
        /// <summary>
        /// Not restricted by rule set type.
        /// </summary>
        public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

        #endregion

        #region ISerializable Implementation

        /// <summary>
        /// Only the id is written, and the stream is redirected to the helper type. The key string
        /// must equal the helper's field name for the value to be restored.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        /// <summary>
        /// The static initializer creates this instance before Default is first read.
        /// </summary>
        private static AuthorsEqualEditorsTemplateCondition _default = new AuthorsEqualEditorsTemplateCondition();
    }

    [Serializable]
    public sealed class AuthorsEqualParentAuthorsTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region BuildInCondition Implementation

        private AuthorsEqualParentAuthorsTemplateCondition()
        { }

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId
            => BuiltInTemplateConditionId.AuthorsEqualParentAuthors;
        public static AuthorsEqualParentAuthorsTemplateCondition Default => _default;
        public override string Notes
            => "Current citation's author(s) equal(s) its parent's author(s).";
        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
            => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            // Both types are required, because the label names the authors field of each one.
            if (referenceType == null || parentReferenceType == null)
                return Name;

            return string.Format(StyleEditor.BuiltInTemplateConditionFieldEqualsParentField, ReferencePropertyDescriptor.Authors.GetNameLocalized(referenceType, culture), ReferencePropertyDescriptor.Authors.GetNameLocalized(parentReferenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            var reference = citation.Reference;

            if (reference == null)
                return false;

            // Returns false without a parent, or when either type lacks an Authors field.
            // Otherwise both author lists must be non-empty and equal in order.
            if (reference.ParentReference == null)
                return false;

            if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors))
                return false;

            if (!reference.ParentReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors))
                return false;

            var authors = reference.Authors;
            var parentReferenceAuthors = reference.ParentReference.Authors;
            return authors.Any() && parentReferenceAuthors.Any() && authors.SequenceEqual(parentReferenceAuthors);
        }
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            if (referenceType == null || parentReferenceType == null)
                return false;

            // Same requirements as IsMet, checked on the types alone.
            return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) && parentReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors);
        }

        public override bool IsRelevantFor(RuleSetType ruleSetType)
            => true;

        #endregion

        #region ISerializable Implementation

        /// <summary>
        /// Same id-only serialization as the other conditions.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        private static AuthorsEqualParentAuthorsTemplateCondition _default = new AuthorsEqualParentAuthorsTemplateCondition();
    }

    [Serializable]
    public sealed class AuthorsOrEditorsOrOrganizationsEqualPublishersTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region BuildInCondition Implementation

        private AuthorsOrEditorsOrOrganizationsEqualPublishersTemplateCondition()
        { }

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId
            => BuiltInTemplateConditionId.AuthorsOrEditorsOrOrganizationsEqualPublishers;
        public static AuthorsOrEditorsOrOrganizationsEqualPublishersTemplateCondition Default => _default;
        public override string Notes
            => "Authors or Editors or Organizations equal Publishers.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
            => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// Ignores both reference types and looks up a resource whose key joins the enum type name,
        /// an underscore and this id. A null culture makes ResourceManager use the current UI
        /// culture.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
            => StyleEditor.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name, BuiltInTemplateConditionId.AuthorsOrEditorsOrOrganizationsEqualPublishers.ToString()), culture);

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            var reference = citation.Reference;

            if (reference == null)
                return false;

            // Publishers may come from the reference or from its parent.
            var referenceHasPublishers = reference.HasCoreField(ReferenceTypeCoreFieldId.Publishers);
            var parentReferenceHasPublishers = reference.ParentReference != null && reference.ParentReference.HasCoreField(ReferenceTypeCoreFieldId.Publishers);

            if (!referenceHasPublishers && !parentReferenceHasPublishers)
                return false;

            var authorsOrEditorsOrOrganizations = reference.AuthorsOrEditorsOrOrganizations;

            if (authorsOrEditorsOrOrganizations == null)
                return false;

            // The reference's own Publishers field takes precedence whenever its type has one,
            // even if that list is empty; the parent is used only otherwise.
            var publishers = referenceHasPublishers ? reference.Publishers : reference.ParentReference.Publishers;

            // The lists are compared as joined text with "; " separators, ordinally and ignoring
            // case, rather than element by element. Entries whose text differs only in letter case
            // therefore match, and both lists must be non-empty.
            return authorsOrEditorsOrOrganizations.Any() && publishers.Any() && StringComparer.OrdinalIgnoreCase.Compare(authorsOrEditorsOrOrganizations.ToString("; "), publishers.ToString("; ")) == 0;
        }
        /// <summary>
        /// True if either type carries a Publishers field, matching the two sources IsMet can read
        /// from.
        /// </summary>
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
            => (referenceType != null && referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Publishers)) || (parentReferenceType != null && parentReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Publishers));

        public override bool IsRelevantFor(RuleSetType ruleSetType)
            => true;

        #endregion

        #region ISerializable Implementation

        /// <summary>
        /// Same id-only serialization as the other conditions.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        private static AuthorsOrEditorsOrOrganizationsEqualPublishersTemplateCondition _default = new AuthorsOrEditorsOrOrganizationsEqualPublishersTemplateCondition();
    }

    [Serializable]
    public sealed class AuthorsMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region BuildInCondition Implementation

        private AuthorsMissingTemplateCondition()
        { }

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId
            => BuiltInTemplateConditionId.AuthorsMissing;
        public static AuthorsMissingTemplateCondition Default => _default;
        public override string Notes
            => "Authors information missing on reference.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
            => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            if (referenceType == null)
                return Name;

            return string.Format(StyleEditor.BuiltInTemplateConditionFieldEmpty, ReferencePropertyDescriptor.Authors.GetNameLocalized(referenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            var reference = citation.Reference;

            if (reference == null)
                return false;

            // A type without an Authors field never counts as missing authors. The condition
            // concerns an empty field, not an absent one.
            if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors))
                return false;

            // A null author list and an empty one are treated the same.
            return reference.Authors == null || reference.Authors.Any() == false;
        }
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            if (referenceType == null)
                return false;

            return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors);
        }
        public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

        #endregion

        #region ISerializable Implementation

        /// <summary>
        /// Same id-only serialization as the other conditions.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        private static AuthorsMissingTemplateCondition _default = new AuthorsMissingTemplateCondition();
    }
}
