/*
 * Combines an ordered list of reference filters into a single filter for a bound collection of
 * references. The owned collection keeps each filter's back-reference set to this instance. Name
 * and Description summarise the list, IsMatch requires every filter to accept a reference, and
 * ToQueryString renders the list as search-query text while collecting filters it cannot express.
 * Suspend and Resume keep a nesting counter, traced to telemetry, that IsSuspended exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell;

public class ReferenceFilterSet : IBindingCollectionFilter<Reference>
{
    #region Fields

    /// <summary>
    /// Created in the constructor with this set as owner; Filters hands out this one instance.
    /// </summary>
    private ReferenceFilterCollection _filters;
    /// <summary>
    /// Nesting depth of Suspend calls; nonzero means suspended.
    /// </summary>
    private int _suspendedCounter;

    #endregion

    #region Constructors

    internal ReferenceFilterSet(Project project)
    {
        Project = project;
        _filters = new ReferenceFilterCollection(this);
    }

    #endregion

    #region Properties

    public string Description
    {
        get
        {
            // Joins descriptions in list order with " > ", so A and B become "A > B"; an empty
            // list gives an empty string.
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
    
    public ReferenceFilterCollection Filters => _filters;

    internal bool ProjectCategoryAndKeywordEventsHandledExternally { get; set; }

    public bool IsEmpty => !_filters.Any();

    public bool IsSuspended => _suspendedCounter != 0;

    public string Name
    {
        get
        {
            // Zero filters show the all-references text, and one shows that filter's name. More
            // than one uses the CountFilters format with the count.
            if (!_filters.Any())
                return Strings.AllReferences;
            if (_filters.Count == 1)
                return _filters[0].Name;
            return string.Format(Strings.CountFilters, _filters.Count);
        }
    }

    public Project Project { get; private set; }

    #endregion

    #region Methods

    public bool IsMatch(Reference reference, bool requery = false)
    {
        // Every filter must accept the reference, so an empty list matches all references. Each
        // async check is run synchronously in turn, and evaluation stops at the first rejection.
        return _filters.All(filter => AsyncHelper.RunSync(async () => await filter.IsMatchAsync(reference, requery)));
    }

    public void Resume()
    {
        // The trace records the counter before it is decremented; Suspend logs it after
        // incrementing.
        Telemetry.TrackTrace($"{nameof(ReferenceFilterSet)}.Resume() was called", SeverityLevel.Verbose, ("_suspendedCounter",_suspendedCounter.ToString()));
        // Resume without a matching Suspend is ignored, keeping the counter at zero or above.
        if (_suspendedCounter > 0)
            _suspendedCounter--;
    }

    public void Suspend()
    {
        _suspendedCounter++;
        Telemetry.TrackTrace($"{nameof(ReferenceFilterSet)}.{nameof(Suspend)}()", SeverityLevel.Verbose, ("_suspendedCounter", _suspendedCounter));
    }

    internal string ToQueryString(out List<ReferenceFilter> notSupportedFilters)
    {
        var query = new StringBuilder();
        notSupportedFilters = new List<ReferenceFilter>();

        foreach (var filter in Filters)
        {
            // The first non-inverted filter gets no operator, inverted filters always get NOT, and
            // later ones get AND. For example, an inverted Keyword filter placed first yields NOT
            // followed by the keyword clause.
            var operation = filter.Invert ? "NOT" : "AND";

            if (query.Length == 0 && !filter.Invert)
                operation = string.Empty;

            switch (filter.FilterTypeInternal)
            {
                case ReferenceFilterTypeInternal.Category:
                    var vAbbr01 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceCategory).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr01, filter.Category.ToString());
                    break;

                case ReferenceFilterTypeInternal.Group:
                    var vAbbr02 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceGroup).Shortcut;
                    // Group is the shortcut-based case whose field token is written inside quotes.
                    query.AppendFormat("{0} \"{1}\": \"{2}\" ", operation, vAbbr02, filter.Group.Name);
                    break;

                case ReferenceFilterTypeInternal.Keyword:
                    var vAbbr03 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceKeyword).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr03, filter.Keyword.Name);
                    break;

                case ReferenceFilterTypeInternal.Label1:
                    // Label filters take no value from the filter and write * after the field
                    // token.
                    var vLabel1 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceLabel1).ToString();
                    query.AppendFormat("{0} \"{1}\": * ", operation, vLabel1);
                    break;
                case ReferenceFilterTypeInternal.Label2:
                    var vLabel2 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceLabel2).ToString();
                    query.AppendFormat("{0} \"{1}\": * ", operation, vLabel2);
                    break;
                case ReferenceFilterTypeInternal.Library:
                    var vAbbr04 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceLibrary).ToString();
                    query.AppendFormat("{0} \"{1}\": \"{2}\" ", operation, vAbbr04, filter.Library.Name);
                    break;
                case ReferenceFilterTypeInternal.Periodical:
                    var vAbbr05 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferencePeriodical).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr05, filter.Periodical.Name);
                    break;
                case ReferenceFilterTypeInternal.Person:
                    var vAbbr06 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferencePerson).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr06, filter.Person.FullName);
                    break;
                case ReferenceFilterTypeInternal.Publisher:
                    var vAbbr07 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferencePublisher).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr07, filter.Publisher.Name);
                    break;
                case ReferenceFilterTypeInternal.Rating:
                    var vAbbr08 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceRating).ToString();
                    // Rating and Year insert the filter's Query unquoted after the quoted field
                    // token, unlike the name-based cases.
                    query.AppendFormat("{0} \"{1}\": {2} ", operation, vAbbr08, filter.Query);
                    break;
                case ReferenceFilterTypeInternal.ReferencesWithNoCategory:
                    var vAbbr09 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceCategory).Shortcut;
                    // The no-category, no-group and no-keyword cases write ! after the field token
                    // instead of a value.
                    query.AppendFormat("{0} {1}: ! ", operation, vAbbr09);
                    break;
                case ReferenceFilterTypeInternal.ReferencesWithNoGroup:
                    var vAbbr10 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceGroup).Shortcut;
                    query.AppendFormat("{0} {1}: ! ", operation, vAbbr10);
                    break;
                case ReferenceFilterTypeInternal.ReferencesWithNoKeyword:
                    var vAbbr11 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceKeyword).Shortcut;
                    query.AppendFormat("{0} {1}: ! ", operation, vAbbr11);
                    break;
                case ReferenceFilterTypeInternal.ReferenceType:
                    var vAbbr12 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceReferenceType).Shortcut;
                    query.AppendFormat("{0} {1}: \"{2}\" ", operation, vAbbr12, filter.ReferenceType.NameLocalized);
                    break;
                case ReferenceFilterTypeInternal.SavedSearch:
                    // The saved search's own query is parenthesised and gets NOT only when
                    // inverted; the computed AND is not applied.
                    query.Append(filter.Invert ? $"NOT ({filter.SavedSearch.Query}) " : $"({filter.SavedSearch.Query}) ");
                    break;
                case ReferenceFilterTypeInternal.SeriesTitle:
                    var vAbbr13 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.SeriesTitle).ToString();
                    query.AppendFormat("{0} \"{1}\": \"{2}\" ", operation, vAbbr13, filter.SeriesTitle.Name);
                    break;
                case ReferenceFilterTypeInternal.Year:
                    var vAbbr14 = VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ReferenceYearResolved).ToString();
                    query.AppendFormat("{0} \"{1}\": {2} ", operation, vAbbr14, filter.Query.ToString());
                    break;

                default:
                    notSupportedFilters.Add(filter);
                    // continue moves to the next filter, so unsupported filters contribute no text
                    // and are reported through the out list.
                    continue;
            }
        }
        // Trimming drops the leading space left by an empty first operator and the trailing space
        // after the last clause.
        return query.ToString().Trim();
    }

    public override string ToString()
    {
        var sb = new StringBuilder();
        // Diagnostic text listing the count and each filter's ToString, e.g. "1 filters | Filter
        // 0: ...".
        sb.AppendFormat("{0} filters", Filters.Count.ToString());
        for (var i = 0; i < Filters.Count; i++)
        {
            sb.AppendFormat(" | Filter {0}: {1}", i.ToString(), Filters[i].ToString());
        }
        return sb.ToString();
    }
    #endregion

    #region IBindingCollectionFilter<Reference> Properties

    /// <summary>
    /// Explicit implementation, reachable only through the interface; reference sets report false,
    /// unlike knowledge-item sets.
    /// </summary>
    bool IBindingCollectionFilter<Reference>.ForceCheck => false;
    #endregion

}
