/*
 * Tests whether a reference's parent lacks a series title, for parent types that have a
 * SeriesTitle core field. It is a built-in template condition with one shared instance from
 * Default. IsRelevantFor needs a parent type with that core field, and IsMet needs an actual
 * parent whose type has it. The display name inserts the parent type's SeriesTitle label into the
 * parent-field-empty format.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class ParentReferenceSeriesTitleMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private ParentReferenceSeriesTitleMissingTemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.ParentReferenceSeriesTitleMissing;
    }
  }


  public static ParentReferenceSeriesTitleMissingTemplateCondition Default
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
      return "Parent reference has no series title.";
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
    // Without a parent type there is no label to show, so the generic Name is returned.
    if (parentReferenceType == null)
      return Name;
    else
      return string.Format(StyleEditor.BuiltInTemplateConditionParentFieldEmpty, ReferencePropertyDescriptor.SeriesTitle.GetNameLocalized(parentReferenceType, culture));
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    var reference = citation.Reference;
    if (reference == null)
      return false;

    if (reference.ParentReference == null)
      return false;
    // A parent type without the field fails here rather than counting as missing a series title.
    if (!reference.ParentReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.SeriesTitle))
      return false;
    // Only a null SeriesTitle meets the condition; any assigned value gives false.
    return reference.ParentReference.SeriesTitle == null;
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    // A null reference type is not rejected here; only the parent type decides.
    return parentReferenceType != null && parentReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.SeriesTitle);
  }

  public override bool IsRelevantFor(RuleSetType ruleSetType)
  {
    return true;
  }


  void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
  {
    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
    // Writes only the condition id and names the helper type as the type to create on
    // deserialization, so no instance state is stored.
    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
  }

  #endregion


  #region Variables

  private static ParentReferenceSeriesTitleMissingTemplateCondition _default = new ParentReferenceSeriesTitleMissingTemplateCondition();

  #endregion
}
