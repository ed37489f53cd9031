/*
 * Tests whether a reference whose type has an Organizations core field lists no organizations. It
 * is a built-in template condition with one shared instance from Default. IsRelevantFor offers it
 * only for reference types with that core field. GetNameLocalizedForReferenceType inserts the
 * localized Organizations label into the shared field-empty format, and IsMet checks the field on
 * each citation's reference.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class OrganizationsMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private OrganizationsMissingTemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.OrganizationsMissing;
    }
  }


  public static OrganizationsMissingTemplateCondition Default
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
      return "Field \"Organization\" is empty.";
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
    if (referenceType == null)
      return Name;
    else
      return string.Format(StyleEditor.BuiltInTemplateConditionFieldEmpty, ReferencePropertyDescriptor.Organizations.GetNameLocalized(referenceType, culture));
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    var reference = citation.Reference;
    if (reference == null)
      return false;

    // Asks the reference through HasCoreField, rather than reading CoreFields from its type as
    // IsRelevantFor does. A reference without the field fails instead of counting as empty.
    if (!reference.HasCoreField(ReferenceTypeCoreFieldId.Organizations))
      return false;
    // Any() is true as soon as one organization is present, so the condition holds only for zero
    // entries.
    return !reference.Organizations.Any();
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    if (referenceType == null)
      return false;

    return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Organizations);
  }

  public override bool IsRelevantFor(RuleSetType ruleSetType)
  {
    return true;
  }


  void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
  {
    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
    // Writes only the condition id and names the helper type as the type to create on
    // deserialization.
    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
  }

  #endregion


  #region Variables

  private static OrganizationsMissingTemplateCondition _default = new OrganizationsMissingTemplateCondition();

  #endregion
}
