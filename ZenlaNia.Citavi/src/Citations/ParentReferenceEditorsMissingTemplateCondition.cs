/*
 * Tests whether a reference's parent has no editors, for parent types that carry an Editors core
 * field. It is a built-in template condition with one shared instance from Default. IsRelevantFor
 * and IsMet apply the same rule, once to reference types and once to actual references: a parent
 * must exist and its type must have Editors. The display name fills the parent-field-empty format
 * with the Editors label of the parent type.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class ParentReferenceEditorsMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private ParentReferenceEditorsMissingTemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.ParentReferenceEditorsMissing;
    }
  }


  public static ParentReferenceEditorsMissingTemplateCondition Default
  {
    get
    {
      return _default;
    }
  }


  public override string Notes
  {
    get
    {
      return "Parent reference has no editors.";
    }
  }


  public override TemplateConditionScope Scope
  {
    get
    {
      return TemplateConditionScope.Data;
    }
  }

  #endregion


  #region Methods

  public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
  }

  public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
  {
    // The null check is on the parent type, because the label shown belongs to the parent.
    if (parentReferenceType == null)
      return Name;
    else
      return string.Format(StyleEditor.BuiltInTemplateConditionParentFieldEmpty, ReferencePropertyDescriptor.Editors.GetNameLocalized(parentReferenceType, culture));
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    var reference = citation.Reference;
    if (reference == null)
      return false;

    // A reference with no parent never meets the condition, so a stand-alone reference without
    // editors is not matched.
    if (reference.ParentReference == null)
      return false;
    if (!reference.ParentReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors))
      return false;
    // Only an empty editor list meets the condition; one or more editors gives false.
    return reference.ParentReference.Editors.Count == 0;
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    if (referenceType == null)
      return false;
    // The reference type itself is only checked for null, and its fields play no part.
    return parentReferenceType != null && parentReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors);
  }

  public override bool IsRelevantFor(RuleSetType ruleSetType)
  {
    return true;
  }


  void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
  {
    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
  }

  #endregion


  #region Variables

  private static ParentReferenceEditorsMissingTemplateCondition _default = new ParentReferenceEditorsMissingTemplateCondition();

  #endregion
}
