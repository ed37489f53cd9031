/*
 * Tests whether a citation has exactly one author and exactly one editor, where the editor may
 * belong to the reference itself or to its parent reference. It is a built-in template condition
 * with one shared instance from Default. IsRelevantFor accepts a type with both Authors and
 * Editors core fields, or a type with Authors whose parent type has Editors, and IsMet follows the
 * same two cases. GetNameLocalizedForReferenceType takes the Editors label from the parent type
 * when one is given.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class OneAuthorAndOneEditorTemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private OneAuthorAndOneEditorTemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.OneAuthorAndOneEditor;
    }
  }


  public static OneAuthorAndOneEditorTemplateCondition Default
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
      return "Reference contains exactly 1 author and 1 editor.";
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
    // Without a parent type, both labels come from the reference type. With one, the Editors label
    // comes from the parent type, matching the second relevance case.
    if (parentReferenceType == null)
      return string.Format(StyleEditor.BuiltInTemplateConditionId_OneAuthorAndOneEditor, ReferencePropertyDescriptor.Authors.GetNameLocalized(referenceType, culture), ReferencePropertyDescriptor.Editors.GetNameLocalized(referenceType, culture));
    else
      return string.Format(StyleEditor.BuiltInTemplateConditionId_OneAuthorAndOneEditor, ReferencePropertyDescriptor.Authors.GetNameLocalized(referenceType, culture), ReferencePropertyDescriptor.Editors.GetNameLocalized(parentReferenceType, culture));
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    var reference = citation.Reference;
    if (reference == null)
      return false;

    // Case one: the type itself has both fields, so both counts come from the reference. For
    // example, 1 author and 2 editors returns false.
    if (reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) &&
        reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors))
    {
      if (reference.Authors.Count() != 1 || reference.Editors.Count() != 1)
        return false;
    }
    else if (reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors))
    {
      // Case two: the type has Authors only, so editors are looked up on the parent; with no
      // parent reference the condition fails.
      if (reference.ParentReference == null)
        return false;

      // When the parent type has no Editors core field, no counts are checked and the method
      // returns true.
      if (reference.ParentReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors))
      {
        if (reference.Authors.Count() != 1 || reference.ParentReference.Editors.Count != 1)
          return false;
      }
    }

    // Also reached when the reference type has no Authors core field at all, so such references
    // meet the condition without any counting.
    return true;
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    if (referenceType == null)
      return false;

    // && binds tighter than ||, so this reads as (both fields on the type) or (parent given,
    // Authors on the type and Editors on the parent).
    return (referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) && referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors) ||
            parentReferenceType != null && referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) && parentReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors));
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

  private static OneAuthorAndOneEditorTemplateCondition _default = new OneAuthorAndOneEditorTemplateCondition();

  #endregion
}
