#region

using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

#endregion

namespace ZenlaNia.Citavi
{
	public sealed partial class Reference : CitaviEntity, IProjectEntity<Reference>
	{
		#region Methods
		/// <summary>
		/// Merges the reference with the current reference instance.
		/// </summary>
		/// <param name="reference">The reference to merge with the current reference.</param>
		/// <param name="overrideData">if set to <c>true</c> data will be overriden otherwise data will be added to the current data of the reference.</param>
		/// <param name="omitData"> </param>
		public void MergeReference(Reference reference, bool overrideData, params ReferencePropertyId[] omitData)
		{
			// An explicit null for the params array is replaced by an empty one, so the Contains
			// checks below never see null.
			if (omitData == null)
				omitData = new List<ReferencePropertyId>().ToArray();

			// When this record's type has editors but no authors, the incoming authors are moved
			// into the incoming editors first, so the Editors case merges them and the Authors
			// case finds nothing. This changes the lists of the passed-in reference.
			if (!HasCoreField(ReferenceTypeCoreFieldId.Authors) && HasCoreField(ReferenceTypeCoreFieldId.Editors) && reference.Authors.Count > 0)
			{
				reference.Editors.AddRange(reference.Authors);
				reference.Authors.Clear();
			}


			// Each property id is handled once, in the enum's declared order. Ids listed in
			// omitData are skipped entirely.
			foreach (ReferencePropertyId id in Enum.GetValues(typeof(ReferencePropertyId)))
			{
				if (omitData.Contains(id))
					continue;

				switch (id)
				{
					#region Ignore

					// These ids are never merged, even when overrideData is set.
					case ReferencePropertyId.Id:
					case ReferencePropertyId.CreatedBy:
					case ReferencePropertyId.CreatedOn:
					case ReferencePropertyId.FullName:
					case ReferencePropertyId.IsBound:
					case ReferencePropertyId.ModifiedBy:
					case ReferencePropertyId.ModifiedOn:
					case ReferencePropertyId.Project:
					case ReferencePropertyId.None:
					case ReferencePropertyId.AbstractRtf:
					case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
					case ReferencePropertyId.BibTeXKey:
					case ReferencePropertyId.Categories:
					case ReferencePropertyId.CitationKey:
					case ReferencePropertyId.CitationKeyUpdateType:
					case ReferencePropertyId.EditionNumberResolved:
					case ReferencePropertyId.EvaluationRtf:
					case ReferencePropertyId.FirstFootnoteCitationNumber:
					case ReferencePropertyId.FormattedReference:
					case ReferencePropertyId.HasLabel1:
					case ReferencePropertyId.HasLabel2:
					case ReferencePropertyId.IdentifyingLetter:
					case ReferencePropertyId.IndexInBibliography:
					case ReferencePropertyId.OnlineAddress:
					case ReferencePropertyId.ParentReference:
					case ReferencePropertyId.QuotationPageRange:
					case ReferencePropertyId.Quotations:
					case ReferencePropertyId.Rating:
					case ReferencePropertyId.ShortTitle:
					case ReferencePropertyId.ShortTitleUpdateType:
					case ReferencePropertyId.TableOfContentsRtf:
					case ReferencePropertyId.Tasks:
					case ReferencePropertyId.YearResolved:
						continue;

					#endregion
					#region KnowledgeItems

					// An empty incoming text never clears the current one. Appended texts are
					// separated by one blank line.
					case ReferencePropertyId.Abstract:
						if (string.IsNullOrEmpty(reference.Abstract.Text)) continue;

						if (overrideData)
							Abstract.Text = reference.Abstract.Text;
						else
							Abstract.Text += "\r\n\r\n" + reference.Abstract.Text;

						continue;

					case ReferencePropertyId.Evaluation:
						if (string.IsNullOrEmpty(reference.Evaluation.Text)) continue;

						if (overrideData)
							Evaluation.Text = reference.Evaluation.Text;
						else
							Evaluation.Text += "\r\n\r\n" + reference.Evaluation.Text;

						continue;

					case ReferencePropertyId.TableOfContents:
						if (string.IsNullOrEmpty(reference.TableOfContents.Text)) continue;

						if (overrideData)
							TableOfContents.Text = reference.TableOfContents.Text;
						else
							TableOfContents.Text += "\r\n\r\n" + reference.TableOfContents.Text;

						continue;

					#endregion
					#region Other Special Cases

					case ReferencePropertyId.CoverPath:
						// The incoming cover is taken only if it is set and either this record has
						// none or overrideData is set. The same rule applies to
						// PlaceOfPublication, Periodical, SeriesTitle, PageCount and PageRange.
						if (LinkedResource.IsNullOrEmpty(reference._coverPath) || (!(LinkedResource.IsNullOrEmpty(_coverPath)) && !overrideData)) continue;
						CoverPath = reference.CoverPath;
						continue;

					case ReferencePropertyId.Groups:
						// Concat collections: Add those items that do not yet exist. We do not want to remove any items.
						foreach (Group group in reference.Groups)
							if (!Groups.Any(item => string.CompareOrdinal(item.FullName, group.FullName) == 0))
								Groups.Add(group);
						continue;

					case ReferencePropertyId.Keywords:
						// Concat collections: Add those items that do not yet exist. We do not want to remove any items.
						foreach (Keyword keyword in reference.Keywords)
							if (!Keywords.Any(item => string.CompareOrdinal(item.FullName, keyword.FullName) == 0))
								Keywords.Add(keyword);
						continue;

					// Locations with the same FullName (ordinal, case-sensitive) are not added
					// twice. Existing locations are never removed.
					case ReferencePropertyId.Locations:
						// Concat collections: Add those items that do not yet exist. We do not want to remove any items.
						// Special case is if the omitted fields contain Library i.e. its only about URL locations:
						// if this is the case, then we must skip library-locations (they have an Address-property that usually contains the Uniform Resource Indicator!).
						foreach (Location location in reference.Locations)
							if (!omitData.Contains(ReferencePropertyId.Locations) || (location.LocationType != LocationType.Library))
								if (!Locations.Any(item => string.CompareOrdinal(item.FullName, location.FullName) == 0))
									Locations.Add(location);
						continue;

					// Notes are always appended, whatever overrideData says. Identical notes are
					// skipped. Trim drops the leading line break when the current notes are empty,
					// so empty plus "x" gives "x".
					case ReferencePropertyId.Notes:
						if (string.IsNullOrEmpty(reference.Notes) || (string.Equals(reference.Notes, Notes, StringComparison.Ordinal))) continue;

						Notes = (Notes + "\r\n" + reference.Notes).Trim();
						continue;

					case ReferencePropertyId.PlaceOfPublication:
						if (string.IsNullOrEmpty(reference.PlaceOfPublication) || (!string.IsNullOrEmpty(PlaceOfPublication) && !overrideData)) continue;
						PlaceOfPublication = reference.PlaceOfPublication;
						continue;

					#endregion
					#region Collections

					// With overrideData the list is cleared only when the incoming list has
					// entries, so an empty incoming list never wipes the current one. Duplicates
					// are detected by ordinal FullName comparison.
					case ReferencePropertyId.Authors:
						if (overrideData && reference.Authors.Count > 0)
							Authors.Clear();

						foreach (Person author in reference.Authors)
							if (!Authors.Any(item => string.CompareOrdinal(item.FullName, author.FullName) == 0))
								Authors.Add(author);
						continue;

					case ReferencePropertyId.Collaborators:
						if (overrideData && reference.Collaborators.Count > 0)
							Collaborators.Clear();

						// Concat collections: Add those items that do not yet exist. We do not want to remove any items.
						foreach (Person collaborator in reference.Collaborators)
							if (!Collaborators.Any(item => string.CompareOrdinal(item.FullName, collaborator.FullName) == 0))
								Collaborators.Add(collaborator);
						continue;

					case ReferencePropertyId.Editors:
						if (overrideData && reference.Editors.Count > 0)
							Editors.Clear();

						// Concat collections: Add those items that do not yet exist. We do not want to remove any items.
						foreach (Person editor in reference.Editors)
							if (!Editors.Any(item => string.CompareOrdinal(item.FullName, editor.FullName) == 0))
								Editors.Add(editor);
						continue;

					case ReferencePropertyId.Organizations:
						if (overrideData && reference.Organizations.Count > 0)
							Organizations.Clear();

						// Concat collections: Add those items that do not yet exist. We do not want to remove any items.
						foreach (Person organization in reference.Organizations)
							if (!Organizations.Any(item => string.CompareOrdinal(item.FullName, organization.FullName) == 0))
								Organizations.Add(organization);
						continue;

					case ReferencePropertyId.OthersInvolved:
						if (overrideData && reference.OthersInvolved.Count > 0)
							OthersInvolved.Clear();

						// Concat collections: Add those items that do not yet exist. We do not want to remove any items.
						foreach (Person otherInvolved in reference.OthersInvolved)
							if (!OthersInvolved.Any(item => string.CompareOrdinal(item.FullName, otherInvolved.FullName) == 0))
								OthersInvolved.Add(otherInvolved);
						continue;

					case ReferencePropertyId.SeriesTitleEditors:
						// If there is no incoming series title there is nothing to merge.
						if (reference.SeriesTitle == null) continue;
						if (overrideData && SeriesTitle != null && SeriesTitle.Editors.Count > 0)
							SeriesTitle.Editors.Clear();

						// Concat collections: Add those items that do not yet exist. We do not want to remove any items.
						foreach (Person editor in reference.SeriesTitle.Editors)
							if (SeriesTitle == null || !SeriesTitle.Editors.Any(item => string.CompareOrdinal(item.FullName, editor.FullName) == 0))
							{
								// A series title is created only when the first missing editor is
								// added. If the SeriesTitle case is handled later with
								// overrideData, this instance is replaced.
								if (SeriesTitle == null) SeriesTitle = new SeriesTitle(Project);
								SeriesTitle.Editors.Add(editor);
							}
						continue;

					#endregion
					#region Entities
					case ReferencePropertyId.Periodical:
						// The incoming instance itself is assigned, not a copy of its values.
						if (reference.Periodical == null || (Periodical != null && !overrideData)) continue;

						// We will add it to the existing instance, because it is possible that the reference is a:
						// warringOnly-reference (e.g. when importing the same file a second time) and has an
						// invalid Periodical-instance, which Id then does not even exist in the database!
						Periodical = reference.Periodical;
						continue;

					case ReferencePropertyId.PageCount:
						PageCount pageCount = reference.PageCount;
						// The count is skipped when the incoming value is empty or equal, or when
						// this one is set and overrideData is false.
						if (pageCount == PageCount.Empty || PageCount == pageCount || (!overrideData && PageCount != PageCount.Empty)) continue;
						PageCount = pageCount;
						continue;

					case ReferencePropertyId.PageRange:
						if (reference.PageRange == PageRange.Empty || reference.PageRange == PageRange || (!overrideData && PageRange != PageRange.Empty)) continue;
						PageRange = reference.PageRange;
						continue;

					case ReferencePropertyId.Publishers:
						if (overrideData && reference.Publishers.Count > 0)
							Publishers.Clear();

						foreach (Publisher publisher in reference.Publishers)
							if (!Publishers.Any(item => string.CompareOrdinal(item.FullName, publisher.FullName) == 0))
								Publishers.Add(publisher);
						continue;

					case ReferencePropertyId.SeriesTitle:
						if (reference.SeriesTitle == null || (SeriesTitle != null && !overrideData)) continue;

						// We will add it to the existing instance, because it is possible that the reference is a:
						// warringOnly-reference (e.g. when importing the same file a second time) and has an
						// invalid SeriesTitle-instance, which Id then does not even exist in the database!
						SeriesTitle = reference.SeriesTitle;
						continue;

					#endregion
					#region Simple-types

					// Only string-valued properties are merged here. Other values cast to null and
					// are skipped. Without overrideData, differing values are joined, so "Berlin"
					// merged with "Munich" gives "Berlin // Munich".
					default:
						// Get the value of the current to-merge field.
						string str = reference.GetValue(id) as string;
						// Check if any value is set on the to-merge field.
						// If so, proceed
						if (!string.IsNullOrEmpty(str))
						{
							// Get current value on the field of the reference to merge into.
							string myValue = this.GetValue(id) as string;
							// If the current value is a merge of 2 values and the new value equals the part right of the "//", ignore it.
							if (myValue == null || myValue.IndexOf(" // ") == -1 || overrideData || string.CompareOrdinal(_mergeReferenceRegex.Match(myValue).Groups["VALUE"].Value, str) != 0)
							{
								// Equal values are left alone, so SetValue is called only on a
								// real change.
								if (string.CompareOrdinal(myValue, str) != 0)
								{
									// Otherwise, set a new value in the format of "old // new"
									if (!string.IsNullOrEmpty(myValue) && !overrideData)
									{
										myValue = myValue + " // " + str;
									}
									else
									{
										myValue = str;
									}
									SetValue(id, myValue);
								}
							}
						}
						continue;
						#endregion
				}
			}
		}

