/*
 * Maps a reference's fields onto the members that data-contract serialization reads and writes, in
 * parallel forms chosen by attribute flags: raw values for the general contract, Breeze-facing
 * members, and desktop/cloud members. Scalar setters pass incoming strings through the matching
 * ReferencePropertyDescriptor entry's Clean before storing, while getters return stored values
 * unchanged. Linked collections appear both as item sequences and as joined id strings that are
 * resolved against the owning Project's lookups on load. The OnSerializing and OnSerialized
 * callbacks bracket each write: the first fills the category path string and, for UNC project
 * export of added or modified entities, rebuilds HTML from RTF; the second then drops the text
 * representation that is not the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.WordProcessing;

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
        #region Event Handlers

        /// <summary>
        /// Runs before the serializer reads any member, so the values prepared here are the ones
        /// the category-path and HTML members emit. A null or disposed Project stops it at once,
        /// leaving DataContractCategoriesSerialized and all text HTML as they were from before.
        /// </summary>
        [OnSerializing]
        void OnSerializing(StreamingContext context)
        {
            if (Project is null || Project.IsDisposed) return;

            // Cleared first so that an entity which has lost all its categories does not write a
            // stale path list left over from an earlier pass.
            DataContractCategoriesSerialized = null;

            if (_categories.Any())
            {
                // Each path is preceded by a newline and the leading one is removed afterwards,
                // giving newline-separated paths with no leading or trailing separator; for two
                // categories with paths A and B/C the builder holds "\nA\nB/C" and the stored
                // string is "A\nB/C".
                StringBuilder builder = new StringBuilder();
                foreach (Category c in _categories)
                {
                    builder.Append("\n");
                    builder.Append(c.GetPath(false));
                }
                // Remove(0, 1) relies on the Any check above: with no categories the builder would
                // be empty and this call would throw ArgumentOutOfRangeException.
                builder.Remove(0, 1);
                DataContractCategoriesSerialized = builder.ToString();
            }

            // Only a UNC project export refreshes HTML here; other contexts serialize the text
            // objects exactly as they stand.
            if (context.Context is CitaviSerializationContext ctx && ctx.ContextType == CitaviSerializationContextType.UncProjectExport)
            {
                // The change record is looked up once and shared by the three blocks below; an
                // entity with no record, or in any state other than Modified or Added, skips every
                // refresh.
                var entityChange = Project?.PersistenceManager?.GetEntityChange(this);
                if ((entityChange is { EntityState: Breeze.ContextProvider.EntityState.Modified }) ||
                    (entityChange is { EntityState: Breeze.ContextProvider.EntityState.Added }))
                {
                    // For an RTF-source abstract, TextHtml is rebuilt by parsing TextRtf into a
                    // document and rendering that as HTML, so the export carries HTML matching the
                    // current RTF; OnSerialized clears it again after the write.
                    if (_abstract._valueData.TextSourceTextFormat == TextFormat.Rtf)
                    {
                        _abstract._valueData.TextHtml = RtfUtility.DocumentToHtml(RtfUtility.RtfToDocument(_abstract._valueData.TextRtf));
                    }
                }

                if ((entityChange is { EntityState: Breeze.ContextProvider.EntityState.Modified }) ||
                    (entityChange is { EntityState: Breeze.ContextProvider.EntityState.Added }))
                {
                    // Same rebuild for the evaluation text.
                    if (_evaluation._valueData.TextSourceTextFormat == TextFormat.Rtf)
                    {
                        _evaluation._valueData.TextHtml = RtfUtility.DocumentToHtml(RtfUtility.RtfToDocument(_evaluation._valueData.TextRtf));
                    }
                }

                if ((entityChange is { EntityState: Breeze.ContextProvider.EntityState.Modified }) ||
                    (entityChange is { EntityState: Breeze.ContextProvider.EntityState.Added }))
                {
                    // Same rebuild for the table of contents text.
                    if (_tableOfContents._valueData.TextSourceTextFormat == TextFormat.Rtf)
                    {
                        _tableOfContents._valueData.TextHtml = RtfUtility.DocumentToHtml(RtfUtility.RtfToDocument(_tableOfContents._valueData.TextRtf));
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the write has finished and, for UNC project export only, drops the
        /// representation that is not the source: RTF-source texts lose TextHtml and HTML-source
        /// texts lose TextRtf, while Text-source texts keep both. This happens whatever the entity
        /// state, so even an unchanged RTF-source text ends with TextHtml null in memory.
        /// </summary>
        [OnSerialized]
        void OnSerialized(StreamingContext context)
        {
            if (context.Context is CitaviSerializationContext ctx && ctx.ContextType == CitaviSerializationContextType.UncProjectExport)
            {
                switch (_abstract._valueData.TextSourceTextFormat)
                {
                    case TextFormat.Rtf:
                        _abstract._valueData.TextHtml = null;
                        break;
                    case TextFormat.Html:
                        _abstract._valueData.TextRtf = null;
                        break;
                }

                // Same trimming for the evaluation, keyed on its own source format.
                switch (_evaluation._valueData.TextSourceTextFormat)
                {
                    case TextFormat.Rtf:
                        _evaluation._valueData.TextHtml = null;
                        break;
                    case TextFormat.Html:
                        _evaluation._valueData.TextRtf = null;
                        break;
                }

                // Same trimming for the table of contents.
                switch (_tableOfContents._valueData.TextSourceTextFormat)
                {
                    case TextFormat.Rtf:
                        _tableOfContents._valueData.TextHtml = null;
                        break;
                    case TextFormat.Html:
                        _tableOfContents._valueData.TextRtf = null;
                        break;
                }
            }
        }

        #endregion Event Handlers

        #region Desktop/Cloud & UNC Specific Properties (DataContractSerializer)

        /// <summary>
        /// Raw plain text of the abstract for the general contract; its attribute sets the Breeze
        /// and DesktopCloud flags to false, and those contracts use the separately named members
        /// below that carry the Abstract name.
        /// </summary>
        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractAbstract
        {
            get => Abstract._valueData.TextText;
            set => Abstract._valueData.TextText = value;
        }
        /// <summary>
        /// Breeze form of the abstract: a Text-source abstract goes out unchanged unless
        /// PlainTextNeedsHtmlConversion reports otherwise, in which case it is wrapped into a
        /// document and rendered as HTML; any other source format returns the stored TextHtml.
        /// </summary>
        [BreezeDataMember(Name = "Abstract")]
        string DataContractAbstractBreeze
        {
            get
            {
                if (_abstract._valueData.TextSourceTextFormat == TextFormat.Text)
                {
                    if (_abstract._valueData.TextText.PlainTextNeedsHtmlConversion())
                    {
                        return RtfUtility.DocumentToHtml(RtfUtility.PlainTextToDocument(_abstract._valueData.TextText));
                    }
                    else
                    {
                        return _abstract._valueData.TextText;
                    }
                }
                else
                {
                    return _abstract._valueData.TextHtml;
                }
            }
            // Breeze writes replace only TextHtml; TextText, TextRtf and the source format stay
            // untouched, so an abstract read out as plain text is stored back as HTML without
            // changing its source format.
            set => Abstract._valueData.TextHtml = value;
        }
        [DesktopCloudDataMember(Name = "Abstract")]
        string DataContractAbstractDesktopCloud
        {
            // Reads through the Text property of the abstract rather than the raw TextText field,
            // while the setter writes the raw field directly.
            get => _abstract.Text;
            set => _abstract._valueData.TextText = value;
        }

        /// <summary>
        /// The same TextComplexity value is exposed here for the general contract and, under the
        /// AbstractComplexity name, for desktop/cloud below.
        /// </summary>
        [CitaviDataMember(DesktopCloud = false)]
        ComplexityLevel DataContractAbstractComplexity
        {
            get => Abstract._valueData.TextComplexity;
            set => Abstract._valueData.TextComplexity = value;
        }
        [DesktopCloudDataMember(Name = "AbstractComplexity")]
        ComplexityLevel DataContractAbstractComplexityDesktopCloud
        {
            get => _abstract._valueData.TextComplexity;
            set => _abstract._valueData.TextComplexity = value;
        }

        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractAbstractHtml
        {
            get => _abstract._valueData.TextHtml;
            set => _abstract._valueData.TextHtml = value;
        }
        [DesktopCloudDataMember(Name = "AbstractHtml")]
        string DataContractAbstractHtmlDesktopCloud
        {
            // A Basic-complexity abstract writes no HTML; any other level writes the TextHtml
            // property of the abstract.
            get => _abstract._valueData.TextComplexity == ComplexityLevel.Basic ? null : _abstract.TextHtml;
            set => _abstract._valueData.TextHtml = value;
        }

        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractAbstractRtf
        {
            get => _abstract._valueData.TextRtf;
            set => _abstract._valueData.TextRtf = value;
        }
        [DesktopCloudDataMember(Name = "AbstractRtf")]
        string DataContractAbstractRtfDesktopCloud
        {
            // RTF is emitted only when both tests pass, source format RTF and complexity not
            // Basic; an RTF-source Basic abstract and an HTML-source abstract of any complexity
            // both give null.
            get => _abstract.TextSourceTextFormat == TextFormat.Rtf ? _abstract._valueData.TextComplexity != ComplexityLevel.Basic ? _abstract._valueData.TextRtf : null : null;
            set => _abstract._valueData.TextRtf = value;
        }

        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        TextFormat DataContractAbstractSourceTextFormat
        {
            get => Abstract._valueData.TextSourceTextFormat;
            set => Abstract._valueData.TextSourceTextFormat = value;
        }
        [DesktopCloudDataMember(Name = "AbstractSourceTextFormat")]
        TextFormat DataContractAbstractSourceTextFormatDesktopClouod
        {
            // Basic complexity is reported as Text, in line with the null HTML and RTF members
            // above, so a reader of a Basic abstract gets only plain text; the setter still stores
            // whatever format arrives.
            get => _abstract._valueData.TextComplexity == ComplexityLevel.Basic ? TextFormat.Text : _abstract._valueData.TextSourceTextFormat;
            set => Abstract._valueData.TextSourceTextFormat = value;
        }

        [CitaviDataMember]
        string DataContractAccessDate
        {
            get => _valueData.AccessDate;
            set
            {
                // Each scalar setter cleans the incoming string through its field's descriptor
                // before storing it; getters return the stored value without cleaning, so cleaning
                // happens on load only.
                value = ReferencePropertyDescriptor.AccessDate.Clean(value);
                _valueData.AccessDate = value;
            }
        }
        [CitaviDataMember]
        string DataContractAdditions
        {
            get => _valueData.Additions;
            set
            {
                value = ReferencePropertyDescriptor.Additions.Clean(value);
                _valueData.Additions = value;
            }
        }
        [CitaviDataMember]
        string DataContractAffiliation
        {
            get => _valueData.Affiliation;
            set
            {
                value = ReferencePropertyDescriptor.Affiliation.Clean(value);
                _valueData.Affiliation = value;
            }
        }
        [BreezeDataMember(Name = "Affiliation")]
        string DataContractAffiliationBreeze
        {
            get
            {
                // Breeze reads wrap the plain affiliation into a document and render HTML only
                // when PlainTextNeedsHtmlConversion says so; otherwise the stored text goes out
                // unchanged.
                return _valueData.Affiliation.PlainTextNeedsHtmlConversion()
                    ? RtfUtility.DocumentToHtml(RtfUtility.PlainTextToDocument(_valueData.Affiliation))
                    : _valueData.Affiliation;
            }
            set
            {
                // Null or empty input is stored as given, skipping both HTML parsing and Clean.
                if (string.IsNullOrEmpty(value))
                {
                    _valueData.Affiliation = value;
                    return;
                }

                // Incoming Breeze values are treated as HTML with isCitaviHtml false, parsed into
                // a document and flattened to plain text, so any markup is discarded before
                // storage.
                value = RtfUtility.DocumentToPlainText(RtfUtility.HtmlToDocument(value, isCitaviHtml: false));

                // HTML that flattens to an empty string is stored without Clean, mirroring the
                // first guard.
                if (string.IsNullOrEmpty(value))
                {
                    _valueData.Affiliation = value;
                    return;
                }
                value = ReferencePropertyDescriptor.Affiliation.Clean(value);
                _valueData.Affiliation = value;
            }
        }

        [CitaviDataMember]
        string DataContractArxivId
        {
            get => _valueData.ArxivId;
            set
            {
                value = ReferencePropertyDescriptor.ArxivId.Clean(value);
                _valueData.ArxivId = value;
            }
        }


        /// <summary>
        /// Item form of the author list; its attribute sets the Breeze flag to false, and Breeze
        /// carries authors through the AuthorsIds member below instead.
        /// </summary>
        [CitaviDataMember(Breeze = false)]
        IEnumerable<Person> DataContractAuthors
        {
            get => _authors;
            set
            {
                // Notifications are suspended around the bulk load, so the list is refilled from
                // the incoming sequence as one operation and notification resumes only after all
                // items are in.
                _authors.SuspendNotification();
                _authors.InitializeBulk(value);
                _authors.ResumeNotification();
            }
        }
        /// <summary>
        /// Id form of the authors, named Authors for desktop/cloud and AuthorsIds for Breeze. The
        /// setter resolves each joined id through Project.Persons.FindId, so Project must already
        /// be assigned when this member is loaded; with a null Project the access throws
        /// NullReferenceException.
        /// </summary>
        [DesktopCloudDataMember(Name = "Authors")]
        [BreezeDataMember(Name = "AuthorsIds")]
        internal string DataContractAuthors2
        {
            get => _authors.GetJoinedIds();
            set => _authors.InitializeBulkFromJoinedIds(value, Project.Persons.FindId);
        }

        [CitaviDataMember]
        string DataContractBibTeXKey
        {
            get => _valueData.BibTeXKey;
            set
            {
                value = ReferencePropertyDescriptor.BibTeXKey.Clean(value);
                _valueData.BibTeXKey = value;
            }
        }

        /// <summary>
        /// Categories travel as joined ids resolved against Project.AllCategories; the newline path
        /// list in DataContractCategoriesSerialized is a separate member for the general contract.
        /// </summary>
        [DesktopCloudDataMember(Name = "Categories")]
        [BreezeDataMember(Name = "CategoriesIds")]
        string DataContractCategories
        {
            get => _categories.GetJoinedIds();
            set => _categories.InitializeBulkFromJoinedIds(value, Project.AllCategories.FindId);
        }

        /// <summary>
        /// Within this file it is written only by OnSerializing, as newline-separated category
        /// paths or null when there are none; a value read on load is simply kept here.
        /// </summary>
        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractCategoriesSerialized { get; set; }

        [CitaviDataMember]
        string DataContractCitationKey
        {
            get => _valueData.CitationKey;
            set
            {
                value = ReferencePropertyDescriptor.CitationKey.Clean(value);
                _valueData.CitationKey = value;
            }
        }
        [CitaviDataMember]
        UpdateType DataContractCitationKeyUpdateType
        {
            get => _valueData.CitationKeyUpdateType;
            set => _valueData.CitationKeyUpdateType = value;
        }
        [BreezeDataMember(Name = "CitationKeyUpdateType")]
        string DataContractCitationKeyUpdateType2
        {
            get => _valueData.CitationKeyUpdateType.ToString();
            set
            {
                // Breeze carries the update type as text. Null or empty input keeps the current
                // value; Enum.TryParse is case-sensitive here and accepts any integer string, so
                // "1" parses even if no named member has that value, while other unmatched text
                // throws ArgumentException.
                if (string.IsNullOrEmpty(value)) return;
                if (!Enum.TryParse(value, out UpdateType updateType)) throw new ArgumentException(StringUtility.FormatString("Illegal value for Reference.CitationKeyUpdateType: {0}", value));
                _valueData.CitationKeyUpdateType = updateType;
            }
        }


        [CitaviDataMember(Breeze = false)]
        IEnumerable<Person> DataContractCollaborators
        {
            // Collaborators follow the author pattern: an item list for the general contract and
            // joined ids resolved through Project.Persons for desktop/cloud and Breeze.
            get => _collaborators;
            set
            {
                _collaborators.SuspendNotification();
                _collaborators.InitializeBulk(value);
                _collaborators.ResumeNotification();
            }
        }
        [DesktopCloudDataMember(Name = "Collaborators")]
        [BreezeDataMember(Name = "CollaboratorsIds")]
        string DataContractCollaborators2
        {
            get => _collaborators.GetJoinedIds();
            set => _collaborators.InitializeBulkFromJoinedIds(value, Project.Persons.FindId);
        }

        [CitaviDataMember]
        LinkedResource DataContractCoverPath
        {
            get => _coverPath;
            set
            {
                // The incoming resource is stored as given; when it is non-empty and has no parent
                // yet, this reference becomes its parent, and a resource that already has a parent
                // keeps it.
                _coverPath = value;

                if (!LinkedResource.IsNullOrEmpty(_coverPath)
                    && _coverPath.ParentInternal is null)
                {
                    _coverPath.ParentInternal = this;
                }
            }
        }

        /// <summary>
        /// The nine custom fields share one pattern, each cleaned by its own descriptor entry
        /// before storage.
        /// </summary>
        [CitaviDataMember]
        string DataContractCustomField1
        {
            get => _valueData.CustomField1;
            set
            {
                value = ReferencePropertyDescriptor.CustomField1.Clean(value);
                _valueData.CustomField1 = value;
            }
        }
        [CitaviDataMember]
        string DataContractCustomField2
        {
            get => _valueData.CustomField2;
            set
            {
                value = ReferencePropertyDescriptor.CustomField2.Clean(value);
                _valueData.CustomField2 = value;
            }
        }
        [CitaviDataMember]
        string DataContractCustomField3
        {
            get => _valueData.CustomField3;
            set
            {
                value = ReferencePropertyDescriptor.CustomField3.Clean(value);
                _valueData.CustomField3 = value;
            }
        }
        [CitaviDataMember]
        string DataContractCustomField4
        {
            get => _valueData.CustomField4;
            set
            {
                value = ReferencePropertyDescriptor.CustomField4.Clean(value);
                _valueData.CustomField4 = value;
            }
        }
        [CitaviDataMember]
        string DataContractCustomField5
        {
            get => _valueData.CustomField5;
            set
            {
                value = ReferencePropertyDescriptor.CustomField5.Clean(value);
                _valueData.CustomField5 = value;
            }
        }
        [CitaviDataMember]
        string DataContractCustomField6
        {
            get => _valueData.CustomField6;
            set
            {
                value = ReferencePropertyDescriptor.CustomField6.Clean(value);
                _valueData.CustomField6 = value;
            }
        }
        [CitaviDataMember]
        string DataContractCustomField7
        {
            get => _valueData.CustomField7;
            set
            {
                value = ReferencePropertyDescriptor.CustomField7.Clean(value);
                _valueData.CustomField7 = value;
            }
        }
        [CitaviDataMember]
        string DataContractCustomField8
        {
            get => _valueData.CustomField8;
            set
            {
                value = ReferencePropertyDescriptor.CustomField8.Clean(value);
                _valueData.CustomField8 = value;
            }
        }
        [CitaviDataMember]
        string DataContractCustomField9
        {
            get => _valueData.CustomField9;
            set
            {
                value = ReferencePropertyDescriptor.CustomField9.Clean(value);
                _valueData.CustomField9 = value;
            }
        }

        /// <summary>
        /// Date and Date2 are stored as cleaned strings, not as parsed date values.
        /// </summary>
        [CitaviDataMember]
        string DataContractDate
        {
            get => _valueData.Date;
            set
            {
                value = ReferencePropertyDescriptor.Date.Clean(value);
                _valueData.Date = value;
            }
        }
        [CitaviDataMember]
        string DataContractDate2
        {
            get => _valueData.Date2;
            set
            {
                value = ReferencePropertyDescriptor.Date2.Clean(value);
                _valueData.Date2 = value;
            }
        }

        [CitaviDataMember]
        string DataContractDoi
        {
            get => _valueData.Doi;
            set
            {
                value = ReferencePropertyDescriptor.Doi.Clean(value);
                _valueData.Doi = value;
            }
        }

        /// <summary>
        /// Editors follow the author pattern, with ids resolved through Project.Persons.
        /// </summary>
        [CitaviDataMember(Breeze = false)]
        IEnumerable<Person> DataContractEditors
        {
            get => _editors;
            set
            {
                _editors.SuspendNotification();
                _editors.InitializeBulk(value);
                _editors.ResumeNotification();
            }
        }
        [DesktopCloudDataMember(Name = "Editors")]
        [BreezeDataMember(Name = "EditorsIds")]
        internal string DataContractEditors2
        {
            get => _editors.GetJoinedIds();
            set => _editors.InitializeBulkFromJoinedIds(value, Project.Persons.FindId);
        }

        [CitaviDataMember]
        string DataContractEdition
        {
            get => _valueData.Edition;
            set
            {
                value = ReferencePropertyDescriptor.Edition.Clean(value);
                _valueData.Edition = value;
            }
        }

        /// <summary>
        /// The evaluation members mirror the abstract members one for one, over _evaluation instead
        /// of _abstract, including the Text-source conversion in the Breeze getter.
        /// </summary>
        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractEvaluation
        {
            get => Evaluation._valueData.TextText;
            set => Evaluation._valueData.TextText = value;
        }
        [BreezeDataMember(Name = "Evaluation")]
        string DataContractEvaluationBreeze
        {
            get
            {
                if (_evaluation._valueData.TextSourceTextFormat == TextFormat.Text)
                {
                    if (_evaluation._valueData.TextText.PlainTextNeedsHtmlConversion())
                    {
                        return RtfUtility.DocumentToHtml(RtfUtility.PlainTextToDocument(_evaluation._valueData.TextText));
                    }
                    else
                    {
                        return _evaluation._valueData.TextText;
                    }
                }
                else
                {
                    return _evaluation._valueData.TextHtml;
                }
            }
            // As with the abstract, Breeze writes land only in TextHtml.
            set => Evaluation._valueData.TextHtml = value;
        }
        [DesktopCloudDataMember(Name = "Evaluation")]
        string DataContractEvaluationDesktopCloud
        {
            get => _evaluation.Text;
            set => _evaluation._valueData.TextText = value;
        }

        [CitaviDataMember(DesktopCloud = false)]
        ComplexityLevel DataContractEvaluationComplexity
        {
            get => Evaluation._valueData.TextComplexity;
            set => Evaluation._valueData.TextComplexity = value;
        }
        [DesktopCloudDataMember(Name = "EvaluationComplexity")]
        ComplexityLevel DataContractEvaluationComplexityDesktopCloud
        {
            get => _evaluation._valueData.TextComplexity;
            set => _evaluation._valueData.TextComplexity = value;
        }

        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractEvaluationHtml
        {
            get => _evaluation._valueData.TextHtml;
            set => _evaluation._valueData.TextHtml = value;
        }
        [DesktopCloudDataMember(Name = "EvaluationHtml")]
        string DataContractEvaluationHtmlDesktopCloud
        {
            // Basic complexity suppresses the evaluation HTML, as for the abstract.
            get => _evaluation._valueData.TextComplexity == ComplexityLevel.Basic ? null : _evaluation.TextHtml;
            set => _evaluation._valueData.TextHtml = value;
        }

        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractEvaluationRtf
        {
            get => _evaluation._valueData.TextRtf;
            set => _evaluation._valueData.TextRtf = value;
        }
        [DesktopCloudDataMember(Name = "EvaluationRtf")]
        string DataContractEvaluationRtfDesktopCloud
        {
            // RTF goes out only for an RTF-source evaluation whose complexity is not Basic.
            get => _evaluation.TextSourceTextFormat == TextFormat.Rtf ? _evaluation._valueData.TextComplexity != ComplexityLevel.Basic ? _evaluation._valueData.TextRtf : null : null;
            set => _evaluation._valueData.TextRtf = value;
        }

        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        TextFormat DataContractEvaluationSourceTextFormat
        {
            get => Evaluation._valueData.TextSourceTextFormat;
            set => Evaluation._valueData.TextSourceTextFormat = value;
        }
        [DesktopCloudDataMember(Name = "EvaluationSourceTextFormat")]
        TextFormat DataContractEvaluationSourceTextFormatDesktopClouod
        {
            // Basic complexity is reported as Text so that it agrees with the suppressed HTML and
            // RTF.
            get => _evaluation._valueData.TextComplexity == ComplexityLevel.Basic ? TextFormat.Text : _evaluation._valueData.TextSourceTextFormat;
            set => Evaluation._valueData.TextSourceTextFormat = value;
        }

        /// <summary>
        /// Groups follow the same item-list and joined-id pattern, with ids resolved through
        /// Project.Groups.FindId.
        /// </summary>
        [CitaviDataMember(Breeze = false)]
        IEnumerable<Group> DataContractGroups
        {
            get => _groups;
            set
            {
                _groups.SuspendNotification();
                _groups.InitializeBulk(value);
                _groups.ResumeNotification();
            }
        }
        [DesktopCloudDataMember(Name = "Groups")]
        [BreezeDataMember(Name = "GroupsIds")]
        string DataContractGroups2
        {
            get => _groups.GetJoinedIds();
            set => _groups.InitializeBulkFromJoinedIds(value, Project.Groups.FindId);
        }

        [CitaviDataMember]
        bool DataContractHasLabel1
        {
            // The getter reads the HasLabel1 property while the setter writes the stored flag
            // directly, so loading does not go through that property.
            get => HasLabel1;
            set => _valueData.HasLabel1 = value;
        }
        [CitaviDataMember]
        bool DataContractHasLabel2
        {
            get => HasLabel2;
            set => _valueData.HasLabel2 = value;
        }

        [CitaviDataMember]
        string DataContractIsbn
        {
            // The ISBN is held as an Isbn value and crosses the contract as a string through
            // explicit casts in both directions; the setter casts only after Clean has run.
            get => (string)_valueData.Isbn;
            set
            {
                value = ReferencePropertyDescriptor.Isbn.Clean(value);
                _valueData.Isbn = (Isbn)value;
            }
        }

        /// <summary>
        /// Keywords follow the same pattern, with ids resolved through Project.Keywords.FindId.
        /// </summary>
        [CitaviDataMember(Breeze = false)]
        IEnumerable<Keyword> DataContractKeywords
        {
            get => _keywords;
            set
            {
                _keywords.SuspendNotification();
                _keywords.InitializeBulk(value);
                _keywords.ResumeNotification();
            }
        }
        [DesktopCloudDataMember(Name = "Keywords")]
        [BreezeDataMember(Name = "KeywordsIds")]
        string DataContractKeywords2
        {
            get => _keywords.GetJoinedIds();
            set => _keywords.InitializeBulkFromJoinedIds(value, Project.Keywords.FindId);
        }

        [CitaviDataMember]
        string DataContractLanguage
        {
            get => _valueData.Language;
            set
            {
                value = ReferencePropertyDescriptor.Language.Clean(value);
                _valueData.Language = value;
            }
        }
        [CitaviDataMember]
        string DataContractLanguageCode
        {
            get => _valueData.LanguageCode;
            set
            {
                value = ReferencePropertyDescriptor.LanguageCode.Clean(value);
                _valueData.LanguageCode = value;
            }
        }

        /// <summary>
        /// Locations appear only in the general contract, with no id form in this file. Null
        /// entries in the incoming sequence are dropped before the bulk load; a null sequence
        /// itself makes Where throw ArgumentNullException.
        /// </summary>
        [CitaviDataMember(Breeze = false, DesktopCloud = false)]
        IEnumerable<Location> DataContractLocations
        {
            get => _locations;
            set
            {
                _locations.SuspendNotification();
                _locations.InitializeBulk(value.Where(l => l != null));
                _locations.ResumeNotification();
            }
        }

        [CitaviDataMember]
        string DataContractNotes
        {
            get => _valueData.Notes;
            set
            {
                value = ReferencePropertyDescriptor.Notes.Clean(value);
                _valueData.Notes = value;
            }
        }
        [BreezeDataMember(Name = "Notes")]
        string DataContractNotesBreeze
        {
            get
            {
                // Breeze reads of the notes convert plain text to HTML only when
                // PlainTextNeedsHtmlConversion asks for it, as for Affiliation.
                return _valueData.Notes.PlainTextNeedsHtmlConversion()
                    ? RtfUtility.DocumentToHtml(RtfUtility.PlainTextToDocument(_valueData.Notes))
                    : _valueData.Notes;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _valueData.Notes = value;
                    return;
                }

                // Incoming HTML is flattened to plain text, with null, empty and
                // empty-after-flattening values stored without Clean, as for Affiliation.
                value = RtfUtility.DocumentToPlainText(RtfUtility.HtmlToDocument(value, isCitaviHtml: false));

                if (string.IsNullOrEmpty(value))
                {
                    _valueData.Notes = value;
                    return;
                }
                value = ReferencePropertyDescriptor.Notes.Clean(value);
                _valueData.Notes = value;
            }
        }

        [CitaviDataMember]
        string DataContractNumber
        {
            get => _valueData.Number;
            set
            {
                value = ReferencePropertyDescriptor.Number.Clean(value);
                _valueData.Number = value;
            }
        }

        /// <summary>
        /// Breeze-only count not backed by _valueData; it holds whatever was last assigned, and
        /// null until something is.
        /// </summary>
        [BreezeDataMember]
        internal int? DataContractNumberOfAttachments { get; set; }
        [CitaviDataMember]
        string DataContractNumberOfVolumes
        {
            get => _valueData.NumberOfVolumes;
            set
            {
                // The number of volumes is stored as a cleaned string, like Number, not as a
                // parsed count.
                value = ReferencePropertyDescriptor.NumberOfVolumes.Clean(value);
                _valueData.NumberOfVolumes = value;
            }
        }
        #endregion Desktop / Cloud (DataContractSerializer)
    }
}
