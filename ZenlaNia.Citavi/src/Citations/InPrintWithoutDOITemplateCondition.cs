/*
 * Tests whether a journal article is marked as in print but has no DOI, the counterpart of the
 * with-DOI condition. It is a built-in template condition with one shared instance from Default.
 * IsMet requires a JournalArticle type, an empty DOI, and a Year field containing one of the
 * '|'-separated placeholder texts from InPrintPlaceholderLanguageVersions. For a journal article
 * with an in-print year, exactly one of the two in-print conditions is met, decided by whether Doi
 * is null or empty.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class InPrintWithoutDOITemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private InPrintWithoutDOITemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.InPrintWithoutDOI;
    }
  }


  public static InPrintWithoutDOITemplateCondition Default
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
      return "Reference is in print and has no DOI.";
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
    return StyleEditor.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name, BuiltInTemplateConditionId.InPrintWithoutDOI.ToString()), culture);
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    var reference = citation.Reference;
    if (reference == null)
      return false;

    if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.JournalArticle)
      return false;
    // Because IsNullOrEmpty is used, a DOI made only of spaces counts as present and gives false
    // here.
    if (!string.IsNullOrEmpty(reference.Doi))
      return false;

    // The resource is split on every call. With a value of "A|B", the loop below tests "A" and
    // then "B".
    var placeholders = Properties.Resources.InPrintPlaceholderLanguageVersions.Split('|');
    var year = reference.Year;
    // An empty year cannot carry a placeholder, so it fails before the loop.
    if (string.IsNullOrEmpty(year))
      return false;
    // Case-insensitive substring match under the current culture; the first placeholder found
    // returns true.
    foreach (var placeholder in placeholders)
      if (year.Contains(placeholder, StringComparison.CurrentCultureIgnoreCase))
        return true;

    return false;
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    if (referenceType == null)
      return false;

    return referenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle;
  }

  public override bool IsRelevantFor(RuleSetType ruleSetType)
  {
    return true;
  }


  void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
  {
    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
    // Writes only the condition id and names the helper type as the type to create on
    // deserialization; no instance state is stored.
    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
  }

  #endregion


  #region Variables

  private static InPrintWithoutDOITemplateCondition _default = new InPrintWithoutDOITemplateCondition();

  #endregion
}
