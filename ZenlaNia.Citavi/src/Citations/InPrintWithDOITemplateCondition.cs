/*
 * Tests whether a journal article is marked as in print and already has a DOI. It is a built-in
 * template condition with one shared instance from Default. The in-print mark is not a separate
 * field: IsMet looks for any of the localized placeholder texts from the
 * InPrintPlaceholderLanguageVersions resource inside the Year field. IsRelevantFor offers the
 * condition only for journal article reference types, in every rule set.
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
public sealed class InPrintWithDOITemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private InPrintWithDOITemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.InPrintWithDOI;
    }
  }


  public static InPrintWithDOITemplateCondition Default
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
      return "Reference is in print and has a DOI.";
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
    return StyleEditor.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name, BuiltInTemplateConditionId.InPrintWithDOI.ToString()), culture);
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    var reference = citation.Reference;
    if (reference == null)
      return false;

    // All other reference types fail before the DOI or the year is looked at.
    if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.JournalArticle)
      return false;
    // A null or empty DOI fails here; that case is what the in-print-without-DOI condition tests.
    if (string.IsNullOrEmpty(reference.Doi))
      return false;

    // The resource holds the placeholder in several languages, separated by '|'. A value of the
    // form "A|B" yields the two candidates "A" and "B".
    var placeholders = Properties.Resources.InPrintPlaceholderLanguageVersions.Split('|');
    var year = reference.Year;
    if (string.IsNullOrEmpty(year))
      return false;
    foreach (var placeholder in placeholders)
    {
      // This is a substring match that ignores case under the current culture, so the placeholder
      // may sit inside longer year text; the first match returns true.
      if (year.Contains(placeholder, StringComparison.CurrentCultureIgnoreCase))
        return true;
    }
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
    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
  }

  #endregion


  #region Variables

  private static InPrintWithDOITemplateCondition _default = new InPrintWithDOITemplateCondition();

  #endregion
}
