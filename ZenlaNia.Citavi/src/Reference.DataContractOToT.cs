/*
 * Maps Reference state to and from serialized form through private properties, one or more per
 * field, each tagged with the attribute that decides which serializer sees it: CitaviDataMember
 * (with Breeze and DesktopCloud switches), DesktopCloudDataMember or BreezeDataMember. Text
 * setters pass values through the matching ReferencePropertyDescriptor Clean before storing them
 * in _valueData. Collection setters bulk-load with notifications suspended. Id setters resolve
 * entities from the owning Project's lookups and report unknown ids to Telemetry unless the change
 * map says the entity was deleted. Tagged-text fields keep a plain and a tagged copy in step, and
 * the table-of-contents members work on the nested _tableOfContents value data.
 */
using Breeze.ContextProvider;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.WordProcessing;

using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
	public sealed partial class Reference : CitaviEntity, IProjectEntity<Reference>
	{
		#region Properties

		#region CitaviDataMember

		[CitaviDataMember]
		private string DataContractOnlineAddress
		{
			get
			{
				return this._valueData.OnlineAddress;
			}
			set
			{
				// Values are normalized by the descriptor's Clean before storage, and the getter
				// returns what was stored; every plain text member in this file follows this
				// pattern with its own descriptor.
				value = ReferencePropertyDescriptor.OnlineAddress.Clean(value);
				this._valueData.OnlineAddress = value;
			}
		}

		[CitaviDataMember(Breeze = false)]
		private IEnumerable<Person> DataContractOrganizations
		{
			get
			{
				return this._organizations;
			}
			set
			{
				// The bulk load runs between SuspendNotification and ResumeNotification(false);
				// each collection setter in this file uses the same three calls in this order, so
				// keep the pair balanced if the load step changes.
				this._organizations.SuspendNotification();
				this._organizations.InitializeBulk(value);
				this._organizations.ResumeNotification(false);
			}
		}

		[DesktopCloudDataMember(Name = "Organizations")]
		[BreezeDataMember(Name = "OrganizationsIds")]
		private string DataContractOrganizations2
		{
			get
			{
				// The read result is discarded; it evaluates Project and its ProjectType before
				// the ids are joined, so a null Project fails here. The same discarded read opens
				// each id-based member below.
				var _ = this.Project.ProjectType;
				// The whole collection travels as one string of joined ids rather than as nested
				// Person objects.
				return this._organizations.GetJoinedIds();
			}
			set
			{
				var _ = this.Project.ProjectType;
				// Each id in the joined string is looked up through Project.Persons.FindId, so the
				// persons must already be loaded into the project before this setter runs.
				this._organizations.InitializeBulkFromJoinedIds(value, this.Project.Persons.FindId);
			}
		}

		[CitaviDataMember]
		private string DataContractOriginalCheckedBy
		{
			get
			{
				return this._valueData.OriginalCheckedBy;
			}
			set
			{
				value = ReferencePropertyDescriptor.OriginalCheckedBy.Clean(value);
				this._valueData.OriginalCheckedBy = value;
			}
		}

		[CitaviDataMember]
		private string DataContractOriginalPublication
		{
			get
			{
				return this._valueData.OriginalPublication;
			}
			set
			{
				value = ReferencePropertyDescriptor.OriginalPublication.Clean(value);
				this._valueData.OriginalPublication = value;
			}
		}

		[CitaviDataMember(Breeze = false)]
		private IEnumerable<Person> DataContractOthersInvolved
		{
			get
			{
				return this._othersInvolved;
			}
			set
			{
				this._othersInvolved.SuspendNotification();
				this._othersInvolved.InitializeBulk(value);
				this._othersInvolved.ResumeNotification(false);
			}
		}

		[DesktopCloudDataMember(Name = "OthersInvolved")]
		[BreezeDataMember(Name = "OthersInvolvedIds")]
		private string DataContractOthersInvolved2
		{
			get
			{
				var _ = this.Project.ProjectType;
				return this._othersInvolved.GetJoinedIds();
			}
			set
			{
				var _ = this.Project.ProjectType;
				this._othersInvolved.InitializeBulkFromJoinedIds(value, this.Project.Persons.FindId);
			}
		}

		[CitaviDataMember]
		private string DataContractPageCount
		{
			get
			{
				// Round trip goes through PageCount's string form: ToString when writing, the
				// explicit string cast when reading.
				return this._valueData.PageCount.ToString();
			}
			set
			{
				this._valueData.PageCount = (PageCount)value;
			}
		}

		[BreezeDataMember(Name = "PageCount")]
		private string DataContractPageCount2
		{
			get
			{
				// An empty PageCount is sent to Breeze as null instead of a JSON object.
				if (this._valueData.PageCount == PageCount.Empty)
					return null;
				return Newtonsoft.Json.JsonConvert.SerializeObject(this._valueData.PageCount);
			}
			set
			{
				// Null or empty input leaves the current PageCount untouched, unlike the XML
				// PageRange setter, which resets on empty.
				if (string.IsNullOrEmpty(value))
					return;
				this._valueData.PageCount = Newtonsoft.Json.JsonConvert.DeserializeObject<PageCount>(value);
			}
		}

		[CitaviDataMember]
		private string DataContractPageRange
		{
			get
			{
				// An empty PageRange is written as null; anything else is written as its XML form.
				if (this._valueData.PageRange == PageRange.Empty)
					return null;
				return this._valueData.PageRange.ToXml();
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					// Empty input resets PageRange through the explicit cast from a null string,
					// so a cleared value on the wire clears the stored range.
					this._valueData.PageRange = (PageRange)(string)null;
					return;
				}
				this._valueData.PageRange = PageRange.FromXml(value);
			}
		}

		[BreezeDataMember(Name = "PageRange")]
		private string DataContractPageRange2
		{
			get
			{
				if (this._valueData.PageRange == PageRange.Empty)
					return null;
				return Newtonsoft.Json.JsonConvert.SerializeObject(this._valueData.PageRange);
			}
			set
			{
				// Null or empty input keeps the current range.
				if (string.IsNullOrEmpty(value))
					return;
				// The JSON range is not stored as is: its OriginalString is re-parsed from
				// PageRange.Empty, and the deserialized range is updated with that re-parsed
				// string.
				var oldValue = Newtonsoft.Json.JsonConvert.DeserializeObject<PageRange>(value);
				PageRange singlePageRange = PageRange.Empty;
				singlePageRange = singlePageRange.Update(oldValue.OriginalString);
				var tmp = oldValue.Update(singlePageRange.OriginalString);
				// Only when the updated range has a numeral system other than None is the numeral
				// system taken from the re-parsed range; with None the update result is stored
				// unchanged.
				if (tmp.NumeralSystem != NumeralSystem.None)
					tmp = tmp.Update(singlePageRange.NumeralSystem);
				this._valueData.PageRange = tmp;
			}
		}

		[CitaviDataMember]
		private string DataContractParallelTitle
		{
			get
			{
				return this._valueData.ParallelTitle;
			}
			set
			{
				value = ReferencePropertyDescriptor.ParallelTitle.Clean(value);
				this._valueData.ParallelTitle = value;
			}
		}

		[CitaviDataMember(Breeze = false)]
		private Reference DataContractParentReference
		{
			get
			{
				return this._parentReference;
			}
			set
			{
				this._parentReference = value;
			}
		}

		[DesktopCloudDataMember(Name = "ParentReference")]
		[BreezeDataMember(Name = "ParentReferenceId")]
		private Guid? DataContractParentReferenceId
		{
			get
			{
				var _ = this.Project.ProjectType;
				// Until _parentReference is resolved, the id held in
				// _dataContractParentReferenceId is reported, so the id survives a parent that has
				// not been resolved yet.
				if (this._parentReference == null)
					return this._dataContractParentReferenceId;
				return this._parentReference.Id;
			}
			set
			{
				var _ = this.Project.ProjectType;
				// A null id leaves the current parent as it is; this setter never clears the
				// parent on null.
				if (value != null)
				{
					var entity = this.Project.References.FindId(value.Value);

					if (entity == null)
					{
						// A missing parent counts as an inconsistency only if the change map does
						// not mark that id Deleted; either way the parent ends up null.
						var entityState = this.Project.PersistenceManager.ChangeMap.GetEntityState(value.Value);
						if (entityState != EntityState.Deleted)
						{
							Telemetry.TrackException(new ProjectDatabaseInconsistencyException($"Inconsistency found when deserializing a reference. Parent reference with ID {value.Value} was not found in project."), SeverityLevel.High);
						}
					}
					//Drop the parent reference if it does not allow this reference type as a child.
					else if(!entity.ReferenceType.AllowedChildren.Contains(this.ReferenceType))
					{
						// A parent that is found but whose reference type does not list this
						// reference's type in AllowedChildren is also discarded, so the type check
						// needs ReferenceType set before this setter runs.
						entity = null;
					}
					this._parentReference = entity;
				}
			}
		}

		[CitaviDataMember(Breeze = false)]
		private Periodical DataContractPeriodical
		{
			get
			{
				return this._periodical;
			}
			set
			{
				this._periodical = value;
			}
		}

		[DesktopCloudDataMember(Name = "Periodical")]
		[BreezeDataMember(Name = "PeriodicalId")]
		private Guid? DataContractPeriodical2
		{
			get
			{
				var _ = this.Project.ProjectType;
				// A reference without a periodical serializes a null id.
				return this._periodical?.Id;
			}
			set
			{
				var _ = this.Project.ProjectType;
				if (value != null)
				{
					// Same resolution rule as the parent: a null id keeps the current periodical,
					// and an unknown id stores null and is reported to telemetry unless its
					// change-map state is Deleted. No child-type check applies here.
					var periodical = this.Project.Periodicals.FindId(value.Value);
					if (periodical == null)
					{
						var entityState = this.Project.PersistenceManager.ChangeMap.GetEntityState(value.Value);
						if (entityState != EntityState.Deleted)
						{
							Telemetry.TrackException(new ProjectDatabaseInconsistencyException($"Inconsistency found when deserializing a reference. Periodical with ID {value.Value} was not found in project."), SeverityLevel.High);
						}
					}
					this._periodical = periodical;
				}
			}
		}

		[CitaviDataMember]
		private string DataContractPlaceOfPublication
		{
			get
			{
				return this._valueData.PlaceOfPublication;
			}
			set
			{
				value = ReferencePropertyDescriptor.PlaceOfPublication.Clean(value);
				this._valueData.PlaceOfPublication = value;
			}
		}

		[CitaviDataMember]
		private string DataContractPmcId
		{
			get
			{
				return this._valueData.PmcId;
			}
			set
			{
				value = ReferencePropertyDescriptor.PmcId.Clean(value);
				this._valueData.PmcId = value;
			}
		}

		[CitaviDataMember]
		private string DataContractPrice
		{
			get
			{
				return this._valueData.Price;
			}
			set
			{
				value = ReferencePropertyDescriptor.Price.Clean(value);
				this._valueData.Price = value;
			}
		}

		[CitaviDataMember(Breeze = false)]
		private IEnumerable<Publisher> DataContractPublishers
		{
			get
			{
				return this._publishers;
			}
			set
			{
				this._publishers.SuspendNotification();
				this._publishers.InitializeBulk(value);
				this._publishers.ResumeNotification(false);
			}
		}

		[DesktopCloudDataMember(Name = "Publishers")]
		[BreezeDataMember(Name = "PublishersIds")]
		private string DataContractPublishers2
		{
			get
			{
				var _ = this.Project.ProjectType;
				return this._publishers.GetJoinedIds();
			}
			set
			{
				var _ = this.Project.ProjectType;
				// Publisher ids resolve through Project.Publishers, not Project.Persons.
				this._publishers.InitializeBulkFromJoinedIds(value, this.Project.Publishers.FindId);
			}
		}

		[CitaviDataMember]
		private string DataContractPubMedId
		{
			get
			{
				return this._valueData.PubMedId;
			}
			set
			{
				value = ReferencePropertyDescriptor.PubMedId.Clean(value);
				this._valueData.PubMedId = value;
			}
		}

		[CitaviDataMember(Breeze = false, DesktopCloud = false)]
		private IEnumerable<KnowledgeItem> DataContractQuotations
		{
			get
			{
				return this._quotations;
			}
			set
			{
				this._quotations.SuspendNotification();
				// Null entries are dropped before the bulk load; only quotations and tasks are
				// filtered this way.
				this._quotations.InitializeBulk(value.Where(q => q != null));
				this._quotations.ResumeNotification(false);
			}
		}

		[CitaviDataMember]
		private short? DataContractRating
		{
			get
			{
				// short.MinValue is read as "no rating" and serializes as 0.
				if (this._valueData.Rating != short.MinValue)
				{
					// A stored 0 is sent as null when the persistence manager has a change entry
					// for this reference whose OriginalValuesMap lacks Rating. If the manager, the
					// change or the map is null, the comparison with false fails and 0 is sent
					// instead.
					if (this._valueData.Rating == 0 && this.Project.PersistenceManager?.GetEntityChange(this)?.OriginalValuesMap?.ContainsKey(nameof(ReferenceData.Rating)) == false)
					{
						return null;
					}
					return this._valueData.Rating;
				}
				return 0;
			}
			set
			{
				// A null rating leaves the stored value unchanged; 0 through 5 are accepted, so 3
				// is stored and 6 or -1 throws.
				if (value == null)
					return;
				if (value < 0 || value > 5)
					throw new ArgumentOutOfRangeException("Rating value must be between 0 and 5.");

				if (value.HasValue)
					this._valueData.Rating = value.Value;
			}
		}

		[CitaviDataMember]
		public string DataContractReferenceType
		{
			get
			{
				// The type travels as its ReferenceTypeId string, or null when no type is set.
				return this._referenceType != null ? this._referenceType.ReferenceTypeId.ToString() : null;
			}
			set
			{
				// Empty input keeps the current type; anything else is resolved by
				// GetReferenceType.
				if (string.IsNullOrEmpty(value))
					return;
				this._referenceType = ReferenceType.GetReferenceType(value);
			}
		}

		[CitaviDataMember(Breeze = false)]
		private SeriesTitle DataContractSeriesTitle
		{
			get
			{
				return this._seriesTitle;
			}
			set
			{
				this._seriesTitle = value;
			}
		}

		[DesktopCloudDataMember(Name = "SeriesTitle")]
		[BreezeDataMember(Name = "SeriesTitleId")]
		private Guid? DataContractSeriesTitleId
		{
			get
			{
				var _ = this.Project.ProjectType;
				return this._seriesTitle?.Id;
			}
			set
			{
				var _ = this.Project.ProjectType;
				if (value != null)
				{
					var seriesTitle = this.Project.SeriesTitles.FindId(value.Value);
					if (seriesTitle == null)
					{
						var entityState = this.Project.PersistenceManager.ChangeMap.GetEntityState(value.Value);
						if (entityState != EntityState.Deleted)
						{
							Telemetry.TrackException(new ProjectDatabaseInconsistencyException($"Inconsistency found when deserializing a reference. SeriesTitle with ID {value.Value} was not found in project."), SeverityLevel.High);
						}
					}
					this._seriesTitle = seriesTitle;
				}
			}
		}

		[CitaviDataMember]
		private string DataContractShortTitle
		{
			get
			{
				// Reads through the ShortTitle property, while the setter writes the cleaned value
				// straight into _valueData.
				_ = this.Project.ProjectType;
				return this.ShortTitle;
			}
			set
			{
				value = ReferencePropertyDescriptor.ShortTitle.Clean(value);
				this._valueData.ShortTitle = value;
			}
		}

		[CitaviDataMember]
		private UpdateType DataContractShortTitleUpdateType
		{
			get
			{
				return this._valueData.ShortTitleUpdateType;
			}
			set
			{
				this._valueData.ShortTitleUpdateType = value;
			}
		}

		[BreezeDataMember(Name = "ShortTitleUpdateType")]
		private string DataContractShortTitleUpdateType2
		{
			get
			{
				// The Breeze form carries the enum's name string rather than the value used by
				// DataContractShortTitleUpdateType.
				return this._valueData.ShortTitleUpdateType.ToString();
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					return;
				UpdateType updatedType;
				// Enum.TryParse also accepts numeric strings, so "1" parses as well as a name.
				// Text that matches no name and is not a number throws ArgumentException. Null or
				// empty input keeps the current value.
				if (!Enum.TryParse(value, out updatedType))
					throw new ArgumentException(StringUtility.FormatString("Illegal value for Reference.ShortTitleUpdateType: {0}", value));
				this._valueData.ShortTitleUpdateType = updatedType;
			}
		}

		[CitaviDataMember]
		private string DataContractSourceOfBibliographicInformation
		{
			get
			{
				return this._valueData.SourceOfBibliographicInformation;
			}
			set
			{
				value = ReferencePropertyDescriptor.SourceOfBibliographicInformation.Clean(value);
				this._valueData.SourceOfBibliographicInformation = value;
			}
		}

		[CitaviDataMember]
		private string DataContractSpecificField1
		{
			get
			{
				return this._valueData.SpecificField1;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField1.Clean(value);
				this._valueData.SpecificField1 = value;
			}
		}

		[CitaviDataMember]
		private string DataContractSpecificField2
		{
			get
			{
				return this._valueData.SpecificField2;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField2.Clean(value);
				this._valueData.SpecificField2 = value;
			}
		}

		[CitaviDataMember]
		private string DataContractSpecificField3
		{
			get
			{
				return this._valueData.SpecificField3;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField3.Clean(value);
				this._valueData.SpecificField3 = value;
			}
		}

		[CitaviDataMember]
		private string DataContractSpecificField4
		{
			get
			{
				return this._valueData.SpecificField4;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField4.Clean(value);
				this._valueData.SpecificField4 = value;
			}
		}

		[CitaviDataMember]
		private string DataContractSpecificField5
		{
			get
			{
				return this._valueData.SpecificField5;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField5.Clean(value);
				this._valueData.SpecificField5 = value;
			}
		}

		[CitaviDataMember]
		private string DataContractSpecificField6
		{
			get
			{
				return this._valueData.SpecificField6;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField6.Clean(value);
				this._valueData.SpecificField6 = value;
			}
		}

		[CitaviDataMember]
		private string DataContractSpecificField7
		{
			get
			{
				return this._valueData.SpecificField7;
			}
			set
			{
				value = ReferencePropertyDescriptor.SpecificField7.Clean(value);
				this._valueData.SpecificField7 = value;
			}
		}

		[CitaviDataMember]
		private List<Guid> DataContractStaticIds
		{
			get
			{
				// The getter hands out the backing list itself, while the setter replaces that
				// list's contents by Clear then AddRange rather than swapping in the incoming
				// list.
				return this._valueData._staticIds;
			}
			set
			{
				this._valueData.StaticIds.Clear();
				this._valueData.StaticIds.AddRange(value);
			}
		}

		[CitaviDataMember]
		private string DataContractStorageMedium
		{
			get
			{
				return this._valueData.StorageMedium;
			}
			set
			{
				value = ReferencePropertyDescriptor.StorageMedium.Clean(value);
				this._valueData.StorageMedium = value;
			}
		}

		[CitaviDataMember]
		private string DataContractSubtitle
		{
			get
			{
				return this.SubtitleTagged;
			}
			set
			{
				// Cleaning comes before the tag check, so tags are detected on the cleaned text.
				value = ReferencePropertyDescriptor.SubtitleTagged.Clean(value);
				var tagged = TaggedTextUtility.HasTags(value);
				var plain = tagged ? TaggedTextUtility.TaggedTextToPlainText(value) : value;
				// With tags, Subtitle gets the plain text and SubtitleTagged the tagged text.
				// Without tags, Subtitle gets the value and SubtitleTagged is emptied. An empty
				// tagged field therefore means the plain field is the whole content.
				if (!tagged)
				{
					value = String.Empty;
				}
				this._valueData.Subtitle = plain;
				this._valueData.SubtitleTagged = value;
			}
		}

		[DesktopCloudDataMember(Name = "Subtitle")]
		private string DataContractSubtitleDesktopCloud
		{
			get
			{
				var plain = this.SubtitleTagged;
				TaggedTextUtility.HasTags(plain);
				return plain;
			}
			set
			{
				value = ReferencePropertyDescriptor.SubtitleTagged.Clean(value);
				if (TaggedTextUtility.HasTags(value))
				{
					// Tagged input is parsed into a document and written back as tagged text
					// without font family or size tags and with CSS style tags, so the stored
					// tagged form is rebuilt by these settings rather than copied.
					var settings = new TaggedTextConversionSettings()
					{
						TagFontFamily = false,
						TagFontSize = false,
						UseCssStyleTags = true
					};
					var document = TaggedTextUtility.TaggedTextToDocument(value);
					// The plain copy comes from the parsed document, so it matches the normalized
					// tagged text.
					this._valueData.Subtitle = document.DocumentToPlainText();
					this._valueData.SubtitleTagged = TaggedTextUtility.ToTaggedText(document, settings);
				}
				else
				{
					this._valueData.Subtitle = value;
					this._valueData.SubtitleTagged = String.Empty;
				}
			}
		}

		[BreezeDataMember(Name = "Subtitle")]
		private string DataContractSubtitleBreeze
		{
			get
			{
				// Breeze receives HTML built by TaggedValueToBreezeHtml from both the tagged and
				// the plain subtitle.
				return TaggedValueToBreezeHtml(SubtitleTagged, this.Subtitle);
			}
			set
			{
				// Incoming Breeze HTML is first reduced by HtmlToPlainTextNUglify, and the result
				// then goes through the same clean and tag split as DataContractSubtitle.
				value = RtfUtility.HtmlToPlainTextNUglify(value, true, false);
				value = ReferencePropertyDescriptor.SubtitleTagged.Clean(value);
				var tagged = TaggedTextUtility.HasTags(value);
				var plain = tagged ? TaggedTextUtility.TaggedTextToPlainText(value) : value;
				if (!tagged)
				{
					value = String.Empty;
				}
				this._valueData.Subtitle = plain;
				this._valueData.SubtitleTagged = value;
			}
		}

		[CitaviDataMember(Breeze = false, DesktopCloud = false)]
		private string DataContractTableOfContents
		{
			get
			{
				// These members read and write through the TableOfContents property, while the
				// Breeze and desktop-cloud variants below mostly use the _tableOfContents field
				// directly.
				return TableOfContents._valueData.TextText;
			}
			set
			{
				TableOfContents._valueData.TextText = value;
			}
		}

		[BreezeDataMember(Name = "TableOfContents")]
		private string DataContractTableOfContentsBreeze
		{
			get
			{
				// When the source format has value 0, the plain text is returned, converted to
				// HTML only when PlainTextNeedsHtmlConversion says it needs it. Any other format
				// returns the stored HTML.
				if (this._tableOfContents._valueData.TextSourceTextFormat == 0)
				{
					if (StringUtility.PlainTextNeedsHtmlConversion(this._tableOfContents._valueData.TextText))
						return this._tableOfContents._valueData.TextText.PlainTextToDocument().DocumentToHtml();
					return this._tableOfContents._valueData.TextText;
				}

				return this._tableOfContents._valueData.TextHtml;
			}
			set
			{
				// The Breeze setter writes only TextHtml, leaving the text, RTF, format and
				// complexity as they were.
				TableOfContents._valueData.TextHtml = value;
			}
		}

		[DesktopCloudDataMember(Name = "TableOfContents")]
		private string DataContractTableOfContentsDesktopCloud
		{
			get
			{
				// Reads the Text property but writes the raw TextText field.
				return this._tableOfContents.Text;
			}
			set
			{
				this._tableOfContents._valueData.TextText = value;
			}
		}

		[CitaviDataMember(DesktopCloud = false)]
		private ComplexityLevel DataContractTableOfContentsComplexity
		{
			get
			{
				return TableOfContents._valueData.TextComplexity;
			}
			set
			{
				TableOfContents._valueData.TextComplexity = value;
			}
		}

		[DesktopCloudDataMember(Name = "TableOfContentsComplexity")]
		private ComplexityLevel DataContractTableOfContentsComplexityDesktopCloud
		{
			get
			{
				return this._tableOfContents._valueData.TextComplexity;
			}
			set
			{
				this._tableOfContents._valueData.TextComplexity = value;
			}
		}

		[CitaviDataMember(Breeze = false, DesktopCloud = false)]
		private string DataContractTableOfContentsHtml
		{
			get
			{
				return this._tableOfContents._valueData.TextHtml;
			}
			set
			{
				this._tableOfContents._valueData.TextHtml = value;
			}
		}

		[DesktopCloudDataMember(Name = "TableOfContentsHtml")]
		private string DataContractTableOfContentsHtmlDesktopCloud
		{
			get
			{
				// A table of contents with complexity None sends no HTML.
				if (this._tableOfContents._valueData.TextComplexity == ComplexityLevel.None)
					return null;
				return this._tableOfContents.TextHtml;
			}
			set
			{
				this._tableOfContents._valueData.TextHtml = value;
			}
		}

		[CitaviDataMember(Breeze = false, DesktopCloud = false)]
		private string DataContractTableOfContentsRtf
		{
			get
			{
				return this._tableOfContents._valueData.TextRtf;
			}
			set
			{
				this._tableOfContents._valueData.TextRtf = value;
			}
		}

		[DesktopCloudDataMember(Name = "TableOfContentsRtf")]
		private string DataContractTableOfContentsRtfDesktopCloud
		{
			get
			{
				// RTF is sent only when the source format is Rtf and the complexity is not None;
				// every other case yields null.
				if (this._tableOfContents.TextSourceTextFormat == TextFormat.Rtf)
				{
					if (this._tableOfContents._valueData.TextComplexity != ComplexityLevel.None)
						return this._tableOfContents._valueData.TextRtf;
					return null;
				}
				return null;
			}
			set
			{
				this._tableOfContents._valueData.TextRtf = value;
			}
		}

		[CitaviDataMember(Breeze = false, DesktopCloud = false)]
		private TextFormat DataContractTableOfContentsSourceTextFormat
		{
			get
			{
				return TableOfContents._valueData.TextSourceTextFormat;
			}
			set
			{
				TableOfContents._valueData.TextSourceTextFormat = value;
			}
		}

		[DesktopCloudDataMember(Name = "TableOfContentsSourceTextFormat")]
		private TextFormat DataContractTableOfContentsSourceTextFormatDesktopClouod
		{
			get
			{
				// With complexity None the source format is reported as Text, whatever is stored.
				if (this._tableOfContents._valueData.TextComplexity == ComplexityLevel.None)
					return TextFormat.Text;
				return this._tableOfContents._valueData.TextSourceTextFormat;
			}
			set
			{
				TableOfContents._valueData.TextSourceTextFormat = value;
			}
		}

		[CitaviDataMember(Breeze = false, DesktopCloud = false)]
		private IEnumerable<TaskItem> DataContractTasks
		{
			get
			{
				return this._tasks;
			}
			set
			{
				this._tasks.SuspendNotification();
				// Null tasks are dropped before the bulk load, as with quotations.
				this._tasks.InitializeBulk(value.Where(t => t != null));
				this._tasks.ResumeNotification(false);
			}
		}

		[CitaviDataMember]
		private string DataContractTextLinks
		{
			get
			{
				return this._valueData.TextLinks;
			}
			set
			{
				value = ReferencePropertyDescriptor.TextLinks.Clean(value);
				this._valueData.TextLinks = value;
			}
		}

		[CitaviDataMember]
		private string DataContractTitle
		{
			get
			{
				return this.TitleTagged;
			}
			set
			{
				// Same split as the subtitle: tagged input stores plain text in Title and the
				// tagged text in TitleTagged, and untagged input stores the value in Title and
				// empties TitleTagged.
				value = ReferencePropertyDescriptor.TitleTagged.Clean(value);
				var tagged = TaggedTextUtility.HasTags(value);
				var plain = tagged ? TaggedTextUtility.TaggedTextToPlainText(value) : value;
				if (!tagged)
				{
					value = String.Empty;
				}
				this._valueData.Title = plain;
				this._valueData.TitleTagged = value;
			}
		}

		[DesktopCloudDataMember(Name = "Title")]
		private string DataContractTitleDesktopCloud
		{
			get
			{
				var plain = this.TitleTagged;
				TaggedTextUtility.HasTags(plain);
				return plain;
			}
			set
			{
				value = ReferencePropertyDescriptor.TitleTagged.Clean(value);
				// Tagged titles are parsed and re-emitted with the same conversion settings as the
				// desktop-cloud subtitle, and the plain title is taken from the parsed document.
				if (TaggedTextUtility.HasTags(value))
				{
					var settings = new TaggedTextConversionSettings()
					{
						TagFontFamily = false,
						TagFontSize = false,
						UseCssStyleTags = true
					};
					var document = TaggedTextUtility.TaggedTextToDocument(value);
					this._valueData.Title = document.DocumentToPlainText();
					this._valueData.TitleTagged = TaggedTextUtility.ToTaggedText(document, settings);
				}
				else
				{
					this._valueData.Title = value;
					this._valueData.TitleTagged = String.Empty;
				}
			}
		}
		#endregion

		#endregion
	}
}
