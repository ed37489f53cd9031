/*
 * Applies one date-time query to a dictionary of search hits keyed by entity id, in three ways:
 * CollectOptionalAsync adds matching entities from per-type candidate lists, EnsureRequiredAsync
 * removes hits without a match, and ExcludeProhibitedAsync removes hits that match. Each picks a
 * project from the first entity it finds and fetches full-text locations only when the query is a
 * full-text query for that project. Each then scans on a thread-pool task, checking the
 * cancellation token as it goes. IsDateTimeMatchAsync decides every single entity-and-property
 * test, and all three methods change the caller's hits dictionary in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ExceptionFlow = ZenlaNia.ApplicationInsights.ExceptionFlow;
using SeverityLevel = ZenlaNia.ApplicationInsights.SeverityLevel;

namespace ZenlaNia.Citavi.Search
{
    internal static class DateTimeQueryCollector
    {
        /// <summary>
        /// Widens the result: candidates from typedLists whose type owns one of the field's
        /// properties are tested, and matches are added together with related entities. Candidates
        /// already in hits are skipped before testing, which saves work and keeps Add from throwing
        /// on a duplicate key.
        /// </summary>
        public static async Task CollectOptionalAsync(Dictionary<Guid, ICitaviEntity> hits, Dictionary<Type, List<ICitaviEntity>> typedLists, DateTimeQuery dateTimeQuery, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
        {
            /// For unknown reasons, a DateTimeQuery might contain fields from multiple projects.
            /// To prevent this, we take the first valid project to retieve the text to search the full text for.

            try
            {
                // Takes the project of the first item of the first non-empty list; when every list
                // is empty the project is null and full-text matching is skipped.
                Project project = typedLists.Where(pair => pair.Value.Any()).Select(pair => pair.Value.First().Project).FirstOrDefault();

                // fullTextMatches stays null when no full-text search applies, and
                // IsDateTimeMatchAsync then rejects every FullText property.
                var fullTextMatches = project is null || !dateTimeQuery.IsFullTextTermQuery(project) ? null : await TextQueryCollector.GetFullTextLocationsAsync(project, typedLists, (TermQuery)dateTimeQuery, progress, cancellationToken);

                await Task.Run(async () =>
                {
                    foreach (var property in dateTimeQuery.DateTimeTerm.VirtualSearchField.TextNumberDateProperties)
                    {
                        // The candidate list is looked up by the property's exact component type;
                        // property types with no list are skipped.
                        if (typedLists.TryGetValue(property.ComponentType, out var typedItems))
                        {
                            foreach (ICitaviEntity item in typedItems)
                            {
                                cancellationToken.ThrowIfCancellationRequested();

                                if (!hits.ContainsKey(item.Id) && await IsDateTimeMatchAsync(dateTimeQuery, item, property, fullTextMatches))
                                {
                                    hits.Add(item.Id, item);

                                    switch (dateTimeQuery.DateTimeTerm.VirtualSearchField.VirtualSearchFieldType)
                                    {
                                        case VirtualSearchFieldType.CreatedOn:
                                        case VirtualSearchFieldType.CreatedOrModifiedOn:
                                        case VirtualSearchFieldType.ModifiedOn:
                                            // For the creation and modification timestamp fields
                                            // this continue moves to the next candidate, so only
                                            // the matching entity itself is added, without
                                            // quotations or parent reference.
                                            continue;
                                    }

                                    if (item is Reference reference)
                                    {
                                        // A matching reference pulls in its filtered quotations,
                                        // minus those already present, so they become hits as
                                        // well.
                                        hits.AddRange(reference.QuotationsFiltered.Where(quotation => !hits.ContainsKey(quotation.Id)).Select(quotation => new KeyValuePair<Guid, ICitaviEntity>(quotation.Id, quotation)));
                                    }

                                    // A matching sub-entity pulls in its parent reference when
                                    // that reference is not yet a hit.
                                    if (item is IReferenceSubEntity subentity && subentity.Reference is not null && !hits.ContainsKey(subentity.Reference.Id))
                                    {
                                        hits.Add(subentity.Reference.Id, subentity.Reference);
                                    }
                                }
                            }
                        }
                    }
                });
            }
            catch (Exception exc)
            {
                // Every exception, cancellation included, goes to telemetry at warning level and
                // is not rethrown. On cancellation the caller therefore returns normally with the
                // hits added up to that point.
                Telemetry.TrackException(exc, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
        }

        /// <summary>
        /// Narrows hits to entities that satisfy the query, through one of their own properties or,
        /// for a reference, through one of its locations, filtered quotations or tasks.
        /// Non-matching hits are collected first and removed after the scan.
        /// </summary>
        public static async Task EnsureRequiredAsync(Dictionary<Guid, ICitaviEntity> hits, DateTimeQuery dateTimeQuery, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
        {
            List<ICitaviEntity> removeList = new List<ICitaviEntity>();
            bool found = false;

            /// For unknown reasons, a DateTimeQuery might contain fields from multiple projects.
            /// To prevent this, we take the first valid project to retieve the text to search the full text for.

            Project project = hits.Select(pair => pair.Value.Project).FirstOrDefault();

            // The project comes from the first hit; with no hits it is null, full-text search is
            // skipped and the scan below has nothing to do.
            var fullTextMatches = project is null || !dateTimeQuery.IsFullTextTermQuery(project) ? null : await TextQueryCollector.GetFullTextLocationsAsync(project, hits, (TermQuery)dateTimeQuery, progress, cancellationToken);

            await Task.Run(async () =>
            {
                foreach (ICitaviEntity item in hits.Values)
                {
                    // found is reset for each hit and afterwards only ever set to true, so once
                    // any property matches, the remaining properties cannot undo it.
                    found = false;
                    foreach (var property in dateTimeQuery.DateTimeTerm.VirtualSearchField.TextNumberDateProperties)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // The property is tested on the hit itself only when it belongs to exactly
                        // the hit's runtime type; a failed test moves on to the next property.
                        if (property.ComponentType == item.GetType())
                        {
                            if (await IsDateTimeMatchAsync(dateTimeQuery, item, property, fullTextMatches))
                            {
                                found = true;
                                break;
                            }
                            continue;
                        }

                        // A property of another type is checked through a reference's children;
                        // for hits that are not references, such properties are simply ignored.
                        if (item is Reference reference)
                        {
                            switch (dateTimeQuery.DateTimeTerm.VirtualSearchField.VirtualSearchFieldType)
                            {
                                case VirtualSearchFieldType.CreatedOn:
                                case VirtualSearchFieldType.CreatedOrModifiedOn:
                                case VirtualSearchFieldType.ModifiedOn:
                                    // This continue skips to the next property, so timestamp
                                    // fields are never checked through a reference's children.
                                    continue;
                            }

                            if (property.ComponentType == typeof(Location))
                            {
                                // The break below leaves only this child loop; the property loop
                                // carries on, but found stays true.
                                foreach (Location location in reference.Locations)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();

                                    if (await IsDateTimeMatchAsync(dateTimeQuery, location, property, fullTextMatches))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            else if (property.ComponentType == typeof(KnowledgeItem))
                            {
                                foreach (KnowledgeItem quotation in reference.QuotationsFiltered)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();

                                    if (await IsDateTimeMatchAsync(dateTimeQuery, quotation, property, fullTextMatches))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            else if (property.ComponentType == typeof(TaskItem))
                            {
                                foreach (TaskItem task in reference.Tasks)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();

                                    if (await IsDateTimeMatchAsync(dateTimeQuery, task, property, fullTextMatches))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }

                    }

                    // Example: a reference checked against a quotation property keeps found true
                    // as soon as one filtered quotation matches, even if its own properties did
                    // not.
                    if (!found)
                        removeList.Add(item);
                }

                // Removal waits until the scan is done, because removing from hits while
                // enumerating hits.Values would throw InvalidOperationException. A cancellation
                // inside the scan therefore leaves hits unchanged.
                foreach (ICitaviEntity item in removeList)
                    hits.Remove(item.Id);

            });
        }

        /// <summary>
        /// Works like EnsureRequiredAsync with the outcome inverted: a hit is removed when one of
        /// its own properties, or any of a reference's locations, filtered quotations or tasks,
        /// matches the query.
        /// </summary>
        public static async Task ExcludeProhibitedAsync(Dictionary<Guid, ICitaviEntity> hits, DateTimeQuery dateTimeQuery, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
        {
            List<ICitaviEntity> removeList = new List<ICitaviEntity>();

            /// For unknown reasons, a DateTimeQuery might contain fields from multiple projects.
            /// To prevent this, we take the first valid project to retieve the text to search the full text for.

            Project project = hits.Select(pair => pair.Value.Project).FirstOrDefault();

            var fullTextMatches = project is null || !dateTimeQuery.IsFullTextTermQuery(project) ? null : await TextQueryCollector.GetFullTextLocationsAsync(project, hits, (TermQuery)dateTimeQuery, progress, cancellationToken);

            await Task.Run(async () =>
            {
                foreach (ICitaviEntity item in hits.Values)
                {
                    foreach (var property in dateTimeQuery.DateTimeTerm.VirtualSearchField.TextNumberDateProperties)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // A match on the hit itself ends the property loop for that hit.
                        if (property.ComponentType == item.GetType())
                        {
                            if (await IsDateTimeMatchAsync(dateTimeQuery, item, property, fullTextMatches))
                            {
                                removeList.Add(item);
                                break;
                            }
                            continue;
                        }

                        if (item is Reference reference)
                        {
                            switch (dateTimeQuery.DateTimeTerm.VirtualSearchField.VirtualSearchFieldType)
                            {
                                case VirtualSearchFieldType.CreatedOn:
                                case VirtualSearchFieldType.CreatedOrModifiedOn:
                                case VirtualSearchFieldType.ModifiedOn:
                                    continue;
                            }

                            if (property.ComponentType == typeof(Location))
                            {
                                foreach (Location location in reference.Locations)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();

                                    if (await IsDateTimeMatchAsync(dateTimeQuery, location, property, fullTextMatches))
                                    {
                                        // This break ends only the child loop, so a later property
                                        // can queue the same hit again. That is harmless because
                                        // Dictionary.Remove just returns false for an id already
                                        // removed.
                                        removeList.Add(item);
                                        break;
                                    }
                                }
                            }
                            else if (property.ComponentType == typeof(KnowledgeItem))
                            {
                                foreach (KnowledgeItem quotation in reference.QuotationsFiltered)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();

                                    if (await IsDateTimeMatchAsync(dateTimeQuery, quotation, property, fullTextMatches))
                                    {
                                        removeList.Add(item);
                                        break;
                                    }
                                }
                            }
                            else if (property.ComponentType == typeof(TaskItem))
                            {
                                foreach (TaskItem task in reference.Tasks)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();

                                    if (await IsDateTimeMatchAsync(dateTimeQuery, task, property, fullTextMatches))
                                    {
                                        removeList.Add(item);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Removal is deferred as in EnsureRequiredAsync, so enumeration of hits.Values is
                // not disturbed and a cancelled scan removes nothing.
                foreach (ICitaviEntity item in removeList)
                    hits.Remove(item.Id);

            });
        }

        /// <summary>
        /// Tests one property of one entity and returns false unless the field accepts this entity
        /// and property. A DateTime or nullable DateTime property is compared as a value. Any other
        /// property, or a nullable one holding null, is read as a string and searched for dates; an
        /// empty string gives false.
        /// </summary>
        private static async Task<bool> IsDateTimeMatchAsync(DateTimeQuery dateTimeQuery, ICitaviEntity item, ICitaviPropertyDescriptor property, List<Location> fullTextMatches)
        {
            if (!dateTimeQuery.DateTimeTerm.VirtualSearchField.IsEntityMatch(item, property))
                return false;

            // Full-text properties skip date comparison: they match only a term without operator
            // whose full-text search located this very item.
            if (property == LocationPropertyDescriptor.FullText)
                return dateTimeQuery.IsFullTextTermQuery(item.Project) && fullTextMatches is not null && dateTimeQuery.DateTimeTerm.RelationalOperator == RelationalOperator.None && fullTextMatches.Contains(item);

            var found = false;

            DateTime? dateTimeValue = property.DataType == typeof(DateTime) ? (DateTime?)property.GetValue(item) : null;

            if (dateTimeValue is null && property.DataType == typeof(DateTime?))
                dateTimeValue = (DateTime?)property.GetValue(item);

            // The string is fetched only when no date value exists, so the async read is skipped
            // for typed dates.
            string stringValue = dateTimeValue is not null ? null : await property.GetValueAsStringAsync(item);

            if (dateTimeValue is not null || !string.IsNullOrEmpty(stringValue))
            {
                switch (dateTimeQuery.DateTimeTerm.RelationalOperator)
                {
                    case RelationalOperator.Equals:
                        if (dateTimeValue is not null)
                        {
                            found = dateTimeValue == dateTimeQuery.DateTimeTerm.DateTime;
                        }
                        else
                        {
                            // For a string, = requires the text to be a single date and nothing
                            // else: exactly one match, starting at index 0, spanning the whole
                            // string and equal to the query value. Text holding two dates never
                            // satisfies =.
                            var matches = DateTimeInformation.Matches(stringValue);
                            found = matches.Count is 1 && matches[0].Match.Index is 0 && matches[0].Match.Length == stringValue.Length && matches[0].DateTime == dateTimeQuery.DateTimeTerm.DateTime;
                        }
                        break;

                    // On a string, the range operators succeed if any date found in it passes the
                    // comparison, so text with one early and one late date can satisfy both > and
                    // < for the same value.
                    case RelationalOperator.GreaterThan:
                        if (dateTimeValue is not null)
                            found = dateTimeValue > dateTimeQuery.DateTimeTerm.DateTime;
                        else
                            found = DateTimeInformation.Matches(stringValue).Exists(match => match.DateTime > dateTimeQuery.DateTimeTerm.DateTime);
                        break;

                    case RelationalOperator.GreaterThanOrEqual:
                        if (dateTimeValue is not null)
                            found = dateTimeValue >= dateTimeQuery.DateTimeTerm.DateTime;
                        else
                            found = DateTimeInformation.Matches(stringValue).Exists(match => match.DateTime >= dateTimeQuery.DateTimeTerm.DateTime);
                        break;

                    case RelationalOperator.LessThan:
                        if (dateTimeValue is not null)
                            found = dateTimeValue < dateTimeQuery.DateTimeTerm.DateTime;
                        else
                            found = DateTimeInformation.Matches(stringValue).Exists(match => match.DateTime < dateTimeQuery.DateTimeTerm.DateTime);
                        break;

                    case RelationalOperator.LessThanOrEqual:
                        if (dateTimeValue is not null)
                            found = dateTimeValue <= dateTimeQuery.DateTimeTerm.DateTime;
                        else
                            found = DateTimeInformation.Matches(stringValue).Exists(match => match.DateTime <= dateTimeQuery.DateTimeTerm.DateTime);
                        break;

                    // Without an operator, a query value at midnight stands for the whole day: a
                    // value at 14:30 on that day matches through the second test, while 14:30 on
                    // the next day does not. A query value with its own time needs an exact match.
                    case RelationalOperator.None:
                        if (dateTimeValue is not null)
                        {
                            if (dateTimeValue == dateTimeQuery.DateTimeTerm.DateTime)
                                found = true;

                            if (!found)
                            {
                                if (dateTimeValue.Value.TimeOfDay.TotalSeconds != 0 && dateTimeQuery.DateTimeTerm.DateTime.TimeOfDay.TotalSeconds == 0 && dateTimeValue.Value.Date == dateTimeQuery.DateTimeTerm.DateTime)
                                    found = true;
                            }
                        }
                        else
                        {
                            // The same two rules are applied to each date found in the string; one
                            // qualifying date is enough.
                            found = DateTimeInformation.Matches(stringValue).Exists(match =>
                            {
                                if (match.DateTime == dateTimeQuery.DateTimeTerm.DateTime)
                                    return true;
                                if (match.DateTime.TimeOfDay.TotalSeconds != 0 && dateTimeQuery.DateTimeTerm.DateTime.TimeOfDay.TotalSeconds == 0 && match.DateTime.Date == dateTimeQuery.DateTimeTerm.DateTime)
                                    return true;

                                return false;
                            });
                        }
                        break;
                }
            }

            return found;
        }
    }
}