		/// <summary>
		/// Observes the changes made to the knowledge-items (ex. abstract, evaluation, keywords, tableOfContents). If a property in the c is changed, this will cause a property-change in the Reference.
		/// </summary>
		/// <remarks>These are required because these collections are wrapped and the Reference-instance must be informed if something in the collections is changed. </remarks>
		/// <param name="start">if set to <c>true</c> the observation of the databound collections is started, otherwise the observation is stopped.</param>
		private void ObserveKnowledgeItems(bool start)
		{
			if (start)
			{
				// Each start must be paired with one stop. Starting twice subscribes the handlers
				// twice.
				_abstract.PropertyChanged += abstractKnowledgeItem_PropertyChanged;
				_evaluation.PropertyChanged += evaluationKnowledgeItem_PropertyChanged;
				_tableOfContents.PropertyChanged += tableOfContentsKnowledgeItem_PropertyChanged;
			}
			else
			{
				_abstract.PropertyChanged -= abstractKnowledgeItem_PropertyChanged;
				_evaluation.PropertyChanged -= evaluationKnowledgeItem_PropertyChanged;
				_tableOfContents.PropertyChanged -= tableOfContentsKnowledgeItem_PropertyChanged;
			}
		}

		/// <summary>
		/// Observes the changes made to the periodical-instance of the Reference-instance.
		/// </summary>
		/// <param name="start">if set to <c>true</c> the periodical-instance is observed.</param>
		internal void ObservePeriodical(bool start)
		{
			// _periodical must not be null here. ReleaseEvents checks this before stopping.
			if (start) _periodical.PropertyChanged += periodical_PropertyChanged;
			else _periodical.PropertyChanged -= periodical_PropertyChanged;
		}

