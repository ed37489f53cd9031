/*
 * Translates change notifications from the reference's own collections and from linked entities
 * (knowledge items for abstract, evaluation and table of contents, the parent reference,
 * periodical, series title, tasks, project libraries) into OnPropertyChanged calls under the
 * matching ReferencePropertyDescriptor, and refreshes the short title when authors, editors,
 * organizations or parent data change. Explicit interface members route categories, groups,
 * keywords, the cover path and the project collection to members of this reference, and decide
 * which changes skip resorting. WillUpdateMultiUserChanges reports, for each incoming value,
 * whether applying it would change this reference. The serialization hooks bracket loading:
 * OnDeserializing calls BeginInitialize when a project is set, and OnDeserialized rebuilds
 * categories from a newline-separated path string before calling EndInitialize.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi
{
	#region  Reference
	/// <summary>
	/// A bibliographic reference, e.g. book, article.
	/// </summary>
	public sealed partial class Reference : CitaviEntity, IProjectEntity<Reference>, ZenlaNia.Citavi.ICitaviEntity<Reference>, ICitaviEntity, System.IComparable, System.IComparable<Reference>, ZenlaNia.Collections.IResortAfterItemChange<Reference>, ZenlaNia.Citavi.ICategorizable, ZenlaNia.Citavi.IGroupable, ZenlaNia.Citavi.ITaggable, ZenlaNia.Citavi.IHasPageRange, ZenlaNia.Citavi.IHasLinkedResource, IDetachable, IHasLinkedResourceInternal
	{
		/// <summary>
		/// Helper method to get all properties, "will update directly" and "will update indirectly" for the referring <see cref="PropertyValuePair{T}"/>.
		/// </summary>
		/// <param name="propertyValues">The reference and property values of the target table.</param>
		internal IEnumerable<(PropertyValuePair<Reference> propertyValuePair, bool willUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<Reference>> propertyValues)
			{
				// Results are built eagerly, so the loop runs once when the method is called.
				// Input order is kept. Entries with ReferencePropertyId.None are dropped, so the
				// result can be shorter than the input. An empty input gives an empty list.
				List<(PropertyValuePair<Reference> propertyValuePair, bool willUpdate)> willUpdateList = new List<(PropertyValuePair<Reference> propertyValuePair, bool willUpdate)>();

				foreach (var propertyValuePair in propertyValues)
					{
					// Precondition: each Property must be a ReferencePropertyDescriptor, because
					// this hard cast throws for any other descriptor type.
					var property = (ReferencePropertyDescriptor)propertyValuePair.Property;

					// Skip all ReferencePropertyId.None
					if (property.PropertyId == ReferencePropertyId.None)
					continue;

					// There are owned entities, where no corresponding TableFieldDescriptor is set.
					// Use the relevant PropertyDescriptor directly in such cases
					var tableField = (ReferenceTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;
					// Without a mapped table field, YearResolved and DateForSorting always report
					// false. Every other property asks its own descriptor whether the value would
					// change this reference.
					if (tableField == null)
						switch (property.PropertyId)
							{
							case ReferencePropertyId.YearResolved:
							case ReferencePropertyId.DateForSorting:
								willUpdateList.Add((propertyValuePair, false));
								break;
							default:
								willUpdateList.Add((propertyValuePair, property.WillUpdate(this, propertyValuePair.Value)));
								break;
							}

					// if corresponding table field exists: ask, if this property will update with the given value on this reference
					else
						willUpdateList.Add((propertyValuePair, tableField.WillUpdate(this, propertyValuePair.Value)));
					}

				return willUpdateList;
				}

		#region Methods
		/// <summary>
		/// Relays changes of the knowledge item that holds the abstract. A reset raises Abstract
		/// without an old value. Text, TextHtml, TextRtf, TextComplexity and TextSourceTextFormat
		/// map to the matching Abstract descriptor and pass OldValue. Any other knowledge item
		/// property raises nothing.
		/// </summary>
		private void abstractKnowledgeItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Senders that are not a KnowledgeItem are ignored.
			if (!(sender is KnowledgeItem))
				return;

			// Plain PropertyChangedEventArgs cast to null here, so both branches below are skipped
			// and nothing is raised.
			var e2 = e as CitaviPropertyChangedEventArgs;

			if (e2?.IsReset == true)
				this.OnPropertyChanged(ReferencePropertyDescriptor.Abstract);
			else if (e2?.PropertyDescriptor != null)
				switch ((KnowledgeItemPropertyId)e2.PropertyDescriptor.PropertyEnum)
					{
					// Link changes on the knowledge item surface as EntityLinks changes of the
					// reference, and the original collection trigger is passed on.
					case KnowledgeItemPropertyId.EntityLinks:
						this.OnPropertyChanged(ReferencePropertyDescriptor.EntityLinks,
																		collectionEventArgs: e2.CollectionChangedTrigger);
						break;
					case KnowledgeItemPropertyId.Text:
						this.OnPropertyChanged(ReferencePropertyDescriptor.Abstract, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextHtml:
						this.OnPropertyChanged(ReferencePropertyDescriptor.AbstractHtml, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextRtf:
						this.OnPropertyChanged(ReferencePropertyDescriptor.AbstractRtf, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextComplexity:
						this.OnPropertyChanged(ReferencePropertyDescriptor.AbstractComplexity, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextSourceTextFormat:
						this.OnPropertyChanged(ReferencePropertyDescriptor.AbstractSourceTextFormat, e2.OldValue);
						break;
					}
		}

		/// <summary>
		/// Update changes (an item edited in place) are raised untracked; Add, Remove and the other
		/// change types are tracked. The short title is recomputed afterwards because authors feed
		/// into it.
		/// </summary>
		internal void Authors_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Person> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Authors,
														collectionEventArgs: e,
														track: e.ChangeType != ZenlaNia.Collections.CollectionChangeType.Update);
			this.UpdateShortTitle(ShortTitleDataChange.Authors);
		}

		/// <summary>
		/// Categories changes are raised with the default tracking of OnPropertyChanged, whatever
		/// the change type.
		/// </summary>
		internal void Categories_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Category> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Categories, collectionEventArgs: e);
		}

		/// <summary>
		/// Unlike the person collections, child reference changes are tracked even when the change
		/// type is Update.
		/// </summary>
		internal void ChildReferences_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<Reference> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.ChildReferences, collectionEventArgs: e, track: true);
		}

		/// <summary>
		/// Same tracking rule as Authors, but collaborators do not trigger a short title update.
		/// </summary>
		internal void Collaborators_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Person> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Collaborators,
														collectionEventArgs: e,
														track: e.ChangeType != ZenlaNia.Collections.CollectionChangeType.Update);
		}

		internal void Groups_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Group> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Groups, collectionEventArgs: e);
		}

		/// <summary>
		/// Same rule as Authors: untracked for Update, tracked otherwise, followed by a short title
		/// refresh for the editors' data.
		/// </summary>
		internal void Editors_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Person> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Editors,
														collectionEventArgs: e,
														track: e.ChangeType != ZenlaNia.Collections.CollectionChangeType.Update);
			this.UpdateShortTitle(ShortTitleDataChange.Editors);
		}

		/// <summary>
		/// Mirrors the abstract handler, mapping the knowledge item's text properties onto the
		/// Evaluation descriptors instead.
		/// </summary>
		private void evaluationKnowledgeItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!(sender is KnowledgeItem))
				return;

			var e2 = e as CitaviPropertyChangedEventArgs;

			if (e2?.IsReset == true)
				this.OnPropertyChanged(ReferencePropertyDescriptor.Evaluation);
			else if (e2?.PropertyDescriptor != null)
				switch ((KnowledgeItemPropertyId)e2.PropertyDescriptor.PropertyEnum)
					{
					case KnowledgeItemPropertyId.EntityLinks:
						this.OnPropertyChanged(ReferencePropertyDescriptor.EntityLinks,
								collectionEventArgs: e2.CollectionChangedTrigger);
						break;
					case KnowledgeItemPropertyId.Text:
						this.OnPropertyChanged(ReferencePropertyDescriptor.Evaluation, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextHtml:
						this.OnPropertyChanged(ReferencePropertyDescriptor.EvaluationHtml, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextRtf:
						this.OnPropertyChanged(ReferencePropertyDescriptor.EvaluationRtf, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextComplexity:
						this.OnPropertyChanged(ReferencePropertyDescriptor.EvaluationComplexity, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextSourceTextFormat:
						this.OnPropertyChanged(ReferencePropertyDescriptor.EvaluationSourceTextFormat, e2.OldValue);
						break;
					}
		}

		internal void Keywords_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Keyword> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Keywords, collectionEventArgs: e);
		}

		internal void Locations_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Location> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Locations, collectionEventArgs: e);
		}

		/// <summary>
		/// Organizations follow the Authors pattern, including the short title refresh.
		/// </summary>
		internal void Organizations_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Person> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Organizations,
														collectionEventArgs: e,
														track: e.ChangeType != ZenlaNia.Collections.CollectionChangeType.Update);
			this.UpdateShortTitle(ShortTitleDataChange.Organizations);
		}

		internal void OthersInvolved_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Person> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.OthersInvolved,
														collectionEventArgs: e,
														track: e.ChangeType != ZenlaNia.Collections.CollectionChangeType.Update);
		}

		/// <summary>
		/// A reset, or a change of the parent's Date, ShortTitle or Year, recomputes this
		/// reference's short title. Those cases then fall through to the final ParentReference
		/// notification. Args that are not CitaviPropertyChangedEventArgs, or whose descriptor is
		/// not a ReferencePropertyDescriptor, also reach that notification.
		/// </summary>
		private void parentReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!(sender is Reference))
				return;

			var e2 = e as CitaviPropertyChangedEventArgs;

			if (e2?.IsReset == true)
				this.UpdateShortTitle(ShortTitleDataChange.ParentReference);
			else if (e2?.PropertyDescriptor is ReferencePropertyDescriptor descriptor)
				switch (descriptor.PropertyId)
					{
					// These three parent properties feed this reference's short title. The break
					// leads on to the ParentReference notification rather than leaving the method.
					case ReferencePropertyId.Date:
					case ReferencePropertyId.ShortTitle:
					case ReferencePropertyId.Year:
						this.UpdateShortTitle(ShortTitleDataChange.ParentReference);
						break;
					// Parent properties in this list end the handler without any notification. For
					// example, a change to the parent's Keywords raises nothing on this reference.
					case ReferencePropertyId.CreatedBy:
					case ReferencePropertyId.CreatedOn:
					case ReferencePropertyId.EntityLinks:
					case ReferencePropertyId.ModifiedBy:
					case ReferencePropertyId.ModifiedOn:
					case ReferencePropertyId.Abstract:
          case ReferencePropertyId.AbstractRtf:
          case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
					case ReferencePropertyId.Categories:
					case ReferencePropertyId.CitationKeyUpdateType:
					case ReferencePropertyId.Groups:
					case ReferencePropertyId.CoverPath:
					case ReferencePropertyId.CustomField1:
					case ReferencePropertyId.CustomField2:
					case ReferencePropertyId.CustomField3:
					case ReferencePropertyId.CustomField4:
					case ReferencePropertyId.CustomField5:
					case ReferencePropertyId.CustomField6:
					case ReferencePropertyId.CustomField7:
					case ReferencePropertyId.CustomField8:
					case ReferencePropertyId.CustomField9:
					case ReferencePropertyId.Evaluation:
          case ReferencePropertyId.EvaluationRtf:
          case ReferencePropertyId.HasLabel1:
					case ReferencePropertyId.HasLabel2:
					case ReferencePropertyId.Keywords:
					case ReferencePropertyId.Language:
					case ReferencePropertyId.Locations:
					case ReferencePropertyId.Notes:
					case ReferencePropertyId.OriginalCheckedBy:
					case ReferencePropertyId.PageCount:
					case ReferencePropertyId.ParallelTitle:
					case ReferencePropertyId.Price:
					case ReferencePropertyId.Quotations:
					case ReferencePropertyId.Rating:
					case ReferencePropertyId.SeriesTitleEditors:
					case ReferencePropertyId.SourceOfBibliographicInformation:
					case ReferencePropertyId.StorageMedium:
					case ReferencePropertyId.TableOfContents:
          case ReferencePropertyId.TableOfContentsRtf:
          case ReferencePropertyId.Tasks:
					case ReferencePropertyId.TextLinks:
					case ReferencePropertyId.TitleInOtherLanguages:
					case ReferencePropertyId.TranslatedTitle:
					case ReferencePropertyId.UniformTitle:
						return;
					}

			// Example: the parent's Year changes, so the short title is refreshed first, and then
			// ParentReference is raised carrying the parent's own event args as propertyEventArgs.
			this.OnPropertyChanged(ReferencePropertyDescriptor.ParentReference, collectionEventArgs: null, propertyEventArgs: e2);
		}

		/// <summary>
		/// Every change of the periodical is raised as a Periodical change of this reference,
		/// untracked and with the periodical's args nested.
		/// </summary>
		private void periodical_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!(sender is Periodical))
				return;

			var e2 = e as CitaviPropertyChangedEventArgs;

			this.OnPropertyChanged(ReferencePropertyDescriptor.Periodical, collectionEventArgs: null, propertyEventArgs: e2, track: false);
		}

		/// <summary>
		/// Keeps the reference's location list ordered when project libraries change. A single Add
		/// resorts only if one of this reference's locations points to an added library. AddRange
		/// and Reset always resort. Other change types never resort.
		/// </summary>
		private void ProjectLibraries_CollectionChanged(object sender, CollectionChangedEventArgs<Library> e)
		{
			var resortLocations = false;
			switch (e.ChangeType)
				{
				case CollectionChangeType.Add:
					// An Add without records, or whose libraries are used by none of the
					// locations, leaves resortLocations false.
					if (e.HasRecords && _locations.Any(location => e.Records.Any(record => location.Library == record.Item)))
						resortLocations = true;
					break;
				case CollectionChangeType.AddRange:
				case CollectionChangeType.Reset:
					resortLocations = true;
					break;
				}

      // Resort self location entries
			if (resortLocations && _locations.AutoSort)
				_locations.Sort();
		}

		/// <summary>
		/// Same tracking rule as the person collections: untracked only for Update changes.
		/// </summary>
		internal void Publishers_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Publisher> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Publishers,
														collectionEventArgs: e,
														track: e.ChangeType != ZenlaNia.Collections.CollectionChangeType.Update);
		}

		internal void Quotations_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.KnowledgeItem> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Quotations, collectionEventArgs: e);
		}

		/// <summary>
		/// Series title changes are forwarded like periodical changes: untracked, with the series
		/// title's args nested.
		/// </summary>
		internal void SeriesTitle_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!(sender is SeriesTitle))
				return;

			var e2 = e as CitaviPropertyChangedEventArgs;

			this.OnPropertyChanged(ReferencePropertyDescriptor.SeriesTitle, collectionEventArgs: null, propertyEventArgs: e2, track: false);
		}

		/// <summary>
		/// Same mapping as the abstract handler, onto the TableOfContents descriptors. Here, args
		/// that are not CitaviPropertyChangedEventArgs are treated like a reset and raise
		/// TableOfContents.
		/// </summary>
		private void tableOfContentsKnowledgeItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!(sender is KnowledgeItem))
				return;

			var e2 = e as CitaviPropertyChangedEventArgs;

			if (e2 == null || e2.IsReset)
				this.OnPropertyChanged(ReferencePropertyDescriptor.TableOfContents);
			else if (e2.PropertyDescriptor != null)
				switch ((KnowledgeItemPropertyId)e2.PropertyDescriptor.PropertyEnum)
					{
					case KnowledgeItemPropertyId.EntityLinks:
						this.OnPropertyChanged(ReferencePropertyDescriptor.EntityLinks,
																		collectionEventArgs: e2.CollectionChangedTrigger);
						break;
					case KnowledgeItemPropertyId.Text:
						this.OnPropertyChanged(ReferencePropertyDescriptor.TableOfContents, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextHtml:
						this.OnPropertyChanged(ReferencePropertyDescriptor.TableOfContentsHtml, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextRtf:
						this.OnPropertyChanged(ReferencePropertyDescriptor.TableOfContentsRtf, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextComplexity:
						this.OnPropertyChanged(ReferencePropertyDescriptor.TableOfContentsComplexity, e2.OldValue);
						break;
					case KnowledgeItemPropertyId.TextSourceTextFormat:
						this.OnPropertyChanged(ReferencePropertyDescriptor.TableOfContentsSourceTextFormat, e2.OldValue);
						break;
					}
		}

		/// <summary>
		/// An Update raised by a task property other than Name is dropped. Renaming a task, an
		/// Update with no trigger property, and every Add, Remove or Reset still raise Tasks.
		/// </summary>
		internal void Tasks_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.TaskItem> e)
		{
			if (e.ChangeType == CollectionChangeType.Update && e.FirstRecordTriggerProperty != null && e.FirstRecordTriggerProperty != TaskItemPropertyDescriptor.Name)
				return;
			
			this.OnPropertyChanged(ReferencePropertyDescriptor.Tasks, collectionEventArgs: e);
		}

		internal void Translators_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Person> e)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.Translators,
														collectionEventArgs: e,
														track: e.ChangeType != ZenlaNia.Collections.CollectionChangeType.Update);
		}
		#endregion

		#region Properties

		/// <summary>
		/// These are static, so one filter instance serves every Reference. Both default to null.
		/// </summary>
		public static IReferenceStringPropertyFilter ShortTitleFilter { get; set; } = null;

		public static IReferenceStringPropertyFilter YearResolvedFilter { get; set; } = null;

		#endregion

		#region ICategorizable, IGroupable, ITaggable Explicit Implementation
		/// <summary>
		/// Exposes the same Categories collection through the interface. The interface event below
		/// keeps its handlers in _categoriesChanged.
		/// </summary>
		ZenlaNia.Collections.NotificationCollection<Category> ICategorizable.Categories
			{
			get
				{
				return this.Categories;
				}
			}

		event System.EventHandler ICategorizable.CategoriesChanged
			{
			add
				{
				this._categoriesChanged += value;
				}
			remove
				{
				this._categoriesChanged -= value;
				}
			}

		/// <summary>
		/// Tells generic category code which reference descriptor its changes belong to.
		/// </summary>
		ICitaviPropertyDescriptor ICategorizable.Property
			{
			get
				{
				return ReferencePropertyDescriptor.Categories;
				}
			}

		/// <summary>
		/// Groups and keywords follow the same pattern as categories: the reference's own
		/// collection plus its descriptor.
		/// </summary>
		ZenlaNia.Collections.NotificationCollection<Group> IGroupable.Groups
			{
			get
				{
				return this.Groups;
				}
			}

		ICitaviPropertyDescriptor IGroupable.Property
			{
			get
				{
				return ReferencePropertyDescriptor.Groups;
				}
			}

		ZenlaNia.Collections.NotificationCollection<Keyword> ITaggable.Keywords
			{
			get
				{
				return this.Keywords;
				}
			}

		ICitaviPropertyDescriptor ITaggable.Property
			{
			get
				{
				return ReferencePropertyDescriptor.Keywords;
				}
			}
		#endregion

		#region Remote Events
		/// <summary>
		/// Handlers added through the ICitaviEntity interface are stored in _entityPropertyChanged,
		/// a separate delegate field from the categories event.
		/// </summary>
		event System.EventHandler ICitaviEntity.PropertyChanged
			{
			add
				{
				this._entityPropertyChanged += value;
				}
			remove
				{
				this._entityPropertyChanged -= value;
				}
			}

		/// <summary>
		/// Forwards an entity link change as an untracked EntityLinks change, passing on the
		/// collection trigger.
		/// </summary>
		void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, ZenlaNia.Collections.CollectionChangedEventArgs<EntityLink> trigger)
		{
			this.OnPropertyChanged(ReferencePropertyDescriptor.EntityLinks,
															collectionEventArgs: trigger,
															track: false);
		}
		#endregion

		#region ICitaviEntity Explicit Implementation

		/// <summary>
		/// Another Reference uses the typed CompareTo. Anything else is compared by
		/// GetEntityCompareValue, and a non-entity or null object reaches it as null through the as
		/// cast.
		/// </summary>
		int System.IComparable.CompareTo(object obj)
		{
			if (obj is Reference reference)
				return this.CompareTo(reference);

			var entity = obj as ICitaviEntity;
			return CitaviEntity.GetEntityCompareValue(this).CompareTo(CitaviEntity.GetEntityCompareValue(entity));
		}
    #endregion

    /// <summary>
    /// Checks whether this instance is detached.
    /// </summary>
    /// <returns></returns>
    bool IDetachable.IsDetached()
    {
      // Check whether the ParentReference is detached.
      if (((IDetachable)_parentReference)?.IsDetached() == true)
				return true;

			// Check whether the resource is detached.
			if (LinkedResource.IsNullOrEmpty(_coverPath))
				return false;

			// If the link status is unknown, the reference cannot be removed for sure
			if (_coverPath.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Unknown))
				return false;

			// In this case the reference is removed for sure and its cover is still being downloaded - an online cover provider was used.
			return _coverPath.LinkedResourceStatus == LinkedResourceStatus.Attaching;
    }

    #region IHasLinkedResource Explicit Implementation
    /// <summary>
    /// The cover path is this entity's linked resource, for both reading and writing.
    /// </summary>
    LinkedResource IHasLinkedResource.Address
		{
			get
				{
				return this.CoverPath;
				}
			set
				{
				this.CoverPath = value;
				}
		}
		CitaviEntity IHasLinkedResourceInternal.CitaviEntity
			{
			get
				{
				return this;
				}
			}
		/// <summary>
		/// Linked resources of references are stored in the Covers folder.
		/// </summary>
		CitaviFolder IHasLinkedResourceInternal.CitaviFolder
			{
			get
				{
				return CitaviFolder.Covers;
				}
			}
		/// <summary>
		/// Raises CoverPath with the caller's choice of tracking and modification-info update.
		/// </summary>
		void IHasLinkedResourceInternal.NotifyChange(bool track, bool updateModificationInfo)
			{
			this.OnPropertyChanged(ReferencePropertyDescriptor.CoverPath, track: track, updateModificationInfo: updateModificationInfo);
			}
		/// <summary>
		/// New attachment file names are created with AttachmentType.Cover, so they follow cover
		/// naming.
		/// </summary>
		string IHasLinkedResourceInternal.CreateUniqueAttachmentFile(string fileNameOrExtension, AttachmentNaming attachmentNaming)
			{
			return AttachmentNameUtility2.CreateUniqueAttachmentFile(this, fileNameOrExtension, attachmentNaming, AttachmentType.Cover);
			}
		#endregion

		/// <summary>
		/// Always false: a reference's page range never takes the numbering type of a parent
		/// document.
		/// </summary>
		bool IHasPageRange.UseNumberingTypeOfParentDocument
			{
			get
				{
				return false;
				}
			}

		/// <summary>
		/// The collection that holds this entity in its project is Project.References.
		/// </summary>
		CitaviEntityCollection<Reference> IProjectEntity<Reference>.ProjectCollection
			{
			get
				{
				return Project.References;
				}
			}

    /// <summary>
    /// Returns true only for entity links and for the Complexity and SourceTextFormat
    /// sub-properties of table of contents, abstract and evaluation. Any other change, including a
    /// change to the abstract text itself, lets a sorted list resort.
    /// </summary>
    bool IResortAfterItemChange<Reference>.SuppressResort(PropertyChangedEventArgs<Reference> e)
    {
      var property = e.Property as ReferencePropertyDescriptor;
      // Descriptors of other entity types give null here and never suppress resorting.
      if (property == null)
        return false;

      switch (property.PropertyId)
      {
        // Do not resort when entity links changed
        case ReferencePropertyId.EntityLinks:
        // Do not resort when a sub property of table of contents changed
        case ReferencePropertyId.TableOfContentsComplexity:
        case ReferencePropertyId.TableOfContentsSourceTextFormat:
        // Do not resort when a sub property of abstract changed
        case ReferencePropertyId.AbstractComplexity:
        case ReferencePropertyId.AbstractSourceTextFormat:
        // Do not resort when a sub property of evaluation changed
        case ReferencePropertyId.EvaluationComplexity:
        case ReferencePropertyId.EvaluationSourceTextFormat:
          return true;
        default:
          return false;
      }
    }

    #region Deserialization
    /// <summary>
    /// _updateRtf is set to true on both paths. BeginInitialize runs only when a project is set,
    /// matching the Project check before EndInitialize in OnDeserialized.
    /// </summary>
    [OnDeserializing, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
    void OnDeserializing(StreamingContext context)
    {
      // Without a project, the initialization is not started.
      if (Project == null)
        { _updateRtf = true; return; }

      // Initialization begins before the serializer fills the fields.
      BeginInitialize();
      // Set this to true due to possible future change of the default value
      _updateRtf = true;
    }

		/// <summary>
		/// Outside a MetaDataDecode context, a fresh category collection replaces whatever the
		/// serializer left. It is filled from DataContractCategoriesSerialized only while the
		/// project is present and not disposed. Without a usable project the method returns early
		/// and skips EndInitialize.
		/// </summary>
		[OnDeserialized, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
		void OnDeserialized(StreamingContext context)
		{
			// In a MetaDataDecode context the category collection is neither recreated nor
			// restored, and execution goes straight to EndInitialize when a project is set.
			if ((context.Context as CitaviSerializationContext)?.ContextType != CitaviSerializationContextType.MetaDataDecode)
			{
				// Create a new category collection
				_categories = new ReferenceCategoryCollection(this);

				// Check whether the reference is detached
				if (Project == null || Project.IsDisposed)
					return;

				// Example: a value holding two newline-separated paths causes two FindPath
				// lookups, and each category found is added in that order.
				if (!string.IsNullOrEmpty(DataContractCategoriesSerialized))
					foreach (var path in DataContractCategoriesSerialized.Split('\n'))
						{
						// Paths that no longer resolve give null and are skipped, so a missing
						// category does not stop deserialization.
						var category = Project.AllCategories.FindPath(path);
						if (category != null)
							_categories.AddItem(category);
						}

				// The complete category collection has been deserialized and handled - nullify it.
				DataContractCategoriesSerialized = null;
			}

			// Finish the initialization
			if (Project != null)
				EndInitialize();
		}
    #endregion
  }
  #endregion
}
