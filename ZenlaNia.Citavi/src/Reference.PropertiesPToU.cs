/*
 * Property accessors for a citation entity, covering the fields from parent reference through
 * uniform title. Most setters clean the input and compare it ordinally against the stored value.
 * Only a real change is written into _valueData and reported through OnPropertyChanged with the
 * old value. Relationship setters (ParentReference, Periodical, SeriesTitle) do more. They move
 * the new target into this reference's project, swap which object is observed, and keep the
 * target's back-collection and the project's lookup caches in step when the reference is bound.
 * Setters that affect sorting or the short title then mark sort data dirty or call
 * UpdateShortTitle, after the change notification.
 */
using Aspose.Words;
using Aspose.Words.Tables;
using Breeze.ContextProvider;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Collections;
using ZenlaNia.Logging;
using ZenlaNia.WordProcessing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
	public sealed partial class Reference : CitaviEntity,
		 IProjectEntity<Reference>,
		 ICitaviEntity<Reference>,
		 ICitaviEntity,
		 IComparable,
		 IComparable<Reference>,
		 IResortAfterItemChange<Reference>,
		 ICategorizable,
		 IGroupable,
		 ITaggable,
		 IHasPageRange,
		 IHasLinkedResource,
		 IDetachable,
		 IHasLinkedResourceInternal
	{
        #region Properties

        #region ParentReference

        /// <summary>
        /// Links this reference as a child of another reference. The setter checks type rules,
        /// moves the parent into this project if needed, and keeps the parent's child list in step.
        /// </summary>
        public Reference ParentReference
		{
			get
			{
				return _parentReference;
			}
			set
			{
				// Compares by reference, so assigning the current parent again does nothing and
				// raises no notification.
				if (value == _parentReference)
					return;

				// The old parent is kept so it can be removed from its child list and passed to
				// the change notification.
				var oldValue = _parentReference;

				if (value is null)
				{
					// Observation stops before the field is cleared, so no handler stays attached
					// to the old parent.
					ObserveParentReference(false);
					_parentReference = null;
				}
				else
				{
					// Precondition: this reference's own type must offer the ParentReference core
					// field. Otherwise the setter reports telemetry and throws, and no state has
					// been changed yet.
					if (!HasCoreField(ReferenceTypeCoreFieldId.ParentReference))
					{
						#region Error Reporting

						Telemetry.TrackTrace(new GarretraTraceTelemetry
						{
							Message = "Error in Reference  > Set ParentReference",
							SeverityLevel = SeverityLevel.Error,
							Properties =
							{
								{ "Description", "The current reference is not of a reference type that would allow it to be a child reference" },
								{ "Current reference", this.ToStringSafe() },
								{ "Current reference type", this.ReferenceType.ToStringSafe() },
								{ "Current reference id", this.Id.ToString() },
								{ "False parent reference", value?.ShortTitle.ToStringSafe() },
								{ "False parent reference type", value?.ReferenceType.ToStringSafe() },
								{ "False parent reference id", value?.Id.ToStringSafe() }
							}
						});

						#endregion

						throw new ApplicationException("This Reference does not have the field ParentReference and can therefore not be a child of another Reference");
					}

					// Second precondition: the parent's type must list this reference's type among
					// its AllowedChildren. For example, a type that is not in that list throws
					// here and leaves the link unchanged.
					if (!value.ReferenceType.AllowedChildren.Contains(_referenceType))
					{
						#region Error Reporting

						StringUtility.FormatString(@"The current reference is not of a reference type that would allow it to be a child reference of that particular parent reference.

Current reference: {0}
Current reference type: {1}
Current reference id: {2}
False parent reference: {3}
False parent reference type: {4}
False parent reference id: {5}",
this, this.ReferenceType, this.Id, value.ShortTitle, value.ReferenceType, value.Id);

								#endregion

						// The message is built from a resource string filled with the parent's
						// type and this reference's type.
						throw new ApplicationException(String.Format(Strings.ReferenceTypeHierarchyException, value.ReferenceType, _referenceType));
					}

					// A bound reference takes the parent as returned by its project's
					// References.Add, so the stored parent belongs to this project. An unbound
					// reference instead gets a clone made for its own project.
					if (IsBound)
					{
						if (!value.IsBound || value.Project != this.Project)
							value = this.Project.References.Add(value);
					}
					else if (value.Project != this.Project)
					{
						value = value.Clone(this.Project);
					}

					// The old parent is unhooked before the field is replaced and the new one is
					// hooked after, so at most one parent is observed at a time.
					if (_parentReference is not null)
						ObserveParentReference(false);

					_parentReference = value;

					if (_parentReference is not null)
						ObserveParentReference(true);
				}

				// Child lists are maintained only for bound references. A null _childReferences is
				// skipped, so no list is created here.
				if (IsBound)
				{
					if (oldValue is not null && oldValue._childReferences is not null)
						oldValue._childReferences.RemoveItemInternal(this);

					if (_parentReference is not null && _parentReference._childReferences is not null)
						_parentReference._childReferences.AddItem(this);
				}


				// The notification is raised only after the field and both child lists are
				// consistent.
				OnPropertyChanged(ReferencePropertyDescriptor.ParentReference, oldValue);

				// Sort date and resolved year are marked dirty only when the persistence manager
				// reports this entity as Modified. A missing manager or state counts as false.
				if (Project.PersistenceManager?.GetEntityState(this)?.HasFlag(EntityState.Modified) ?? false)
					TrackDateForSortingAndYearResolvedAsDirty();

				// The short title is rebuilt from parent data, because the parent contributes to
				// it.
				UpdateShortTitle(ShortTitleDataChange.ParentReference, true, true);
			}
		}

        #endregion

        #region Periodical

        /// <summary>
        /// Links this reference to a periodical. The setter keeps the periodical's reference list
        /// and the project's periodical-to-references cache in step.
        /// </summary>
        public Periodical Periodical
		{
			get
			{
				return _periodical;
			}
			set
			{
				if (value == _periodical)
					return;

				var oldValue = _periodical;

				if (value is null)
				{
					ObservePeriodical(false);
					_periodical = null;
				}
				else
				{
					if (IsBound)
					{
						if (!value.IsBound || value.Project != this.Project)
						{
							value = this.Project.Periodicals.Add(value);
							// Add may hand back the periodical already assigned. In that case the
							// setter returns without touching observers, lists or notifications.
							if (value == _periodical)
								return;
						}
					}
					else if (value.Project != this.Project)
					{
						value = value.Clone(this.Project);
					}

					if (_periodical is not null)
						ObservePeriodical(false);

					_periodical = value;

					// Here the value is non-null, so observation of the new periodical always
					// starts.
					ObservePeriodical(true);
				}

				if (IsBound)
				{
					if (oldValue is not null)
					{
						if (oldValue._references is not null)
							oldValue._references.RemoveItemInternal(this);
						// The cache is updated only when its backing field already exists. The old
						// periodical's list loses this reference if the periodical has an entry.
						if (Project._periodicalReferencesCache is not null
						&& Project.PeriodicalReferencesCache.TryGetValue(oldValue, out var list))
							list.Remove(this);
					}

					if (_periodical is not null)
					{
						if (_periodical._references is not null)
							_periodical._references.AddItem(this);
						if (Project._periodicalReferencesCache is not null)
						{
							if (!Project.PeriodicalReferencesCache.TryGetValue(
								_periodical, out var list))
							{
								// The first reference for a periodical creates its list. The
								// Contains check keeps this reference from being added twice.
								list = [];
								Project.PeriodicalReferencesCache[_periodical] = list;
							}
							if (!list.Contains(this))
								list.Add(this);
						}
					}
				}

				OnPropertyChanged(ReferencePropertyDescriptor.Periodical, oldValue);
			}
		}

        #endregion

        #region PlaceOfPublication

        public string PlaceOfPublication
		{
			get
			{
				return _valueData.PlaceOfPublication;
			}
			set
			{
				// The cleaned value is used for the ordinal comparison. Because Equals is called
				// on it, a null result from Clean would throw.
				value = ReferencePropertyDescriptor.PlaceOfPublication.Clean(value);

				if (value.Equals(_valueData.PlaceOfPublication, StringComparison.Ordinal))
					return;

				value = ReferencePropertyDescriptor.PlaceOfPublication.Clean(value);

				if (value.Equals(_valueData.PlaceOfPublication, StringComparison.Ordinal))
					return;

				var oldValue = _valueData.PlaceOfPublication;

				_valueData.PlaceOfPublication = value;

				OnPropertyChanged(ReferencePropertyDescriptor.PlaceOfPublication, oldValue);
			}
		}

        #endregion

        #region PmcId

        public string PmcId
		{
			get
			{
				return _valueData.PmcId;
			}
			set
			{
				value = ReferencePropertyDescriptor.PmcId.Clean(value);

				if (value.Equals(_valueData.PmcId, StringComparison.Ordinal))
					return;

				// Storage and notification are left to SetOnlineAddress, which receives the value
				// together with the PmcId descriptor.
				SetOnlineAddress(value, ReferencePropertyDescriptor.PmcId, true);
			}
		}

        #endregion
        #region Price

        public string Price
		{
			get
			{
				return _valueData.Price;
			}
			set
			{
				value = ReferencePropertyDescriptor.Price.Clean(value);

				// CompareOrdinal treats two nulls as equal and a null as unequal to any string, so
				// null values need no separate check.
				if (string.CompareOrdinal(value, _valueData.Price) is not 0)
				{
					var oldValue = _valueData.Price;

					_valueData.Price = value;

					OnPropertyChanged(ReferencePropertyDescriptor.Price, oldValue);
				}
			}
		}

        #endregion

        #region Publishers

        public ReferencePublisherCollection Publishers
		{
			get
			{
				return _publishers;
			}
		}

        #endregion

        #region PubMedId

        public string PubMedId
		{
			get
			{
				return _valueData.PubMedId;
			}
			set
			{
				value = ReferencePropertyDescriptor.PubMedId.Clean(value);

				if (value.Equals(_valueData.PubMedId, StringComparison.Ordinal))
					return;

				// Like PmcId, the PubMed id is passed to SetOnlineAddress rather than written
				// here.
				SetOnlineAddress(value, ReferencePropertyDescriptor.PubMedId, true);
			}
		}

        #endregion

        #region Quotations

        public ReferenceQuotationCollection Quotations
		{
			get
			{
				return _quotations;
			}
		}

        #endregion

        #region QuotationsFiltered

        /// <summary>
        /// A lazily created view of the quotations that leaves out highlights. It is built on the
        /// first read and then reused.
        /// </summary>
        public NotificationCollection<KnowledgeItem> QuotationsFiltered
		{
			get
			{
				if (_quotationsFiltered == null)
				{
					// Auto-sorting is switched on with notifications suspended, so the filtered
					// view is built over a sorted collection without raising a notification for
					// the switch.
					if (!Quotations.AutoSort)
					{
						Quotations.SuspendNotification();
						Quotations.AutoSort = true;
						Quotations.ResumeNotification();
					}

					_quotationsFiltered = Quotations.AsFiltered(item => item.QuotationType != QuotationType.Highlight);

					// The project's counter grows once per reference, only when the view is first
					// created while this reference is bound.
					if (this.IsBound)
					{
						Project._referencesWithInstantiatedQuotationsFilteredCount++;
					}
				}
				return _quotationsFiltered;
			}
		}

        #endregion

        #region Rating

        public short Rating
		{
			get
			{
				return _valueData.Rating;
			}
			set
			{
				// The equality check runs before the range check, so assigning the current value
				// never throws.
				if (value == _valueData.Rating)
					return;
				// The range is 0 to 5 inclusive. For example, 5 is stored and 6 or -1 throws.
				if (value is < 0 or > 5)
					throw new ArgumentOutOfRangeException("Value must be between 0 and 5.");

				var oldValue = _valueData.Rating;

				_valueData.Rating = value;



				OnPropertyChanged(ReferencePropertyDescriptor.Rating, oldValue);
			}
		}

		#endregion

		#region ReferenceType

		/// <summary>
		/// Sets and gets the ReferenceType.
		/// </summary>
		public ReferenceType ReferenceType
		{
			get
			{
				return _referenceType;
			}
			set
			{
				// Null is rejected outright, so a reference always keeps a type once one is set.
				if (value is null)
					throw new ArgumentNullException(nameof(ReferenceType), $"{nameof(ReferenceType)} must not be null.");

				if (value == _referenceType)
					return;

				var oldValue = _referenceType;

				// The type change is attempted while _referenceType still holds the old type.
				TryChangeReferenceType(value);

				// The parent link is dropped if the new type lacks the ParentReference field or
				// the parent's type does not allow it as a child. That assignment runs the
				// ParentReference setter with all of its notifications.
				if (ParentReference is not null)
				{
					if (!value.CoreFields.Contains(ReferenceTypeCoreFieldId.ParentReference) || !ParentReference.ReferenceType.AllowedChildren.Contains(value))
						ParentReference = null;
				}

				// HasCoreField still checks the old type here, because the field is assigned only
				// afterwards. The periodical is cleared only when the old type had the field and
				// the new one does not.
				if (HasCoreField(ReferenceTypeCoreFieldId.Periodical) && !value.CoreFields.Contains(ReferenceTypeCoreFieldId.Periodical))
					Periodical = null;


				_referenceType = value;

				OnPropertyChanged(ReferencePropertyDescriptor.ReferenceType, oldValue);

				if (Project.PersistenceManager?.GetEntityState(this)?.HasFlag(EntityState.Modified) ?? false)
					TrackDateForSortingAndYearResolvedAsDirty();

				// Every part of the short title may depend on the type, so it is rebuilt as a
				// whole.
				UpdateShortTitle(ShortTitleDataChange.All, true, true);
			}
		}

		#endregion

		#region ReservedData

		/// <summary>
		/// Reserved for internal data use
		/// </summary>
		internal XmlDocument ReservedData
		{
			// The XML is parsed on first use and cached in _reservedData. An empty stored string
			// yields null and nothing is cached.
			get
			{
				if (_reservedData is not null)
					return _reservedData;

				var tempXml = _valueData.ReservedData;

				if (string.IsNullOrEmpty(tempXml))
					return null;

				try
				{
					_reservedData = new XmlDocument();

					_reservedData.LoadFromString(tempXml);

					return _reservedData;
				}
				catch (Exception exception)
				{
					#region Error Reporting

					// A parse failure is recorded through telemetry and the getter returns null
					// instead of throwing.
					exception.TrackException();

					#endregion

					return null;
				}
			}
		}

		#endregion

		#region SeriesTitle

		/// <summary>
		/// Works like the Periodical setter, but against series titles and the project's
		/// series-title cache.
		/// </summary>
		public SeriesTitle SeriesTitle
		{
			get
			{
				return _seriesTitle;
			}
			set
			{
				if (value == _seriesTitle)
					return;

				var oldValue = _seriesTitle;

				if (value is null)
				{
					ObserveSeriesTitle(false);
					_seriesTitle = null;
				}
				else
				{
					if (IsBound)
					{
						if (!value.IsBound || value.Project != this.Project)
							value = this.Project.SeriesTitles.Add(value);

						// Unlike Periodical, this early return applies to every bound value, not
						// only to one that was just added to the project.
						if (value == _seriesTitle)
							return;
					}
					else if (value.Project != this.Project)
					{
						value = value.Clone(this.Project);
					}

					if (_seriesTitle is not null)
						ObserveSeriesTitle(false);

					_seriesTitle = value;

					ObserveSeriesTitle(true);
				}

				if (IsBound)
				{
					if (oldValue is not null)
					{
						if (oldValue._references is not null)
							oldValue._references.RemoveItemInternal(this);
						if (Project._seriesTitleReferencesCache is not null
						&& Project.SeriesTitleReferencesCache.TryGetValue(oldValue, out var list))
							list.Remove(this);
					}

					if (_seriesTitle is not null)
					{
						if (_seriesTitle._references is not null)
							_seriesTitle._references.AddItem(this);
						if (Project._seriesTitleReferencesCache is not null)
						{
							if (!Project.SeriesTitleReferencesCache.TryGetValue(
								_seriesTitle, out var list))
							{
								// The first reference for a series title creates its cache list,
								// and the Contains check prevents duplicates.
								list = [];
								Project.SeriesTitleReferencesCache[_seriesTitle] = list;
							}
							if (!list.Contains(this))
								list.Add(this);
						}
					}
				}

				OnPropertyChanged(ReferencePropertyDescriptor.SeriesTitle, oldValue);
			}
		}

        #endregion

        #region SeriesTitleEditors

        public CitaviEntityCollection<Person> SeriesTitleEditors
		{
			get
			{
				// With no series title there are no editors, so the caller gets null rather than
				// an empty collection.
				if (SeriesTitle is null)
					return null;

				return SeriesTitle.Editors;
			}
		}

        #endregion

        #region ShortTitle

        /// <summary>
        /// Sets and gets the Short Title.
        /// </summary>
        public string ShortTitle
		{
			get
			{
				// An empty short title is built on read and stored, so this getter can write to
				// _valueData.
				if (string.IsNullOrEmpty(_valueData.ShortTitle))
					_valueData.ShortTitle = ShortTitleHelper.BuildShortTitle(this);

				return _valueData.ShortTitle;
			}
			set
			{
				value = ReferencePropertyDescriptor.ShortTitle.Clean(value);

				if (value.Equals(_valueData.ShortTitle, StringComparison.Ordinal))
					return;

				var oldValue = _valueData.ShortTitle;

				_valueData.ShortTitle = value;

				OnPropertyChanged(ReferencePropertyDescriptor.ShortTitle, oldValue);

				// In bound DesktopCloud projects, a manually maintained short title also marks
				// ShortTitleUpdateType as modified, so the update type is tracked along with the
				// text.
				if (IsBound
				&& Project?.ProjectType == ProjectType.DesktopCloud)
				{
					if (this.ShortTitleUpdateType == UpdateType.Manual)
						Project.PersistenceManager.TrackModified(this, ReferencePropertyId.ShortTitleUpdateType);
				}
			}
		}

		#endregion
		#region ShortTitleUpdateType
		public UpdateType ShortTitleUpdateType
		{
			get
			{
				return _valueData.ShortTitleUpdateType;
			}
			set
			{
				if (value == _valueData.ShortTitleUpdateType)
					return;

				var oldValue = _valueData.ShortTitleUpdateType;

				_valueData.ShortTitleUpdateType = value;
				// Switching to Automatic rebuilds the short title at once, before the update-type
				// change is reported.
				if (value == UpdateType.Automatic)
					UpdateShortTitle(ShortTitleDataChange.All, true, true);

				OnPropertyChanged(ReferencePropertyDescriptor.ShortTitleUpdateType, oldValue);
			}
		}

		#endregion

		#region SourceOfBibliographicInformation

		public string SourceOfBibliographicInformation
		{
			get
			{
				// The getter returns a localized name for known preset values, while the setter
				// compares against and stores the raw value.
				return GetNameLocalizedFromKnownSourceOfBibliographicInformationValue(_valueData.SourceOfBibliographicInformation);
			}
			set
			{
				value = ReferencePropertyDescriptor.SourceOfBibliographicInformation.Clean(value);

				if (string.CompareOrdinal(value, _valueData.SourceOfBibliographicInformation) is 0)
					return;

				var oldValue = _valueData.SourceOfBibliographicInformation;

				_valueData.SourceOfBibliographicInformation = value;

				OnPropertyChanged(ReferencePropertyDescriptor.SourceOfBibliographicInformation, oldValue);

				// Choosing the original-source preset fills OriginalCheckedBy with the current
				// user and time. This happens only when that field is still empty, so an existing
				// entry is kept.
				if (value.Equals(SourceOfBibliographicInformationPreset.OriginalSource.ToString(), StringComparison.Ordinal) && string.IsNullOrEmpty(_valueData.OriginalCheckedBy))
				{
					OriginalCheckedBy = this.Project.Engine.Settings.General.GetCreationOrModificationText(this.Project.Engine.Settings.General.UserName, DateTime.Now);
				}
			}
		}

		#endregion
		#region SpecificField1

		public string SpecificField1
		{
			get
			{
				return _valueData.SpecificField1;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField1.Clean(value);

				if (string.CompareOrdinal(value, _valueData.SpecificField1) != 0)
				{
					var oldValue = _valueData.SpecificField1;

					_valueData.SpecificField1 = value;

					OnPropertyChanged(ReferencePropertyDescriptor.SpecificField1, oldValue);
				}
			}
		}

		#endregion
		#region SpecificField2

		public string SpecificField2
		{
			get
			{
				return _valueData.SpecificField2;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField2.Clean(value);

				if (string.CompareOrdinal(value, _valueData.SpecificField2) != 0)
				{
					var oldValue = _valueData.SpecificField2;

					_valueData.SpecificField2 = value;
										 
					OnPropertyChanged(ReferencePropertyDescriptor.SpecificField2, oldValue);

					// For court decisions this field takes part in the title portion of the short
					// title, so it is rebuilt.
					if (ReferenceType == ReferenceType.CourtDecision)
					{
						UpdateShortTitle(ShortTitleDataChange.Title, true, true);
					}
				}
			}
		}

		#endregion
		#region SpecificField3

		public string SpecificField3
		{
			get
			{
				return _valueData.SpecificField3;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField3.Clean(value);

				if (string.CompareOrdinal(value, _valueData.SpecificField3) != 0)
				{
					var oldValue = _valueData.SpecificField3;

					_valueData.SpecificField3 = value;

					OnPropertyChanged(ReferencePropertyDescriptor.SpecificField3, oldValue);
				}
			}
		}

        #endregion
        #region SpecificField4

        public string SpecificField4
		{
			get
			{
				return _valueData.SpecificField4;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField4.Clean(value);

				if (string.CompareOrdinal(value, _valueData.SpecificField4) != 0)
				{
					var oldValue = _valueData.SpecificField4;

					_valueData.SpecificField4 = value;

					OnPropertyChanged(ReferencePropertyDescriptor.SpecificField4, oldValue);

                    // For conference proceedings this field affects the sort date and year. They
                    // are marked dirty only when the entity is already Modified.
                    if ((Project.PersistenceManager?.GetEntityState(this)?.HasFlag(EntityState.Modified) ?? false)
					&& ReferenceType == ReferenceType.ConferenceProceedings)
					{
						TrackDateForSortingAndYearResolvedAsDirty();
					}
				}
			}
		}

		#endregion
		#region SpecificField5

		public string SpecificField5
		{
			get
			{
				return _valueData.SpecificField5;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField5.Clean(value);

				if (string.CompareOrdinal(value, _valueData.SpecificField5) != 0)
				{
					var oldValue = _valueData.SpecificField5;

					_valueData.SpecificField5 = value;

					OnPropertyChanged(ReferencePropertyDescriptor.SpecificField5, oldValue);
				}
			}
		}

        #endregion
        #region SpecificField6

        public string SpecificField6
		{
			get
			{
				return _valueData.SpecificField6;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField6.Clean(value);

				if (string.CompareOrdinal(value, _valueData.SpecificField6) is not 0)
				{
					var oldValue = _valueData.SpecificField6;

					_valueData.SpecificField6 = value;

					OnPropertyChanged(ReferencePropertyDescriptor.SpecificField6, oldValue);
				}
			}
		}

		#endregion
		#region SpecificField7

		public string SpecificField7
		{
			get
			{
				return _valueData.SpecificField7;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField7.Clean(value);

				if (string.CompareOrdinal(value, _valueData.SpecificField7) is not 0)
				{
					var oldValue = _valueData.SpecificField7;

					_valueData.SpecificField7 = value;

					OnPropertyChanged(ReferencePropertyDescriptor.SpecificField7, oldValue);
				}
			}
		}

        #endregion
        #region StaticIds
		public IEnumerable<Guid> StaticIds
        {
			get => _valueData.StaticIds;
			internal set 
			{
				// ToList copies the distinct ids before Clear. Assigning the getter's own list
				// back therefore works, and for example {a, b, a} becomes {a, b}.
				var distinctValue = value.Distinct().ToList();

				_valueData.StaticIds.Clear();

				_valueData.StaticIds.AddRange(distinctValue);
			}
        }
        #endregion
		#region StorageMedium

		public string StorageMedium
        {
			get
            {
				return _valueData.StorageMedium;
			}
			set
			{
				value = ReferencePropertyDescriptor.StorageMedium.Clean(value);

				if (string.CompareOrdinal(value, _valueData.StorageMedium) != 0)
				{
					var oldValue = _valueData.StorageMedium;

					_valueData.StorageMedium = value;

					OnPropertyChanged(ReferencePropertyDescriptor.StorageMedium, oldValue);
				}
			}
		}

		#endregion
        #region Subtitle

        public string Subtitle
		{
			get
			{
				return _valueData.Subtitle;
			}
			set
			{
				value = ReferencePropertyDescriptor.Subtitle.Clean(value);

				// The setter returns early only when the text is unchanged and no tagged form
				// exists. Setting the same text again therefore still discards any tagged
				// formatting.
				if (value.Equals(_valueData.Subtitle, StringComparison.Ordinal) && string.IsNullOrEmpty(_valueData.SubtitleTagged))
					return;

				var oldValue = _valueData.Subtitle;

				_valueData.Subtitle = value;
				// Setting plain text always clears the tagged variant, so the two fields cannot
				// disagree.
				_valueData.SubtitleTagged = string.Empty;

				OnPropertyChanged(ReferencePropertyDescriptor.Subtitle, oldValue);
			}
		}

        #endregion

        #region SubtitleTagged

        public string SubtitleTagged
		{
			get
			{
				// A tagged copy is returned only when one exists and actually contains tags.
				// Otherwise the plain subtitle is returned.
				if (string.IsNullOrEmpty(_valueData.SubtitleTagged))
				{
					return _valueData.Subtitle;
				}
				else
				{
					if (_valueData.SubtitleTagged.HasTags())
						return _valueData.SubtitleTagged;

					return _valueData.Subtitle;
				}
			}
			set
			{
				value = ReferencePropertyDescriptor.SubtitleTagged.Clean(value);

				var hasTags = value.HasTags();
				// Tagged input is reduced to plain text for Subtitle. Input without tags is stored
				// only as plain text, with the tagged field left empty.
				var plainText = hasTags ? TaggedTextUtility.TaggedTextToPlainText(value) : value;
				if (!hasTags)
					value = string.Empty;

				if (value.Equals(_valueData.SubtitleTagged, StringComparison.Ordinal) && plainText.Equals(_valueData.Subtitle, StringComparison.Ordinal))
					return;

				var oldValue = _valueData.Subtitle;

				_valueData.Subtitle = plainText;
				_valueData.SubtitleTagged = value;

				// The change is reported under the Subtitle descriptor, with the old plain text as
				// the old value.
				OnPropertyChanged(ReferencePropertyDescriptor.Subtitle, oldValue);
			}
		}

        #endregion

        #region TableOfContents

        public KnowledgeItem TableOfContents
		{
			get
			{
				return _tableOfContents;
			}
		}

        #endregion

        #region Tasks

        public ReferenceReferenceTaskCollection Tasks
		{
			get
			{
				return _tasks;
			}
		}

        #endregion

        #region TextLinks

        public string TextLinks
		{
			get
			{
				return _valueData.TextLinks;
			}
			set
			{
				value = ReferencePropertyDescriptor.TextLinks.Clean(value);

				if (string.CompareOrdinal(value, _valueData.TextLinks) != 0)
				{
					var oldValue = _valueData.TextLinks;

					_valueData.TextLinks = value;

					OnPropertyChanged(ReferencePropertyDescriptor.TextLinks, oldValue);
				}
			}
		}

        #endregion

        #region Title
        public string Title
		{
			get
			{
				return _valueData.Title;
			}
			set
			{
				value = ReferencePropertyDescriptor.Title.Clean(value);

				// Same rule as Subtitle: the same text with an existing tagged form still counts
				// as a change and clears the formatting.
				if (value.Equals(_valueData.Title, StringComparison.Ordinal) && string.IsNullOrEmpty(_valueData.TitleTagged))
					return;

				var oldValue = _valueData.Title;

				_valueData.Title = value;
				_valueData.TitleTagged = string.Empty;

				OnPropertyChanged(ReferencePropertyDescriptor.Title, oldValue);

				// The title feeds the short title, so the title portion is rebuilt after the
				// notification.
				UpdateShortTitle(ShortTitleDataChange.Title, true, true);
			}
		}

        #endregion
        #region TitleInOtherLanguages

        public string TitleInOtherLanguages
        {
            get
            {
                return _valueData.TitleInOtherLanguages;
            }
            set
            {
                value = ReferencePropertyDescriptor.TitleInOtherLanguages.Clean(value);

                if (string.CompareOrdinal(value, _valueData.TitleInOtherLanguages) != 0)
                {
                    var oldValue = _valueData.TitleInOtherLanguages;

                    _valueData.TitleInOtherLanguages = value;

                    OnPropertyChanged(ReferencePropertyDescriptor.TitleInOtherLanguages, oldValue);
                }
            }
        }

        #endregion

        #region TitleSupplement

        public string TitleSupplement
		{
			get
			{
				return _valueData.TitleSupplement;
			}
			set
			{
				value = ReferencePropertyDescriptor.TitleSupplement.Clean(value);

				// Same rule as Subtitle: an existing tagged form forces the update even when the
				// plain text is unchanged.
				if (value.Equals(_valueData.TitleSupplement, StringComparison.Ordinal) && string.IsNullOrEmpty(_valueData.TitleSupplementTagged))
					return;

				var oldValue = _valueData.TitleSupplement;

				_valueData.TitleSupplement = value;
				_valueData.TitleSupplementTagged = string.Empty;

				OnPropertyChanged(ReferencePropertyDescriptor.TitleSupplement, oldValue);
			}
		}

        #endregion

        #region TitleSupplementTagged

        public string TitleSupplementTagged
		{
			get
			{
				if (string.IsNullOrEmpty(_valueData.TitleSupplementTagged))
				{
					return _valueData.TitleSupplement;
				}
				else
				{
					if (_valueData.TitleSupplementTagged.HasTags())
						return _valueData.TitleSupplementTagged;

					return _valueData.TitleSupplement;
				}
			}
			set
			{
				value = ReferencePropertyDescriptor.TitleSupplementTagged.Clean(value);

				var hasTags = value.HasTags();
				// Plain text is derived from the tagged input, and the tagged field stays empty
				// for input without tags.
				var plainText = hasTags ? TaggedTextUtility.TaggedTextToPlainText(value) : value;
				if (!hasTags)
					value = string.Empty;

				if (value.Equals(_valueData.TitleSupplementTagged, StringComparison.Ordinal) && plainText.Equals(_valueData.TitleSupplement, StringComparison.Ordinal))
					return;

				var oldValue = _valueData.TitleSupplement;

				_valueData.TitleSupplement = plainText;
				_valueData.TitleSupplementTagged = value;

				// The change is reported as a TitleSupplement change with the old plain value.
				OnPropertyChanged(ReferencePropertyDescriptor.TitleSupplement, oldValue);
			}
		}

        #endregion

        #region TitleTagged

        public string TitleTagged
		{
			get
			{
				if (string.IsNullOrEmpty(_valueData.TitleTagged))
				{
					return _valueData.Title;
				}
				else
				{
					if (_valueData.TitleTagged.HasTags())
						return _valueData.TitleTagged;

					return _valueData.Title;
				}
			}
			set
			{
				value = ReferencePropertyDescriptor.TitleTagged.Clean(value);

				var hasTags = value.HasTags();
				// Tagged titles store both forms. The plain form is derived here, so searches and
				// comparisons can use Title.
				var plainText = hasTags ? TaggedTextUtility.TaggedTextToPlainText(value) : value;
				if (!hasTags)
					value = string.Empty;

				if (value.Equals(_valueData.TitleTagged, StringComparison.Ordinal) && plainText.Equals(_valueData.Title, StringComparison.Ordinal))
					return;

				var oldValue = _valueData.Title;

				_valueData.Title = plainText;
				_valueData.TitleTagged = value;

				OnPropertyChanged(ReferencePropertyDescriptor.Title, oldValue);

				// Both title setters rebuild the title portion of the short title after the change
				// is reported.
				UpdateShortTitle(ShortTitleDataChange.Title, true, true);
			}
		}

        #endregion

        #region Translators

        public ReferencePersonCollection Translators
		{
			get
			{
				return _translators;
			}
		}

        #endregion

        #region TranslatedTitle

        public string TranslatedTitle
		{
			get	
			{
				return _valueData.TranslatedTitle;
				
			}
			set
			{
				value = ReferencePropertyDescriptor.TranslatedTitle.Clean(value);

				// Only an ordinal difference counts as a change. A difference in case alone is
				// stored and reported.
				if (string.CompareOrdinal(value, _valueData.TranslatedTitle) is not 0)
				{
					var oldValue = _valueData.TranslatedTitle;

					_valueData.TranslatedTitle = value;

					OnPropertyChanged(ReferencePropertyDescriptor.TranslatedTitle, oldValue);
				}
			}
		}
        #endregion

        #region UniformTitle

        public string UniformTitle
		{
			get
			{
				return _valueData.UniformTitle;
			}
			set
			{
				value = ReferencePropertyDescriptor.UniformTitle.Clean(value);

				if (string.CompareOrdinal(value, _valueData.UniformTitle) is not 0)
				{
					var oldValue = _valueData.UniformTitle;

					_valueData.UniformTitle = value;

					OnPropertyChanged(ReferencePropertyDescriptor.UniformTitle, oldValue);
				}
			}
		}

		#endregion

		#region UpdateRtf

		internal bool UpdateRtf
		{
			get
			{
				return _updateRtf;
			}
			set
			{
				_updateRtf = value;
			}
		}
		#endregion
		#endregion
	}
}