		/// <summary>
		/// Observes the changes made to the parentReference-instance.
		/// </summary>
		/// <param name="start">if set to <c>true</c> the parentReference-instance is observed.</param>
		private void ObserveParentReference(bool start)
		{
			if (start) _parentReference.PropertyChanged += parentReference_PropertyChanged;
			else _parentReference.PropertyChanged -= parentReference_PropertyChanged;
		}

		/// <summary>
		/// Observes the additions and removals of Libraries.
		/// </summary>
		/// <param name="start">if set to <c>true</c> the observation starts, otherwise it stops.</param>
		private void ObserveProjectLibraries(bool start)
		{
			// Libraries are project-wide, so this subscription must be removed before the record
			// is dropped.
			if (start) Project.Libraries.CollectionChanged += ProjectLibraries_CollectionChanged;
			else Project.Libraries.CollectionChanged -= ProjectLibraries_CollectionChanged;
		}

		/// <summary>
		/// Observes the changes made to the seriesTitle-instance.
		/// </summary>
		/// <param name="start">if set to <c>true</c> the seriesTitle-instance is observed.</param>
		internal void ObserveSeriesTitle(bool start)
		{
			if (start) _seriesTitle.PropertyChanged += SeriesTitle_PropertyChanged;
			else _seriesTitle.PropertyChanged -= SeriesTitle_PropertyChanged;
		}

		internal void RaiseReset()
		{
			OnReset();
		}

		#region IReleaseEvents Members
		internal override void ReleaseEvents()
		{
			ReleaseBaseEvents();
			// This removes every legacy subscriber at once.
			_legacyPropertyChanged = null;
			ObserveKnowledgeItems(false);
			// The linked items may be null, and the Observe methods dereference them without a
			// check.
			if (_parentReference != null) ObserveParentReference(false);
			if (_periodical != null) ObservePeriodical(false);
			if (_seriesTitle != null) ObserveSeriesTitle(false);
			// The project's libraries are unsubscribed only while the project exists and is not
			// disposed.
			if (Project != null && !Project.IsDisposed) ObserveProjectLibraries(false);
		}

		/// <summary>
		/// ReplaceContentByEditItem
		/// </summary>
		/// <param name="editItem"></param>
		/// <param name="change"></param>
		public void ReplaceContentByEditItem(Reference editItem, out bool change)
		{
			// This uses the Standard option and passes null as the last argument. The out value is
			// the result of that call.
			change = ReplaceContentByEditItem(editItem, ReplaceContentByEditItemOption.Standard, null);
		}
		#endregion
		#endregion
	}
}
