/*
 * Builds a tree of bibliography grouping results from a flat list of citations and a tree of
 * BibliographyGrouping settings. Collect walks the settings recursively. A Single grouping makes
 * one result from the citations that Matches accepts. An All grouping splits citations into one
 * result per distinct GroupingKey, built by GroupByAll through GetGroupSelector (one key per
 * citation) or GetManySelector (several keys per citation). Either kind recurses into its child
 * groupings with its own citations, and can gather the citations no child claimed into an extra
 * ungrouped result. Results are yielded lazily, so nothing is computed until the sequence is
 * enumerated.
 */
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using EmptyReferencesCaptionType = ZenlaNia.Citavi.Citations.BibliographyGroupingCaptionType;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// One node of the result tree: a caption, the grouping that produced it, its depth, the
	/// citations held directly in it and its child results.
	/// </summary>
	public class BibliographyGroupingResult
	{
		/// <summary>
		/// Both lists stay null until first read through their properties, so leaf nodes and
		/// childless nodes do not allocate unused lists.
		/// </summary>
		private List<BibliographyCitation> _citations;
		private List<BibliographyGroupingResult> _results;

		#region Properties

		public string Caption { get; internal set; }

		public CitaviEntity CitaviEntity { get; private set; }

		public List<BibliographyCitation> Citations
		{
			// EnsureInitialized creates an empty list on first read, so callers never see null;
			// the internal setter can replace the list outright.
			get => LazyInitializer.EnsureInitialized(ref _citations);
			internal set => _citations = value;
		}

		public BibliographyGrouping Grouping { get; private set; }
		/// <summary>
		/// Reads the field rather than Results so that asking the question does not create an empty
		/// list.
		/// </summary>
		public bool HasResults => _results != null && _results.Any();
		/// <summary>
		/// Collect sets this to the caller's level plus one; ungrouped-reference results are placed
		/// one level deeper than their siblings.
		/// </summary>
		public int Level { get; internal set; }
		/// <summary>
		/// Only results made in the All branch get a parent here; Single results and
		/// ungrouped-reference results leave it null.
		/// </summary>
		internal BibliographyGroupingResult ParentResult { get; set; }
		public List<BibliographyGroupingResult> Results => LazyInitializer.EnsureInitialized(ref _results);

		#endregion Properties

		/// <summary>
		/// Internal only: instances are built by Collect and filled through internal setters.
		/// </summary>
		internal BibliographyGroupingResult()
		{
		}

		/// <summary>
		/// Produces the results for one grouping at depth level + 1. A Single grouping always
		/// yields exactly one result, even when it is empty, while an All grouping yields one
		/// result per key group. The parent call drops empty children afterwards. The
		/// referenceLookup delegate is the only route from a citation to its Reference and is
		/// called repeatedly, so it should be cheap.
		/// </summary>
		internal static IEnumerable<BibliographyGroupingResult> Collect( Project project, IEnumerable<BibliographyCitation> citations, BibliographyGrouping grouping, BibliographyGroupingResult parentResult, Func<BibliographyCitation, Reference> referenceLookup, int level )
		{
			var nextLevel = level + 1;

			// Removes citations claimed by child groupings that are Single, suppressed and carry a
			// filter value, so those citations do not also appear in All groups. Except returns
			// each remaining citation once. Without child groupings the input passes through
			// untouched. Only the All branch uses this set; the Single branch works on the full
			// input.
			var matchGroupedCitations = grouping.HasGroupings ? citations.Except(grouping.Groupings.Where(child => child.Suppress && child.GroupingMode == BibliographyGroupingMode.Single && !string.IsNullOrEmpty(child.FilterValue)).SelectMany(child => Matches(child, citations, referenceLookup), ( child, citation ) => citation )) : citations;

			switch( grouping.GroupingMode )
			{
				case BibliographyGroupingMode.Single:
					{
						// The caption is resolved against the project passed in, not taken from
						// the citations.
						var caption = grouping.GetCaption(project);
						var result = new BibliographyGroupingResult
						{
							Caption = caption,
							Grouping = grouping,
							Level = nextLevel
						};

						// A Caption-type grouping acts as a heading. It takes all incoming
						// citations when it has children and none otherwise, so a heading without
						// children always comes out empty. Every other type filters through
						// Matches. ToList fixes the set, because it is enumerated several times
						// below.
						var matches = grouping.GroupingType == BibliographyGroupingType.Caption ? grouping.HasGroupings ? citations.ToList() : new List<BibliographyCitation>() : Matches(grouping, citations, referenceLookup).ToList();

						// With no matches the result is still yielded with no citations and no
						// children; the parent's filter on Citations.Any() or HasResults then
						// discards it.
						if( matches.Any() )
						{
							if( grouping.HasGroupings )
							{
								// Recurses into each child grouping with only this node's matches,
								// passing this result as the parent. Child results that ended up
								// with neither citations nor children are dropped, and the pair
								// built in the selector is projected back to just the child
								// result.
								result.Results.AddRange(grouping.Groupings.SelectMany(childGrouping => Collect(project, matches, childGrouping, result, referenceLookup, nextLevel), (childGrouping, childResult) => new { childGrouping, childResult }).Where(a => a.childResult.Citations.Any() || a.childResult.HasResults).Select(a => a.childResult));

								// Ungrouped references are collected only when the grouping allows
								// them and its settings do not suppress them.
								if( grouping.CanHaveUngroupedReferences && !grouping.UngroupedReferencesSettings.Suppress )
								{
									// Subtracts every citation held anywhere in the child subtree,
									// descending through results that report HasResults. Whatever
									// is left was claimed by no child. Except also removes
									// duplicates from that remainder.
									var ungroupedReferences = matches.Except(result.Results.TraverseHierarchy(r => r.HasResults, r => r.Results).SelectMany(childResult => childResult.Citations, (childResult, citation) => citation));

									if( ungroupedReferences.Any() )
									{
										// This extra node has no Grouping or ParentResult set; its
										// caption comes straight from the ungrouped-reference
										// settings.
										var ungroupedReferencesGroupingResult = new BibliographyGroupingResult
										{
											Citations = ungroupedReferences.ToList(),
											Caption = grouping.UngroupedReferencesSettings.Caption,
											Level = nextLevel + 1
										};

										// Top inserts at index 0; any other position appends. With
										// three child results and a Bottom position, the index is
										// 3.
										var index = grouping.UngroupedReferencesSettings.Position == UngroupedReferencesPosition.Top ? 0 : result.Results.Count;

										result.Results.Insert(index, ungroupedReferencesGroupingResult);
									}
								}
							}
							else
							{
								// A grouping without children keeps its matches directly as its
								// citation list.
								result.Citations = matches;
							}
						}

						// Yielded even when empty, so the caller decides whether to keep it.
						yield return result;
					}

					break;

				case BibliographyGroupingMode.All:
					// Groups arrive already sorted by GroupingKey.CompareTo, so the yield order is
					// the display order.
					foreach( var group in GroupByAll(matchGroupedCitations, grouping, referenceLookup) )
					{
						// CitaviEntity is null for keys built from plain text values such as
						// custom fields, years or empty-value groups.
						var result = new BibliographyGroupingResult
						{
							Caption = group.Key.Caption,
							CitaviEntity = group.Key.CitaviEntity,
							Grouping = grouping,
							Level = nextLevel,
							ParentResult = parentResult
						};

						if( grouping.HasGroupings )
						{
							// Same recursion as in the Single branch, but each child sees only the
							// citations of this one key group.
							result.Results.AddRange(grouping.Groupings.SelectMany(childGrouping => Collect(project, group, childGrouping, result, referenceLookup, nextLevel), (childGrouping, childResult) => new { childGrouping, childResult }).Where(a => a.childResult.Citations.Any() || a.childResult.HasResults).Select(a => a.childResult));

							if( grouping.CanHaveUngroupedReferences && !grouping.UngroupedReferencesSettings.Suppress )
							{
								// Citations of this group that no child result claimed, found with
								// the same subtree walk as in the Single branch.
								var ungroupedReferences = group.Except(result.Results.TraverseHierarchy(r => r.HasResults, r => r.Results).SelectMany(subresult => subresult.Citations, (subresult, citation) => citation));

								if( ungroupedReferences.Any() )
								{
									var ungroupedReferencesGroupingResult = new BibliographyGroupingResult
									{
										Citations = ungroupedReferences.ToList(),
										Caption = grouping.UngroupedReferencesSettings.Caption,
										Level = nextLevel + 1
									};

									// Top goes first; otherwise the node is appended after all
									// child results.
									var index = grouping.UngroupedReferencesSettings.Position == UngroupedReferencesPosition.Top ? 0 : result.Results.Count;

									result.Results.Insert(index, ungroupedReferencesGroupingResult);
								}
							}
						}
						else
						{
							// Without children the group's elements become the citations; a
							// citation can appear in several groups when the type allows several
							// keys per citation.
							result.Citations = group.ToList();
						}

						yield return result;
					}

					break;
			}
		}

		/// <summary>
		/// Groups citations by GroupingKey and sorts the groups. OrderBy uses
		/// GroupingKey.CompareTo, and GroupBy uses its Equals and GetHashCode. For the six
		/// multi-valued types, one citation may belong to several groups. All other types give
		/// exactly one key per citation.
		/// </summary>
		private static IOrderedEnumerable<IGrouping<GroupingKey, BibliographyCitation>> GroupByAll( IEnumerable<BibliographyCitation> citations, BibliographyGrouping grouping, Func<BibliographyCitation, Reference> referenceLookup )
		{
			switch( grouping.GroupingType )
			{
				case BibliographyGroupingType.Groups:
				case BibliographyGroupingType.Keywords:
				case BibliographyGroupingType.Tasks:
				case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
				case BibliographyGroupingType.Publishers:
				case BibliographyGroupingType.Categories:
					// Each citation expands into one (citation, key) pair per linked entity.
					// Suppressed keys are removed before grouping. The pairs are then grouped by
					// key with the citation as element, so a citation with two keywords joins two
					// groups.
					return citations.SelectMany(c => GetManySelector(grouping, c, referenceLookup).Where(t => !t.Item2.IsSuppressed), (c, t) => t).GroupBy(t => t.Item2, t => t.Item1).OrderBy(item => item.Key);

				default:
					// One key per citation; suppression is checked on each group's key after
					// grouping, which has the same effect as filtering before.
					return citations.GroupBy(GetGroupSelector(grouping, referenceLookup)).Where(item => !item.Key.IsSuppressed).OrderBy(item => item.Key);
			}
		}

		/// <summary>
		/// Returns a delegate that computes a single GroupingKey for a citation. An empty value
		/// yields an empty-value key that carries position, suppression and either an automatic
		/// localized caption or the caption set in EmptyReferencesSettings. Any type not handled
		/// here throws NotImplementedException as soon as the selector is requested.
		/// </summary>
		private static Func<BibliographyCitation, GroupingKey> GetGroupSelector( BibliographyGrouping grouping, Func<BibliographyCitation, Reference> referenceLookup )
		{
			switch( grouping.GroupingType )
			{
				case BibliographyGroupingType.CreatedBy:
					return c =>
					{
						var reference = referenceLookup(c);

						// Emptiness is tested on CreatedBy, while the caption for the non-empty
						// case comes from Created.FullName.
						if( string.IsNullOrEmpty(reference.CreatedBy) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CreatedByAll_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						// No entity is attached, so citations whose creators share a full name
						// fall into the same group.
						return new GroupingKey(null, reference.Created.FullName, grouping.SortDirection);
					};

				// CustomField1 through CustomField9 all follow the same pattern: an empty field
				// gives the empty-value key, and any other text becomes the caption as is.
				case BibliographyGroupingType.CustomField1:
					return c =>
					{
						var caption = referenceLookup(c).CustomField1;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CustomField1All_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, caption, grouping.SortDirection);
					};

				case BibliographyGroupingType.CustomField2:
					return c =>
					{
						var caption = referenceLookup(c).CustomField2;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CustomField2All_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, caption, grouping.SortDirection);
					};

				case BibliographyGroupingType.CustomField3:
					return c =>
					{
						var caption = referenceLookup(c).CustomField3;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CustomField3All_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, caption, grouping.SortDirection);
					};

				case BibliographyGroupingType.CustomField4:
					return c =>
					{
						var caption = referenceLookup(c).CustomField4;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CustomField4All_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, caption, grouping.SortDirection);
					};

				case BibliographyGroupingType.CustomField5:
					return c =>
					{
						var caption = referenceLookup(c).CustomField5;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CustomField5All_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, caption, grouping.SortDirection);
					};

				case BibliographyGroupingType.CustomField6:
					return c =>
					{
						var caption = referenceLookup(c).CustomField6;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CustomField6All_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, caption, grouping.SortDirection);
					};

				case BibliographyGroupingType.CustomField7:
					return c =>
					{
						var caption = referenceLookup(c).CustomField7;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CustomField7All_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, caption, grouping.SortDirection);
					};

				case BibliographyGroupingType.CustomField8:
					return c =>
					{
						var caption = referenceLookup(c).CustomField8;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CustomField8All_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, caption, grouping.SortDirection);
					};

				case BibliographyGroupingType.CustomField9:
					return c =>
					{
						var caption = referenceLookup(c).CustomField9;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CustomField9All_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, caption, grouping.SortDirection);
					};

				case BibliographyGroupingType.ModifiedBy:
					return c =>
					{
						var reference = referenceLookup(c);

						if( string.IsNullOrEmpty(reference.ModifiedBy) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_ModifiedByAll_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(null, reference.Modified.FullName, grouping.SortDirection);
					};

				// Periodical and SeriesTitle keys carry the entity itself, so two different
				// entities with the same FullName form separate groups.
				case BibliographyGroupingType.Periodical:
					return c =>
					{
						var entity = referenceLookup(c).Periodical;

						if( entity == null )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_PeriodicalAll_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(entity, entity.FullName, grouping.SortDirection);
					};

				case BibliographyGroupingType.ReferenceTypes:
					// No empty-value handling exists for this type, so no reference-type group is
					// ever suppressed or pinned to the top or bottom.
					return c => new GroupingKey(null, referenceLookup(c).ReferenceType.NameLocalized, grouping.SortDirection);

				case BibliographyGroupingType.SeriesTitle:
					return c =>
					{
						var entity = referenceLookup(c).SeriesTitle;

						if( entity == null )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_SeriesTitleAll_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						return new GroupingKey(entity, entity.FullName, grouping.SortDirection);
					};

				case BibliographyGroupingType.YearResolved:
					return c =>
					{
						var caption = referenceLookup(c).YearResolved;

						if( string.IsNullOrEmpty(caption) )
						{
							return new GroupingKey(grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_YearResolvedAll_None : grouping.EmptyReferencesSettings.Caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection);
						}

						// Only whole numbers strictly between 1582 and 2100 are normalized, so
						// 1582 and 2100 themselves fall through to the next check. A padded value
						// such as " 1600" parses to 1600 and is keyed as "1600", so it shares a
						// group with a plain "1600".
						if( int.TryParse(caption, out var captionYear) && captionYear > 1582 && captionYear < 2100 )
						{
							return new GroupingKey(null, captionYear.ToString(), grouping.SortDirection);
						}
						else if( DateTimeInformation.TryParse(caption, out var captionDateTime) )
						{
							return new GroupingKey(null, captionDateTime.Year.ToString(), grouping.SortDirection);
						}
						else
						{
							// Anything unparseable is grouped by its exact text.
							return new GroupingKey(null, caption, grouping.SortDirection);
						}
					};

				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Returns one (citation, key) pair per entity linked to the citation's reference for the
		/// list-valued types. A reference with no linked entities gets a single empty-value pair,
		/// so it still lands in a group unless that group is suppressed. Any other type throws
		/// NotImplementedException.
		/// </summary>
		private static IEnumerable<Tuple<BibliographyCitation, GroupingKey>> GetManySelector( BibliographyGrouping grouping, BibliographyCitation citation, Func<BibliographyCitation, Reference> referenceLookup )
		{
			switch( grouping.GroupingType )
			{
				case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
					if( referenceLookup(citation).AuthorsOrEditorsOrOrganizations.Any() )
					{
						return referenceLookup(citation).AuthorsOrEditorsOrOrganizations.Select(entity => Tuple.Create(citation, new GroupingKey(entity, entity.FullName, grouping.SortDirection)));
					}
					else
					{
						var caption = grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_PersonAll_None : grouping.EmptyReferencesSettings.Caption;

						return new[] { Tuple.Create(citation, new GroupingKey(caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection)) };
					}

				case BibliographyGroupingType.Categories:
					if( referenceLookup(citation).Categories.Any() )
					{
						return referenceLookup(citation).Categories.Select(entity => Tuple.Create(citation, new GroupingKey(entity, entity.FullName, grouping.SortDirection)));
					}
					else
					{
						var caption = grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_CategoryAll_None : grouping.EmptyReferencesSettings.Caption;

						return new[] { Tuple.Create(citation, new GroupingKey(caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection)) };
					}

				case BibliographyGroupingType.Groups:
					if( referenceLookup(citation).Groups.Any() )
					{
						return referenceLookup(citation).Groups.Select(entity => Tuple.Create(citation, new GroupingKey(entity, entity.FullName, grouping.SortDirection)));
					}
					else
					{
						var caption = grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_GroupAll_None : grouping.EmptyReferencesSettings.Caption;

						return new[] { Tuple.Create(citation, new GroupingKey(caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection)) };
					}

				case BibliographyGroupingType.Keywords:
					if( referenceLookup(citation).Keywords.Any() )
					{
						return referenceLookup(citation).Keywords.Select(entity => Tuple.Create(citation, new GroupingKey(entity, entity.FullName, grouping.SortDirection)));
					}
					else
					{
						var caption = grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_KeywordAll_None : grouping.EmptyReferencesSettings.Caption;

						return new[] { Tuple.Create(citation, new GroupingKey(caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection)) };
					}

				case BibliographyGroupingType.Publishers:
					if( referenceLookup(citation).Publishers.Any() )
					{
						return referenceLookup(citation).Publishers.Select(entity => Tuple.Create(citation, new GroupingKey(entity, entity.FullName, grouping.SortDirection)));
					}
					else
					{
						var caption = grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_PublisherAll_None : grouping.EmptyReferencesSettings.Caption;

						return new[] { Tuple.Create(citation, new GroupingKey(caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection)) };
					}

				case BibliographyGroupingType.Tasks:
					if( referenceLookup(citation).Tasks.Any() )
					{
						return referenceLookup(citation).Tasks.Select(entity => Tuple.Create(citation, new GroupingKey(entity, entity.FullName, grouping.SortDirection)));
					}
					else
					{
						var caption = grouping.EmptyReferencesSettings.CaptionType == EmptyReferencesCaptionType.Auto ? ControlTexts.BibliographyGrouping_TaskAll_None : grouping.EmptyReferencesSettings.Caption;

						return new[] { Tuple.Create(citation, new GroupingKey(caption, grouping.EmptyReferencesSettings.Position, grouping.EmptyReferencesSettings.Suppress, grouping.SortDirection)) };
					}
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Filter used by Single groupings and by the suppressed-child exclusion in Collect. It
		/// returns the citations whose reference matches the grouping's entity or FilterValue. Null
		/// or empty input returns an empty sequence before any lookup. Most branches return a lazy
		/// Where, so referenceLookup runs again each time the result is enumerated.
		/// </summary>
		internal static IEnumerable<BibliographyCitation> Matches( BibliographyGrouping grouping, IEnumerable<BibliographyCitation> citations, Func<BibliographyCitation, Reference> referenceLookup )
		{
			if( citations is null || !citations.Any() )
			{
				return Enumerable.Empty<BibliographyCitation>();
			}

			// The project is taken from the first citation's reference; entity resolution and
			// saved searches both depend on it.
			var project = referenceLookup(citations.First()).Project;

			switch( grouping.GroupingType )
			{
				case BibliographyGroupingType.Groups:
				case BibliographyGroupingType.Keywords:
				case BibliographyGroupingType.Tasks:
				case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
				case BibliographyGroupingType.Periodical:
				case BibliographyGroupingType.Publishers:
				case BibliographyGroupingType.SeriesTitle:
				case BibliographyGroupingType.Categories:
					// For entity types, the filter is an entity resolved from the project; if it
					// cannot be resolved, nothing matches.
					var entity = grouping.GetEntity(project);

					if( entity is null )
					{
						return Enumerable.Empty<BibliographyCitation>();
					}

					switch( grouping.GroupingType )
					{
						case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
							// Collection membership is tested by entity Id through FindId, the
							// same test used for the other list-valued types below.
							return citations.Where(c => CitaviEntityCollectionExtension.FindId(referenceLookup(c).AuthorsOrEditorsOrOrganizations, entity.Id) != null);

						case BibliographyGroupingType.Categories:
							return citations.Where(c => referenceLookup(c).Categories.FindId(entity.Id) != null);

						case BibliographyGroupingType.Groups:
							return citations.Where(c => referenceLookup(c).Groups.FindId(entity.Id) != null);

						case BibliographyGroupingType.Keywords:
							return citations.Where(c => referenceLookup(c).Keywords.FindId(entity.Id) != null);

						case BibliographyGroupingType.Periodical:
							// The null-conditional makes a reference without a periodical compare
							// null with the Id, so it never matches.
							return citations.Where(c => referenceLookup(c).Periodical?.Id == entity.Id);

						case BibliographyGroupingType.Publishers:
							return citations.Where(c => referenceLookup(c).Publishers.FindId(entity.Id) != null);

						case BibliographyGroupingType.SeriesTitle:
							return citations.Where(c => referenceLookup(c).SeriesTitle?.Id == entity.Id);

						case BibliographyGroupingType.Tasks:
							return citations.Where(c => referenceLookup(c).Tasks.FindId(entity.Id) != null);

						default:
							throw new NotImplementedException();
					}

				case BibliographyGroupingType.CreatedBy:
					// Text filters use culture-sensitive, case-sensitive equality against
					// FilterValue.
					return citations.Where(c => referenceLookup(c).Created.FullName.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.CustomField1:
					return citations.Where(c => referenceLookup(c).CustomField1.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.CustomField2:
					return citations.Where(c => referenceLookup(c).CustomField2.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.CustomField3:
					return citations.Where(c => referenceLookup(c).CustomField3.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.CustomField4:
					return citations.Where(c => referenceLookup(c).CustomField4.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.CustomField5:
					return citations.Where(c => referenceLookup(c).CustomField5.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.CustomField6:
					return citations.Where(c => referenceLookup(c).CustomField6.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.CustomField7:
					return citations.Where(c => referenceLookup(c).CustomField7.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.CustomField8:
					return citations.Where(c => referenceLookup(c).CustomField8.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.CustomField9:
					return citations.Where(c => referenceLookup(c).CustomField9.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.ModifiedBy:
					return citations.Where(c => referenceLookup(c).Modified.FullName.Equals(grouping.FilterValue, StringComparison.CurrentCulture));

				case BibliographyGroupingType.YearResolved:
					// The year filter has three modes. A whole number strictly between 1582 and
					// 2100 matches references whose YearResolved parses to that integer, or whose
					// parsed date has that Year. A filter that parses only as a date needs an
					// equal parsed date, compared with ==. Anything else needs exact text
					// equality.
					if( int.TryParse(grouping.FilterValue, out var filterYear) && filterYear > 1582 && filterYear < 2100 )
					{
						return citations.Select(c => new { citation = c, yearResolved = referenceLookup(c).YearResolved }).Where(a => (int.TryParse(a.yearResolved, out var referenceYear) && filterYear == referenceYear) || (DateTimeInformation.TryParse(a.yearResolved, out var referenceDateTime) && filterYear == referenceDateTime.Year)).Select(a => a.citation);
					}
					else if( DateTimeInformation.TryParse(grouping.FilterValue, out var filterDateTime) )
					{
						return citations.Select(c => new { citation = c, yearResolved = referenceLookup(c).YearResolved }).Where(a => DateTimeInformation.TryParse(a.yearResolved, out var referenceDateTime) && filterDateTime == referenceDateTime).Select(a => a.citation);
					}
					else
					{
						return citations.Where(c => referenceLookup(c).YearResolved.Equals(grouping.FilterValue, StringComparison.CurrentCulture));
					}

				case BibliographyGroupingType.ReferenceTypes:
					ReferenceType referenceType;

					// A null or unrecognized filter value falls back to ReferenceType.Unknown, so
					// only references of that type match.
					if( grouping.FilterValue is null )
					{
						referenceType = ReferenceType.Unknown;
					}
					else
					{
						referenceType = ReferenceType.GetReferenceType(grouping.FilterValue);

						if( referenceType is null )
						{
							referenceType = ReferenceType.Unknown;
						}
					}

					return citations.Where(c => referenceLookup(c).ReferenceType == referenceType);

				case BibliographyGroupingType.SavedSearches:
					// A saved search is found by name in the project settings first; the
					// grouping's own SavedSearch is used only when no name matches.
					var savedSearch = project.ProjectSettings.SavedSearches.Where(item => item.Name.Equals(grouping.FilterValue, StringComparison.CurrentCulture)).FirstOrDefault();

					if( savedSearch is null )
					{
						savedSearch = grouping.SavedSearch;
					}

					if( savedSearch is null )
					{
						return Enumerable.Empty<BibliographyCitation>();
					}

					// The stored query text is parsed, and the saved search's match options
					// overwrite the engine defaults before running.
					var query = QueryParser.Parse("full", savedSearch.Query, false);
					var settings = QueryEngine.GetDefaultSettings(project.Engine);

					settings.MatchCase                = savedSearch.MatchCase;
					settings.MatchEquivalentCharacters = savedSearch.MatchEquivalentCharacters;
					settings.MatchWholeWord            = savedSearch.MatchWholeWord;

					var references = citations.Select(c => referenceLookup(c));
					// RunSync blocks the calling thread until the asynchronous query finishes;
					// CancellationToken.None means it cannot be cancelled.
					var result = AsyncHelper.RunSync(() => QueryEngine.CollectAsync(references, query, settings, null, CancellationToken.None));

					// Keeps citations whose reference appears in the query result, preserving the
					// input order.
					return citations.Where(c => result.Contains(referenceLookup(c)));

				default:
					throw new NotImplementedException();
			}
		}

		#region GroupingKey

		#region Class

		/// <summary>
		/// Key for All-mode groups, in two kinds. A value key holds an optional entity and a
		/// caption. An empty-value key holds a caption, a position and a suppression flag. A
		/// non-null _position marks the empty-value kind, and both Equals and CompareTo branch on
		/// it first.
		/// </summary>
		private class GroupingKey : IComparable<GroupingKey>, IEquatable<GroupingKey>
		{
			private UngroupedReferencesPosition? _position;
			private string _caption;

			/// <summary>
			/// Shared by both public constructors; stores the caption raw and lets the Caption
			/// property supply the empty-string default.
			/// </summary>
			private GroupingKey( string caption, ListSortDirection sortDirection )
			{
				_caption = caption;

				SortDirection = sortDirection;
			}

			public GroupingKey( CitaviEntity citaviEntity, string caption, ListSortDirection sortDirection ) : this(caption, sortDirection)
			{
				CitaviEntity = citaviEntity;
			}

			public GroupingKey( string caption, UngroupedReferencesPosition position, bool isSuppressed, ListSortDirection sortDirection ) : this(caption, sortDirection)
			{
				_position    = position;
				IsSuppressed = isSuppressed;
			}

			#region Properties

			/// <summary>
			/// Null captions read as an empty string, so comparison and hashing never see null.
			/// </summary>
			public string Caption => _caption ?? string.Empty;

			public CitaviEntity CitaviEntity { get; private set; }

			public bool IsSuppressed { get; private set; }

			public ListSortDirection SortDirection { get; set; }

			#endregion Properties

			#region CompareTo

			/// <summary>
			/// Sorts empty-value keys before or after all value keys by their position, whatever
			/// the sort direction. A Top key compared with a value key returns -1, so it comes
			/// first even when sorting descending. Two empty-value keys order by position, then by
			/// caption in the chosen direction. Two category keys use Category's own order. All
			/// other keys compare captions by current culture, negated for descending.
			/// </summary>
			public int CompareTo( GroupingKey other )
			{
				// factor is 1 for ascending and -1 for descending; it flips caption comparisons
				// but never position ordering.
				var factor = SortDirection == ListSortDirection.Ascending ? 1 : -1;

				if( other == null )
				{
					// A null other yields factor, so for an ascending sort a non-null key sorts
					// after null.
					return factor;
				}

				if( _position.HasValue )
				{
					if( other._position.HasValue )
					{
						// Positions compare by their enum order, and factor is not applied here.
						var comparePosition = _position.Value.CompareTo(other._position.Value);

						if( comparePosition != 0 )
						{
							return comparePosition;
						}

						return StringComparer.CurrentCulture.Compare(Caption, other.Caption) * factor;
					}

					if( _position.Value == UngroupedReferencesPosition.Top )
					{
						return -1;
					}

					return 1;
				}
				else
				{
					if( other._position.HasValue )
					{
						if( other._position.Value == UngroupedReferencesPosition.Top )
						{
							return 1;
						}

						return -1;
					}
				}

				// When both keys hold categories, Category.CompareTo decides, and the descending
				// factor is not applied.
				if( this.CitaviEntity is Category cateogry && other.CitaviEntity is Category otherCateogry )
				{
					return cateogry.CompareTo(otherCateogry);
				}

				return StringComparer.CurrentCulture.Compare(Caption, other.Caption) * factor;
			}

			#endregion CompareTo

			#region Equals

			public override bool Equals( object obj ) => Equals(obj as GroupingKey);

			/// <summary>
			/// Keys are equal only when both are the same kind, their entities are both null or not
			/// unequal under !=, and their captions match ordinally. Empty-value keys must also
			/// share a position. Equality is therefore stricter than CompareTo, which uses
			/// culture-aware caption ordering.
			/// </summary>
			public bool Equals( GroupingKey other )
			{
				if( other == null )
				{
					return false;
				}

				if( this.CitaviEntity == null && other.CitaviEntity != null )
				{
					return false;
				}

				if( this.CitaviEntity != null && other.CitaviEntity == null )
				{
					return false;
				}

				if( this.CitaviEntity != null && other.CitaviEntity != null && this.CitaviEntity != other.CitaviEntity )
				{
					return false;
				}

				if( _position.HasValue )
				{
					if( other._position.HasValue )
					{
						if( Caption.Equals(other.Caption, StringComparison.Ordinal) )
						{
							return _position.Value.Equals(other._position.Value);
						}

						return false;
					}
					else
					{
						return false;
					}
				}
				else
				{
					if( other._position.HasValue )
					{
						return false;
					}
				}

				return Caption.Equals(other.Caption, StringComparison.Ordinal);
			}

			/// <summary>
			/// Multiplies the hashes of the entity (if any), the position (if any) and the caption
			/// into a long, then folds it back to an int. With no entity and no position, only the
			/// caption hash contributes.
			/// </summary>
			public override int GetHashCode()
			{
				long hashCode = 1;

				if( this.CitaviEntity != null )
				{
					hashCode *= this.CitaviEntity.GetHashCode();
				}

				if( _position.HasValue )
				{
					hashCode *= _position.Value.GetHashCode();
				}

				hashCode *= Caption.GetHashCode();

				return hashCode.GetHashCode();
			}

			#endregion Equals
		}

		#endregion Class

		#endregion GroupingKey
	}
}
