/*
 * Combines an ordered list of knowledge-item filters into one filter for a bound collection of
 * knowledge items. The owned collection keeps each filter pointing back at this set. Name and
 * Description summarise the list for display, IsMatch decides whether a knowledge item passes, and
 * ToQueryString turns the list into search-query text while collecting the filters it cannot
 * express. Suspend and Resume maintain a nesting counter that IsSuspended reports to callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell;

public class KnowledgeItemFilterSet : IBindingCollectionFilter<KnowledgeItem>
{
    #region Fields

    /// <summary>
    /// Created once in the constructor and never replaced, so Filters always returns the same
    /// instance.
    /// </summary>
    private KnowledgeItemFilterCollection _filters;
    /// <summary>
    /// Nesting depth of Suspend calls; zero means not suspended.
    /// </summary>
    private int _suspendedCounter;

    #endregion

    #region Constructors

    internal KnowledgeItemFilterSet(Project project)
    {
        Project = project;
        _filters = new KnowledgeItemFilterCollection(this);
    }

    #endregion

    #region Properties

    public string Description
    {
        get
        {
            // Descriptions are joined in list order with " > ". For example, filters described as
            // A and B give "A > B", and no filters give an empty string.
            if (!_filters.Any())
                return string.Empty;

            var sb = new StringBuilder();
            for (var i = 0; i < _filters.Count; i++)
            {
                if (i > 0)
                    sb.Append(" > ");
                sb.Append(_filters[i].Description);
            }
            return sb.ToString();
        }
    }

    public KnowledgeItemFilterCollection Filters => _filters;

    internal bool ProjectCategoryEventsHandledExternally { get; set; }

    public bool IsEmpty => !_filters.Any();

    public bool IsSuspended => _suspendedCounter != 0;

    public string Name
    {
        get
        {
            // No filters show the all-items text, and one filter shows its own name. Two or more
            // use the CountFilters format with the count, e.g. 3.
            if (!_filters.Any())
                return ControlTexts.AllKnowledgeItems;
            if (_filters.Count == 1)
                return _filters[0].Name;
            return string.Format(Strings.CountFilters, _filters.Count);
        }
    }

    public Project Project { get; private set; }

    #endregion

    #region Methods

    public bool IsMatch(KnowledgeItem knowledgeItem, bool requery = false)
    {
        // The combining rule follows the type of the first filter only. Category or Keyword lists
        // need every filter to match, while CreatedByModifiedBy, QuotationType or
        // KnowledgeItemType lists need any one. For example, two QuotationType filters where the
        // item matches only the second return true.
        if (_filters.Any() &&
            (_filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category ||
             _filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword))
        {
            // Each filter's async check is run to completion synchronously, one filter at a time,
            // and All or Any stops at the first result that settles the answer.
            return _filters.All(filter => AsyncHelper.RunSync(async () => await filter.IsMatchAsync(knowledgeItem, requery)));
        }
        else if (_filters.Any() &&
                 _filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.CreatedByModifiedBy)
        {
            return _filters.Any(filter => AsyncHelper.RunSync(async () => await filter.IsMatchAsync(knowledgeItem, requery)));
        }
        else if (_filters.Any() &&
                 (_filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.QuotationType ||
                  _filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.KnowledgeItemType))
        {
            return _filters.Any(filter => AsyncHelper.RunSync(async () => await filter.IsMatchAsync(knowledgeItem, requery)));
        }
        else if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading)
            return false;
        // Every remaining filter must match; an empty list matches every non-subheading item.
        return _filters.All(filter => AsyncHelper.RunSync(async () => await filter.IsMatchAsync(knowledgeItem, requery)));
    }

    public void Resume()
    {
        // Extra Resume calls are ignored, so the counter never drops below zero.
        if (_suspendedCounter > 0)
            _suspendedCounter--;
    }

    public void Suspend()
    {
        _suspendedCounter++;
    }

    internal string ToQueryString(out List<KnowledgeItemFilter> notSupportedFilters)
    {
        var query = new StringBuilder();
        notSupportedFilters = new List<KnowledgeItemFilter>();

        foreach (var filter in Filters)
        {
            // A leading non-inverted filter gets no operator, an inverted one always gets NOT, and
            // every later filter is joined with AND or NOT. For example, a Keyword filter followed
            // by an inverted Group filter yields the keyword clause, then NOT with the group
            // clause.
            var operation = filter.Invert ? "NOT" : "AND";

            if (query.Length == 0 && !filter.Invert)
                operation = string.Empty;

            switch (filter.FilterTypeInternal)
            {
                case KnowledgeItemFilterTypeInternal.Category:
                    var vAbbr01 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemCategory).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr01, filter.Category.ToString());
                    break;

                case KnowledgeItemFilterTypeInternal.CreatedByModifiedBy:
                    // Both a creator clause and a modifier clause may be written for one filter,
                    // each with the same operator. The stored values are resolved through the
                    // project's contacts to full names.
                    if (!string.IsNullOrEmpty(filter.CreatedBy))
                    {
                        var vCreatedBy = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemCreatedBy).ToString();
                        var contact = Project.Contacts.Get(filter.CreatedBy);
                        query.AppendFormat("{0} \"{1}\": \"{2}\" ", operation, vCreatedBy, contact.FullName);
                    }
                    if (!string.IsNullOrEmpty(filter.ModifiedBy))
                    {
                        var vModifiedBy = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemModifiedBy).ToString();
                        var contact = Project.Contacts.Get(filter.ModifiedBy);
                        query.AppendFormat("{0} \"{1}\": \"{2}\" ", operation, vModifiedBy, contact.FullName);
                    }
                    break;

                case KnowledgeItemFilterTypeInternal.Group:
                    var vAbbr02 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemGroup).Shortcut;
                    query.AppendFormat("{0} \"{1}\": \"{2}\" ", operation, vAbbr02, filter.Group.Name);
                    break;

                case KnowledgeItemFilterTypeInternal.Keyword:
                    var vAbbr03 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemKeyword).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr03, filter.Keyword.Name);
                    break;

                case KnowledgeItemFilterTypeInternal.Periodical:
                    var vAbbr04 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferencePeriodical).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr04, filter.Periodical.Name);
                    break;

                case KnowledgeItemFilterTypeInternal.Person:
                    var vAbbr05 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferencePerson).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr05, filter.Person.FullName);
                    break;

                // For the no-category, no-group and no-keyword cases, the field token is followed
                // by ! instead of a quoted value.
                case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoCategory:
                    var vAbbr06 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemCategory).Shortcut;
                    query.AppendFormat("{0} {1}: ! ", operation, vAbbr06);
                    break;
                case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoGroup:
                    var vAbbr07 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemGroup).Shortcut;
                    query.AppendFormat("{0} {1}: ! ", operation, vAbbr07);
                    break;
                case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoKeyword:
                    var vAbbr08 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemKeyword).Shortcut;
                    query.AppendFormat("{0} {1}: ! ", operation, vAbbr08);
                    break;

                case KnowledgeItemFilterTypeInternal.QuotationType:
                    var vAbbr09 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.QuotationType).ToString();
                    query.AppendFormat("{0} \"{1}\": \"{2}\" ", operation, vAbbr09, ResourceHelper.GetEnumName(filter.QuotationType));
                    break;

                case KnowledgeItemFilterTypeInternal.SavedSearch:
                    // A saved search ignores the computed operator: its own query is wrapped in
                    // parentheses and prefixed with NOT only when inverted.
                    query.Append(filter.Invert ? $"NOT ({filter.SavedSearch.Query}) " : $"({filter.SavedSearch.Query}) ");
                    break;

                case KnowledgeItemFilterTypeInternal.SeriesTitle:
                    var vAbbr10 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemSeriesTitle).ToString();
                    query.AppendFormat("{0} \"{1}\": \"{2}\" ", operation, vAbbr10, filter.SeriesTitle.Name);
                    break;

                default:
                    notSupportedFilters.Add(filter);
                    // Inside the foreach, continue skips to the next filter, so unsupported
                    // filters add nothing to the query and are returned to the caller.
                    continue;
            }
        }
        // An empty leading operator leaves a leading space and every clause ends with one, so
        // trimming removes both.
        return query.ToString().Trim();
    }

    public override string ToString()
    {
        var sb = new StringBuilder();
        // Diagnostic text such as "2 filters | Filter 0: ... | Filter 1: ...", built from each
        // filter's own ToString.
        sb.AppendFormat("{0} filters", Filters.Count.ToString());
        for (var i = 0; i < Filters.Count; i++)
        {
            sb.AppendFormat(" | Filter {0}: {1}", i.ToString(), Filters[i].ToString());
        }
        return sb.ToString();
    }
    #endregion

    #region IBindingCollectionFilter<KnowledgeItem> Properties

    /// <summary>
    /// Implemented explicitly, so it is reachable only through the interface; knowledge-item sets
    /// report true here and reference sets report false.
    /// </summary>
    bool IBindingCollectionFilter<KnowledgeItem>.ForceCheck => true;
    #endregion
}
