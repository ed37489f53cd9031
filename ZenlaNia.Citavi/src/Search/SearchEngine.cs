/*
 * Holds the search-side types for query settings, character-level reading, hit lists, boolean
 * query trees, and evaluation of "field is empty" (null) and "field is filled" (exists) queries.
 * BooleanQuery keeps its clauses in a ClauseCollection, which gives each added BooleanClause a
 * back-link so the clause can find its own position when the query is turned into text.
 * NullQueryCollector and ExistsQueryCollector each work on one shared Guid-keyed hits dictionary.
 * CollectOptionalAsync adds entities found in the per-type lists. EnsureRequiredAsync removes hits
 * that fail the query, and ExcludeProhibitedAsync removes hits that pass it. Each of these runs
 * its body with Task.Run and changes the dictionary in place, so two of them must not run at once
 * on the same dictionary, because Dictionary is not thread-safe.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;



namespace ZenlaNia.Citavi.Search
{

     /// <summary>
     /// Search options bag; the Query* flags choose which entity kinds take part, and the match and
     /// ignore flags are plain auto-properties that default to false.
     /// </summary>
     public class QuerySettings
     {
          /// <summary>
          /// All entity-kind flags start as true, so a new settings object searches every kind
          /// until a caller switches some off.
          /// </summary>
          private bool _queryAnnotations = true;
          private bool _queryCategories = true;
          private bool _queryEntityLinks = true;
          private bool _queryGroups = true;
          private bool _queryKeywords = true;
          private bool _queryKnowledgeItems = true;
          private bool _queryLibraries = true;
          private bool _queryLocations = true;
          private bool _queryPeriodicals = true;
          private bool _queryPersons = true;
          private bool _queryPublishers = true;
          private bool _queryReferences = true;
          private bool _querySeriesTitles = true;
          private bool _queryTaskItems = true;

          #region Public Properties

          /// <summary>
          /// Defaults to false, like the other auto-properties here.
          /// </summary>
          public bool IgnoreBibTeXKey { get; set; }

          /// <summary>
          /// Returns or sets whether Citation Keys should be ignored or not.
          /// </summary>
          public bool IgnoreCitationKey { get; set; }

          /// <summary>
          /// Returns <see langword="true"/> if case-sensitive search is enabled.
          /// </summary>
          public bool MatchCase { get; set; }

          /// <summary>
          /// Returns <see langword="true"/> if whole-word search is enabled.
          /// </summary>
          public bool MatchWholeWord { get; set; }

          /// <summary>
          /// Returns <see langword="true"/> if diacritic-insensitive search is enabled.
          /// </summary>
          public bool MatchEquivalentCharacters { get; set; }

          /// <summary>
          /// Plain pass-through to the backing field; every Query* property below follows the same
          /// pattern with no extra logic.
          /// </summary>
          public bool QueryAnnotations
          {
               get { return _queryAnnotations; }
               set { _queryAnnotations = value; }
          }

          public bool QueryCategories
          {
               get { return _queryCategories; }
               set { _queryCategories = value; }
          }

          public bool QueryEntityLinks
          {
               get { return _queryEntityLinks; }
               set { _queryEntityLinks = value; }
          }

          public bool QueryGroups
          {
               get { return _queryGroups; }
               set { _queryGroups = value; }
          }

          public bool QueryKeywords
          {
               get { return _queryKeywords; }
               set { _queryKeywords = value; }
          }

          public bool QueryKnowledgeItems
          {
               get { return _queryKnowledgeItems; }
               set { _queryKnowledgeItems = value; }
          }

          public bool QueryLibraries
          {
               get { return _queryLibraries; }
               set { _queryLibraries = value; }
          }

          public bool QueryLocations
          {
               get { return _queryLocations; }
               set { _queryLocations = value; }
          }

          public bool QueryPeriodicals
          {
               get { return _queryPeriodicals; }
               set { _queryPeriodicals = value; }
          }

          public bool QueryPersons
          {
               get { return _queryPersons; }
               set { _queryPersons = value; }
          }

          public bool QueryPublishers
          {
               get { return _queryPublishers; }
               set { _queryPublishers = value; }
          }

          public bool QueryReferences
          {
               get { return _queryReferences; }
               set { _queryReferences = value; }
          }

          public bool QuerySeriesTitles
          {
               get { return _querySeriesTitles; }
               set { _querySeriesTitles = value; }
          }

          public bool QueryTaskItems
          {
               get { return _queryTaskItems; }
               set { _queryTaskItems = value; }
          }
          #endregion
     }
     /// <summary>
     /// Reads the whole text into memory, then walks it by index while tracking a 1-based line and
     /// column; for "ab\nc", Column is 2 after 'a', 3 after 'b', and after '\n' Line is 2 and
     /// Column is 1, so Column is always the column of the next character.
     /// </summary>
     class CharReader
     {
          /// <summary>
          /// The full content of the reader, kept so Peek and UnGet can work by index.
          /// </summary>
          private string _file;
          private int _col = 1;
          private int _line = 1;
          /// <summary>
          /// Index of the next character GetNext will return; it starts at 0.
          /// </summary>
          private int _ptr;

          /// <summary>
          /// Consumes and closes the given reader, so the caller cannot read from it afterwards.
          /// </summary>
          public CharReader(TextReader textReader)
          {
               _file = textReader.ReadToEnd();
               textReader.Close();
          }

          public int Column
          {
               get { return _col; }
          }

          public int Line
          {
               get { return _line; }
          }

          /// <summary>
          /// True once the index reaches the text length; for empty text it is true from the start.
          /// </summary>
          public bool Eos()
          {
               return _ptr >= _file.Length;
          }

          /// <summary>
          /// Returns '\0' at the end without moving, so a real '\0' in the text looks the same as
          /// the end; use Eos to tell them apart.
          /// </summary>
          public char GetNext()
          {
               if (Eos())
                    return '\0';

               char c = _file[_ptr++];
               _col++;
               if (c == '\n')
               {
                    _line++;
                    _col = 1;
               }
               return c;
          }

          /// <summary>
          /// Looks at the next character without moving the index or changing Line and Column.
          /// </summary>
          public char Peek()
          {
               if (Eos())
                    return '\0';

               return _file[_ptr];
          }

          /// <summary>
          /// Only moves the index back; Line and Column keep the values GetNext left, so ungetting
          /// a newline does not step the line back.
          /// </summary>
          public void UnGet()
          {
               _ptr--;
               // Calling this at the very start throws instead of reading before the text.
               if (_ptr < 0)
                    throw new Exception("error : FileReader.UnGet : ungetted first char");
          }
     }

     /// <summary>
     /// The hits recorded for one entity, exposed as read-only to callers while its own methods
     /// change the wrapped list through InnerItems.
     /// </summary>
     public class PropertyHitCollection : System.Collections.ObjectModel.ReadOnlyCollection<PropertyHit>
     {
          #region Constructors & Destructors

          /// <summary>
          /// The base wraps this new List, so Items is that List and the cast in InnerItems
          /// succeeds.
          /// </summary>
          internal PropertyHitCollection(ICitaviEntity item) : base(new List<PropertyHit>())
          {
               _item = item;
          }
          #endregion

          #region Internal Properties

          /// <summary>
          /// Gives mutable access to the list that the read-only base wraps; changes show up at
          /// once through the public read-only view.
          /// </summary>
          internal List<PropertyHit> InnerItems { get { return Items as List<PropertyHit>; } }
          #endregion

          #region Public Properties

          public ICitaviEntity Item { get { return _item; } }
          #endregion

          #region Public Methods
          /// <summary>
          /// Appends by inserting at Count, so it shares Insert's creation of the hit.
          /// </summary>
          public PropertyHit Add(ICitaviEntity item, ICitaviPropertyDescriptor property)
          {
               return Insert(Count, item, property);
          }

          /// <summary>
          /// Uses object.Equals, so a hit matches only when its enum has the same enum type and the
          /// same value; equal numbers from different enum types do not match.
          /// </summary>
          public bool ContainsPropertyId(Enum propertyId)
          {
               return InnerItems.Exists(propertyHit => Equals(propertyHit.Property.PropertyEnum, propertyId));
          }

          /// <summary>
          /// The item stored on the hit is the argument, not this collection's Item, so the two can
          /// differ; an index outside 0..Count makes List.Insert throw ArgumentOutOfRangeException.
          /// </summary>
          public PropertyHit Insert(int index, ICitaviEntity item, ICitaviPropertyDescriptor property)
          {
               var propertyHit = new PropertyHit(item, property);
               InnerItems.Insert(index, propertyHit);
               return propertyHit;
          }

          /// <summary>
          /// Does nothing if the hit is not in the list, since List.Remove only reports false.
          /// </summary>
          public void Remove(PropertyHit propertyHit)
          {
               InnerItems.Remove(propertyHit);
          }

          /// <summary>
          /// A Reference gets a comparer built from its ReferenceType, and any other entity uses
          /// the default comparer; List.Sort is not stable, so hits that compare equal may change
          /// their order.
          /// </summary>
          public void Sort()
          {
               var reference = _item as Reference;
               if (reference is null)
               {
                    InnerItems.Sort(PropertyHitCollectionComparer.Default);
               }
               else
               {
                    InnerItems.Sort(new PropertyHitCollectionComparer(reference.ReferenceType));
               }
          }
          #endregion

          #region Private Fields

          /// <summary>
          /// The entity these hits belong to, set once by the constructor.
          /// </summary>
          private ICitaviEntity _item;
          #endregion
     }

     /// <summary>
     /// One operand of a BooleanQuery: a sub-query with required and prohibited flags, plus a link
     /// to the collection that holds it once it has been added.
     /// </summary>
     public class BooleanClause
     {
          #region Constructors & Destructors

          public BooleanClause(Query query, bool required, bool prohibited)
          {
               _query = query;
               _required = required;
               _prohibited = prohibited;
          }
          #endregion

          #region Public Properties

          /// <summary>
          /// Null until ClauseCollection.Add sets it.
          /// </summary>
          public ClauseCollection Clauses
          {
               get { return _clauses; }
          }

          /// <summary>
          /// Linear search in the owning collection; it throws NullReferenceException if the clause
          /// has not been added yet, because Clauses is still null.
          /// </summary>
          public int Index
          {
               get { return Clauses.IndexOf(this); }
          }

          public bool Prohibited
          {
               get { return _prohibited; }
          }

          public Query Query
          {
               get { return _query; }
          }

          /// <summary>
          /// Required can change after construction, while Prohibited is fixed by the constructor.
          /// </summary>
          public bool Required
          {
               get { return _required; }
               set { _required = value; }
          }
          #endregion

          #region Internal Methods
          /// <summary>
          /// Called by ClauseCollection.Add; a clause added to a second collection points only to
          /// the last one.
          /// </summary>
          internal void SetClauses(ClauseCollection clauses)
          {
               _clauses = clauses;
          }
          #endregion

          #region Private Fields

          private ClauseCollection _clauses;
          private bool _prohibited;
          private Query _query;
          private bool _required;
          #endregion
     }

     /// <summary>
     /// A tree of clauses; ToString writes it as infix text using NOT, AND and OR prefixes, with
     /// nested boolean queries in parentheses.
     /// </summary>
     public class BooleanQuery : Query
     {
          #region Constructors & Destructors

          public BooleanQuery() { }
          #endregion

          #region Public Properties

          /// <summary>
          /// A boolean query never counts as narrowing the previous query.
          /// </summary>
          public override bool TreatAsRestrictionOfPreviousQuery
          {
               get { return false; }
          }

          public ClauseCollection Clauses
          {
               get { return _clauses; }
          }

          public override QueryType QueryType
          {
               get { return QueryType.Boolean; }
          }
          #endregion

          #region Public Methods

          /// <summary>
          /// Builds the clause and adds it through ClauseCollection.Add, which also sets the
          /// clause's back-link.
          /// </summary>
          public void Add(Query query, bool required, bool prohibited)
          {
               _clauses.Add(new BooleanClause(query, required, prohibited));
          }

          public void Add(BooleanClause clause)
          {
               _clauses.Add(clause);
          }

          /// <summary>
          /// Each clause gets a prefix from its flags: NOT if prohibited (even first), AND if
          /// required and not first, OR if optional and not first. For clauses a (required), b
          /// (optional) and c (prohibited) the result is "a OR b NOT c".
          /// </summary>
          public override string ToString()
          {
               var result = new StringBuilder();

               for (int i = 0; i < _clauses.Count; i++)
               {
                    var clause = _clauses[i];
                    if (clause.Prohibited)
                    {
                         result.Append("NOT ");
                    }
                    else if (clause.Required)
                    {
                         // The position comes from the clause's owning collection, which is this
                         // query's list when the clause was added here, so only the first clause
                         // skips the operator.
                         if (clause.Clauses.IndexOf(clause) != 0)
                         {
                              result.Append("AND ");
                         }
                    }
                    else
                    {
                         if (clause.Clauses.IndexOf(clause) != 0)
                         {
                              result.Append("OR ");
                         }
                    }
                    // A nested BooleanQuery is wrapped in parentheses so its own operators stay
                    // grouped.
                    if (clause.Query is BooleanQuery)
                    {
                         result.Append("(");
                         result.Append(clause.Query.ToString());
                         result.Append(")");
                    }
                    else
                    {
                         // Any clause query that is neither BooleanQuery nor TermQuery makes this
                         // cast throw InvalidCastException; ExistsQuery and NullQuery derive from
                         // TermQuery and pass.
                         var termQuery = (TermQuery)clause.Query;
                         result.Append(termQuery.ToString());
                    }

                    // A space goes only between clauses, so the text has no trailing space.
                    if (i != _clauses.Count - 1)
                    {
                         result.Append(" ");
                    }
               }

               return result.ToString();
          }
          #endregion

          #region Private Fields

          /// <summary>
          /// Created with the instance, so Clauses is never null.
          /// </summary>
          private ClauseCollection _clauses = new ClauseCollection();
          #endregion
     }

     /// <summary>
     /// Read-only to outside code except through Add, which also records the back-link on each
     /// clause.
     /// </summary>
     public class ClauseCollection : System.Collections.ObjectModel.ReadOnlyCollection<BooleanClause>
     {
          #region Constructors & Destructors

          /// <summary>
          /// Only this assembly can create one; the wrapped List is what Items returns, so Add can
          /// append to it.
          /// </summary>
          internal ClauseCollection() : base(new List<BooleanClause>()) { }
          #endregion

          #region Public Methods

          /// <summary>
          /// The back-link is set before appending, so Index and BooleanQuery.ToString can find the
          /// clause as soon as it is in the list.
          /// </summary>
          public void Add(BooleanClause item)
          {
               item.SetClauses(this);
               Items.Add(item);
          }
          #endregion
     }



     /// <summary>
     /// Evaluates a null ("field is empty") query against a shared hits dictionary: collecting for
     /// optional clauses, filtering for required ones, and removing for prohibited ones.
     /// </summary>
     internal static class NullQueryCollector
     {
          /// <summary>
          /// An entity is added only if it is empty for some listed property and is not filled for
          /// any other property that applies to it. For example, a Reference with an empty title
          /// and a set year is first staged on title, then marked a conflict on year, and so it is
          /// left out.
          /// </summary>
          public static Task CollectOptionalAsync(Dictionary<Guid, ICitaviEntity> hits, Dictionary<Type, List<ICitaviEntity>> typedLists, NullQuery nullQuery, CancellationToken cancellationToken)
          {
               // If the token is already cancelled, Task.Run does not start the work; later,
               // ThrowIfCancellationRequested ends the task as cancelled.
               return Task.Run(CollectOptional, cancellationToken);

               void CollectOptional()
               {
                    // Matches are staged here rather than added to hits at once, so a conflict
                    // found by a later property can still veto them.
                    var matches = new Dictionary<Guid, ICitaviEntity>();
                    // Ids of entities found to hold a value for some applicable property; these
                    // are never added from matches.
                    var forwardConflicts = new HashSet<Guid>();

                    // The location full-text property is left out of every null check in this
                    // class.
                    foreach (var property in nullQuery.NullTerm.VirtualSearchField.NullExistsProperties.Except(new[] { LocationPropertyDescriptor.FullText }))
                    {
                         // Properties whose owning type has no list are skipped.
                         if (typedLists.TryGetValue(property.ComponentType, out var items))
                         {
                              foreach (var item in items)
                              {
                                   cancellationToken.ThrowIfCancellationRequested();
                                   if (!hits.ContainsKey(item.Id) && !forwardConflicts.Contains(item.Id))
                                   {
                                        if (IsNullMatch(nullQuery, item, property))
                                        {
                                             if (!matches.ContainsKey(item.Id))
                                             {
                                                  matches.Add(item.Id, item);

                                                  // Quotations of a matched reference go straight into
                                                  // hits, so the conflict check at the end does not
                                                  // filter them.
                                                  if (item is Reference reference)
                                                  {
                                                       hits.AddRange(reference.QuotationsFiltered.Where(quotation => !hits.ContainsKey(quotation.Id)).Select(quotation => new KeyValuePair<Guid, ICitaviEntity>(quotation.Id, quotation)));
                                                  }

                                                  // The parent of a matched sub-entity is staged as
                                                  // well, so it is also subject to the final conflict
                                                  // check.
                                                  if (item is IReferenceSubEntity referenceSubEntity)
                                                  {
                                                       if (referenceSubEntity.Reference != null && !matches.ContainsKey(referenceSubEntity.Reference.Id))
                                                       {
                                                            matches.Add(referenceSubEntity.Reference.Id, referenceSubEntity.Reference);
                                                       }
                                                  }
                                             }
                                        }
                                        else
                                        {
                                             // A core field that the reference lacks neither
                                             // matches nor vetoes, because IsNullMatch returns
                                             // false for it and this check keeps it out of the
                                             // conflicts.
                                             if (!IsReferenceSpecificPropertyMissing(item, property))
                                             {
                                                  forwardConflicts.Add(item.Id);
                                             }
                                        }
                                   }
                              }
                         }
                    }

                    // Merges the staged matches, skipping conflicts and ids that quotations may
                    // already have added.
                    foreach (var kvp in matches)
                    {
                         if (!forwardConflicts.Contains(kvp.Key) && !hits.ContainsKey(kvp.Key))
                         {
                              hits.Add(kvp.Key, kvp.Value);
                         }
                    }
               }
          }


          /// <summary>
          /// Keeps only hits that are empty for at least one property, either directly on the hit
          /// or, for a Reference, through one of its locations, filtered quotations or tasks.
          /// </summary>
          public static Task EnsureRequiredAsync(Dictionary<Guid, ICitaviEntity> hits, NullQuery nullQuery, CancellationToken cancellationToken)
          {
               return Task.Run(EnsureRequired, cancellationToken);

               void EnsureRequired()
               {
                    // Removals are collected and applied after the loop, because removing from a
                    // Dictionary while enumerating it throws.
                    var toRemove = new List<ICitaviEntity>();
                    foreach (var item in hits.Values)
                    {
                         var matches = false;
                         foreach (var property in nullQuery.NullTerm.VirtualSearchField.NullExistsProperties.Except(new[] { LocationPropertyDescriptor.FullText }))
                         {
                              cancellationToken.ThrowIfCancellationRequested();
                              // Needs the exact runtime type; a subclass of the property's
                              // component type does not count as a direct match.
                              if (property.ComponentType == item.GetType())
                              {
                                   if (!IsNullMatch(nullQuery, item, property))
                                   {
                                        // An empty check that fails here does not rule the item
                                        // out; the next property may still match.
                                        continue;
                                   }
                                   matches = true;
                                   break;
                              }

                              // Reference hits are judged through their child entities when the
                              // property belongs to a child type.
                              if (item is Reference reference)
                              {
                                   if (property.ComponentType == typeof(Location))
                                   {
                                        foreach (var location in reference.Locations)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsNullMatch(nullQuery, location, property))
                                             {
                                                  matches = true;
                                                  break;
                                             }
                                        }

                                        // Once matches is true it never resets, so later
                                        // properties are still visited but cannot undo the match.
                                        if (!matches)
                                        {
                                             continue;
                                        }
                                   }

                                   if (property.ComponentType == typeof(KnowledgeItem))
                                   {
                                        foreach (var quotation in reference.QuotationsFiltered)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsNullMatch(nullQuery, quotation, property))
                                             {
                                                  matches = true;
                                                  break;
                                             }
                                        }

                                        if (!matches)
                                        {
                                             continue;
                                        }
                                   }

                                   if (property.ComponentType == typeof(TaskItem))
                                   {
                                        foreach (var task in reference.Tasks)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsNullMatch(nullQuery, task, property))
                                             {
                                                  matches = true;
                                                  break;
                                             }
                                        }

                                        if (!matches)
                                        {
                                             continue;
                                        }
                                   }
                              }
                         }

                         // Hits that matched no property at all are queued for removal.
                         if (!matches)
                         {
                              toRemove.Add(item);
                         }
                    }

                    foreach (var item in toRemove)
                    {
                         hits.Remove(item.Id);
                    }
               }
          }


          /// <summary>
          /// Removes every hit that is empty for any property, checked directly or, for a
          /// Reference, on any location, filtered quotation or task.
          /// </summary>
          public static Task ExcludeProhibitedAsync(Dictionary<Guid, ICitaviEntity> hits, NullQuery nullQuery, CancellationToken cancellationToken)
          {
               return Task.Run(ExcludeProhibited, cancellationToken);

               void ExcludeProhibited()
               {
                    var toRemove = new List<ICitaviEntity>();
                    foreach (var item in hits.Values)
                    {
                         foreach (var property in nullQuery.NullTerm.VirtualSearchField.NullExistsProperties.Except(new[] { LocationPropertyDescriptor.FullText }))
                         {
                              cancellationToken.ThrowIfCancellationRequested();
                              if (property.ComponentType == item.GetType())
                              {
                                   if (!IsNullMatch(nullQuery, item, property))
                                   {
                                        continue;
                                   }

                                   // The break ends the property loop for this item; a child match
                                   // below only moves on to the next property, so an item can be
                                   // queued twice, which is harmless because removing a missing
                                   // key just returns false.
                                   toRemove.Add(item);
                                   break;
                              }

                              if (item is Reference reference)
                              {
                                   if (property.ComponentType == typeof(Location))
                                   {
                                        foreach (var location in reference.Locations)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsNullMatch(nullQuery, location, property))
                                             {
                                                  toRemove.Add(item);
                                                  break;
                                             }
                                        }

                                        // Skips the remaining type checks for this property, since
                                        // its type is already known to be Location.
                                        continue;
                                   }

                                   if (property.ComponentType == typeof(KnowledgeItem))
                                   {
                                        foreach (var quotation in reference.QuotationsFiltered)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsNullMatch(nullQuery, quotation, property))
                                             {
                                                  toRemove.Add(item);
                                                  break;
                                             }
                                        }

                                        continue;
                                   }

                                   if (property.ComponentType == typeof(TaskItem))
                                   {
                                        foreach (var task in reference.Tasks)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsNullMatch(nullQuery, task, property))
                                             {
                                                  toRemove.Add(item);
                                                  break;
                                             }
                                        }
                                   }
                              }
                         }
                    }

                    foreach (var item in toRemove)
                    {
                         hits.Remove(item.Id);
                    }
               }
          }

          /// <summary>
          /// By value kind: an empty string-like value or false counts as null when the field
          /// matches the item; an entity value counts when the field does NOT match that entity;
          /// null counts when the field matches; an empty collection always counts; a collection of
          /// entities counts only if none match; any other value never counts.
          /// </summary>
          private static bool IsNullMatch(NullQuery query, ICitaviEntity item, ICitaviPropertyDescriptor property)
          {
               bool isMatch = false;

               // A core field that the reference lacks is never a null match.
               if (!IsReferenceSpecificPropertyMissing(item, property))
               {
                    var value = property.GetValue(item);

                    // Isbn, PageRange and PageNumber are judged only by whether their ToString
                    // text is empty.
                    if (value is string || value is Isbn || value is PageRange || value is PageNumber)
                    {
                         isMatch = string.IsNullOrEmpty(value.ToString()) && query.NullTerm.VirtualSearchField.IsEntityMatch(item, property);
                    }
                    else if (value is bool b)
                    {
                         isMatch = !b && query.NullTerm.VirtualSearchField.IsEntityMatch(item, property);
                    }
                    else if (value is ICitaviEntity citaviEntityValue)
                    {
                         isMatch = !query.NullTerm.VirtualSearchField.IsEntityMatch(citaviEntityValue, property);
                    }
                    else if (value == null)
                    {
                         isMatch = query.NullTerm.VirtualSearchField.IsEntityMatch(item, property);
                    }
                    else
                    {
                         if (value is not ICollection collection)
                         {
                              // In this branch value is already known to be non-null, so other
                              // scalar values never count as null.
                              isMatch = value == null && query.NullTerm.VirtualSearchField.IsEntityMatch(item, property);
                         }
                         else
                         {
                              // An empty collection matches without consulting the field at all.
                              if (collection.Count == 0)
                              {
                                   isMatch = true;
                              }
                              else
                              {
                                   // Only the first element's type is checked; the foreach cast
                                   // below throws InvalidCastException if a later element is not
                                   // an ICitaviEntity.
                                   var collEnum = collection.GetEnumerator();
                                   collEnum.MoveNext();

                                   if (collEnum.Current is not ICitaviEntity)
                                   {
                                        return false;
                                   }

                                   isMatch = true;
                                   foreach (ICitaviEntity obj in collection)
                                   {
                                        if (query.NullTerm.VirtualSearchField.IsEntityMatch(obj, property))
                                        {
                                             isMatch = false;
                                             break;
                                        }
                                   }
                              }
                         }
                    }
               }

               return isMatch;
          }
          /// <summary>
          /// True only when the property is a reference core field and the item is a Reference
          /// without that core field; for any other item or property it is false.
          /// </summary>
          private static bool IsReferenceSpecificPropertyMissing(ICitaviEntity item, ICitaviPropertyDescriptor property)
          {
               if (property is ReferencePropertyDescriptor p && p.IsCoreField)
               {
                    if (item is Reference r)
                    {
                         if (!r.HasCoreField(p.CoreFieldId))
                         {
                              return true;
                         }
                    }
               }

               return false;
          }
     }

     /// <summary>
     /// The counterpart of NullQueryCollector for exists ("field is filled") queries; it uses the
     /// same three-step pattern on the shared hits dictionary.
     /// </summary>
     internal static class ExistsQueryCollector
     {
          /// <summary>
          /// Unlike the null collector, nothing is staged and there is no conflict check: an entity
          /// is added as soon as any property holds a value, together with its filtered quotations
          /// and its parent reference.
          /// </summary>
          public static Task CollectOptionalAsync(Dictionary<Guid, ICitaviEntity> hits, Dictionary<Type, List<ICitaviEntity>> typedLists, ExistsQuery existsQuery, CancellationToken cancellationToken)
          {
               return Task.Run(CollectOptional, cancellationToken);

               void CollectOptional()
               {
                    foreach (var property in existsQuery.ExistsTerm.VirtualSearchField.NullExistsProperties.Except(new[] { LocationPropertyDescriptor.FullText }))
                    {
                         if (typedLists.TryGetValue(property.ComponentType, out var items))
                         {
                              foreach (var item in items)
                              {
                                   cancellationToken.ThrowIfCancellationRequested();
                                   // Checking ContainsKey first stops Dictionary.Add from throwing
                                   // ArgumentException on an id already collected through another
                                   // property or a parent reference.
                                   if (!hits.ContainsKey(item.Id) && IsExistsMatch(existsQuery, item, property))
                                   {

                                        hits.Add(item.Id, item);
                                        if (item is Reference reference)
                                        {
                                             hits.AddRange(reference.QuotationsFiltered.Where(quotation => !hits.ContainsKey(quotation.Id)).Select(quotation => new KeyValuePair<Guid, ICitaviEntity>(quotation.Id, quotation)));
                                        }

                                        if (item is IReferenceSubEntity referenceSubEntity)
                                        {
                                             if (referenceSubEntity.Reference != null && !hits.ContainsKey(referenceSubEntity.Reference.Id))
                                             {
                                                  hits.Add(referenceSubEntity.Reference.Id, referenceSubEntity.Reference);
                                             }
                                        }
                                   }
                              }
                         }
                    }
               }
          }

          /// <summary>
          /// Keeps only hits that hold a value for at least one property, directly or through a
          /// Reference's locations, filtered quotations or tasks; otherwise it mirrors
          /// NullQueryCollector.EnsureRequiredAsync.
          /// </summary>
          public static Task EnsureRequiredAsync(Dictionary<Guid, ICitaviEntity> hits, ExistsQuery existsQuery, CancellationToken cancellationToken)
          {
               return Task.Run(EnsureRequired, cancellationToken);

               void EnsureRequired()
               {
                    // Removals are deferred until enumeration of hits has finished.
                    var toRemove = new List<ICitaviEntity>();
                    foreach (var item in hits.Values)
                    {
                         var matches = false;
                         foreach (var property in existsQuery.ExistsTerm.VirtualSearchField.NullExistsProperties.Except(new[] { LocationPropertyDescriptor.FullText }))
                         {
                              cancellationToken.ThrowIfCancellationRequested();
                              if (property.ComponentType == item.GetType())
                              {
                                   if (!IsExistsMatch(existsQuery, item, property))
                                   {
                                        continue;
                                   }

                                   matches = true;
                                   break;
                              }

                              if (item is Reference reference)
                              {
                                   if (property.ComponentType == typeof(Location))
                                   {
                                        foreach (var location in reference.Locations)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsExistsMatch(existsQuery, location, property))
                                             {
                                                  matches = true;
                                                  break;
                                             }
                                        }

                                        if (!matches)
                                        {
                                             continue;
                                        }
                                   }

                                   if (property.ComponentType == typeof(KnowledgeItem))
                                   {
                                        foreach (var quotation in reference.QuotationsFiltered)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsExistsMatch(existsQuery, quotation, property))
                                             {
                                                  matches = true;
                                                  break;
                                             }
                                        }

                                        if (!matches)
                                        {
                                             continue;
                                        }
                                   }

                                   if (property.ComponentType == typeof(TaskItem))
                                   {
                                        foreach (var task in reference.Tasks)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsExistsMatch(existsQuery, task, property))
                                             {
                                                  matches = true;
                                                  break;
                                             }
                                        }

                                        if (!matches)
                                        {
                                             continue;
                                        }
                                   }
                              }
                         }

                         if (!matches)
                         {
                              toRemove.Add(item);
                         }
                    }

                    foreach (var item in toRemove)
                    {
                         hits.Remove(item.Id);
                    }
               }
          }

          /// <summary>
          /// Removes hits that hold a value for any property, directly or through a Reference's
          /// children; otherwise it mirrors NullQueryCollector.ExcludeProhibitedAsync.
          /// </summary>
          public static Task ExcludeProhibitedAsync(Dictionary<Guid, ICitaviEntity> hits, ExistsQuery existsQuery, CancellationToken cancellationToken)
          {
               return Task.Run(ExcludeProhibited, cancellationToken);

               void ExcludeProhibited()
               {
                    var toRemove = new List<ICitaviEntity>();
                    foreach (var item in hits.Values)
                    {
                         foreach (var property in existsQuery.ExistsTerm.VirtualSearchField.NullExistsProperties.Except(new[] { LocationPropertyDescriptor.FullText }))
                         {
                              cancellationToken.ThrowIfCancellationRequested();
                              if (property.ComponentType == item.GetType())
                              {
                                   if (!IsExistsMatch(existsQuery, item, property))
                                   {
                                        continue;
                                   }

                                   toRemove.Add(item);
                                   break;
                              }

                              if (item is Reference reference)
                              {
                                   if (property.ComponentType == typeof(Location))
                                   {
                                        foreach (var location in reference.Locations)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsExistsMatch(existsQuery, location, property))
                                             {
                                                  toRemove.Add(item);
                                                  break;
                                             }
                                        }

                                        // Leaves the later type checks for this property, which
                                        // cannot apply to a Location property.
                                        continue;
                                   }

                                   if (property.ComponentType == typeof(KnowledgeItem))
                                   {
                                        foreach (var quotation in reference.QuotationsFiltered)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsExistsMatch(existsQuery, quotation, property))
                                             {
                                                  toRemove.Add(item);
                                                  break;
                                             }
                                        }

                                        continue;
                                   }

                                   if (property.ComponentType == typeof(TaskItem))
                                   {
                                        foreach (var task in reference.Tasks)
                                        {
                                             cancellationToken.ThrowIfCancellationRequested();
                                             if (IsExistsMatch(existsQuery, task, property))
                                             {
                                                  toRemove.Add(item);
                                                  break;
                                             }
                                        }
                                   }
                              }
                         }
                    }

                    foreach (var item in toRemove)
                    {
                         hits.Remove(item.Id);
                    }
               }
          }

          /// <summary>
          /// Unlike IsNullMatch, there is no core-field check. A non-empty string-like value or
          /// true matches when the field matches the item; an entity value matches when the field
          /// matches that entity; other non-null scalars match when the field matches the item;
          /// null and empty collections never match.
          /// </summary>
          private static bool IsExistsMatch(ExistsQuery query, ICitaviEntity item, ICitaviPropertyDescriptor property)
          {
               bool isMatch;

               var value = property.GetValue(item);

               if (value is string || value is Isbn || value is PageRange || value is PageNumber)
               {
                    isMatch = !string.IsNullOrEmpty(value.ToString()) && query.ExistsTerm.VirtualSearchField.IsEntityMatch(item, property);
               }
               else if (value is bool b)
               {
                    isMatch = b && query.ExistsTerm.VirtualSearchField.IsEntityMatch(item, property);
               }
               else if (value is ICitaviEntity itemValue)
               {
                    isMatch = query.ExistsTerm.VirtualSearchField.IsEntityMatch(itemValue, property);
               }
               else
               {
                    if (value is not ICollection collection)
                    {
                         // A null value reaches this line, because null is not an ICollection, and
                         // it gives false.
                         isMatch = value != null && query.ExistsTerm.VirtualSearchField.IsEntityMatch(item, property);
                    }
                    else
                    {
                         if (collection.Count == 0)
                         {
                              isMatch = false;
                         }
                         else
                         {
                              var collEnum = collection.GetEnumerator();
                              collEnum.MoveNext();

                              // A collection whose first element is not an entity counts as
                              // filled, without consulting the field.
                              if (collEnum.Current is not ICitaviEntity)
                              {
                                   return true;
                              }

                              // For entity collections, one element that matches the field is
                              // enough.
                              isMatch = false;
                              foreach (ICitaviEntity citaviEntity in collection)
                              {
                                   if (query.ExistsTerm.VirtualSearchField.IsEntityMatch(citaviEntity, property))
                                   {
                                        isMatch = true;
                                        break;
                                   }
                              }
                         }
                    }
               }

               return isMatch;
          }
     }


     /// <summary>
     /// Represents an existence query.
     /// </summary>
     public class ExistsQuery : TermQuery
     {
          #region Internal Constructors

          /// <summary>
          /// Only this assembly can create one; the term given becomes the base Term.
          /// </summary>
          internal ExistsQuery(ExistsTerm existsTerm) : base(existsTerm) { }
          #endregion

          #region Public Properties

          public ExistsTerm ExistsTerm
          {
               // Casts the base Term, which the constructor set from an ExistsTerm.
               get { return (ExistsTerm)Term; }
          }

          public override QueryType QueryType
          {
               get { return QueryType.Exists; }
          }
          #endregion

          #region Public Methods for API

          /// <summary>
          /// Converts the <see cref="ExistsQuery"/> to its string representation.
          /// </summary>
          /// <returns>string.</returns>
          public override string ToString()
          {
               var result = new StringBuilder();
               // A default field gives just "*"; a field named "Short title" gives "\"Short
               // title\": *", because names with spaces are quoted.
               if (Term.IsDefaultField == false)
               {
                    string field = Term.VirtualSearchField.ToString();

                    if (field.Contains(" "))
                    {
                         // Citavi.Search does not accept " around the field name ":". So we have to put it around the name.
                         field = "\"" + field + "\"";
                    }

                    result.Append(field);
                    result.Append(": ");
               }
               result.Append("*");

               return result.ToString();
          }
          #endregion

          /// <summary>
          /// An exists query never counts as narrowing the previous query.
          /// </summary>
          public override bool TreatAsRestrictionOfPreviousQuery => false;
     }

     public class ExistsTerm : Term
     {
          /// <summary>
          /// An exists term has no relational operator and no value; only the field matters.
          /// </summary>
          internal ExistsTerm(string field, string defaultField) : base(field, defaultField, RelationalOperator.None, null) { }

          /// <summary>
          /// The field prefix is added by ExistsQuery.ToString, not here.
          /// </summary>
          public override string ToString()
          {
               // Let's just return the asterisk.
               return "*";
          }
     }

     /// <summary>
     /// Represents a null query.
     /// </summary>
     public class NullQuery : TermQuery
     {
          #region Internal Constructors

          /// <summary>
          /// Only this assembly can create one; the term given becomes the base Term.
          /// </summary>
          internal NullQuery(NullTerm nullTerm) : base(nullTerm) { }
          #endregion

          #region Public Properties

          public NullTerm NullTerm
          {
               // Casts the base Term, which the constructor set from a NullTerm.
               get { return (NullTerm)Term; }
          }

          public override QueryType QueryType
          {
               get { return QueryType.Null; }
          }
          #endregion

          #region Public Methods for API

          /// <summary>
          /// Converts the <see cref="NullQuery"/> to its string representation.
          /// </summary>
          /// <returns>string.</returns>
          public override string ToString()
          {
               var result = new StringBuilder();
               // A default field gives just "!"; a field named "Short title" gives "\"Short
               // title\": !".
               if (Term.IsDefaultField == false)
               {
                    string field = Term.VirtualSearchField.ToString();

                    if (field.Contains(" "))
                    {
                         // Citavi.Search does not accept " around the field name ":". So we have to put it around the name.
                         field = "\"" + field + "\"";
                    }

                    result.Append(field);
                    result.Append(": ");
               }
               result.Append("!");

               return result.ToString();
          }
          #endregion

          /// <summary>
          /// A null query never counts as narrowing the previous query.
          /// </summary>
          public override bool TreatAsRestrictionOfPreviousQuery => false;
     }

     public class NullTerm : Term
     {
          #region Internal Constructors

          /// <summary>
          /// Like ExistsTerm, it carries no operator and no value, only the field.
          /// </summary>
          internal NullTerm(string field, string defaultField) : base(field, defaultField, RelationalOperator.None, null) { }
          #endregion

          #region Public Methods for API

          /// <summary>
          /// NullQuery.ToString adds any field prefix before this marker.
          /// </summary>
          public override string ToString()
          {
               // Let's just return the exclamation mark.
               return "!";
          }
          #endregion
     }

}
