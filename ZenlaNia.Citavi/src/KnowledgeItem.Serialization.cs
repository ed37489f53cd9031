using Newtonsoft.Json;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
    partial class KnowledgeItem
    {
        #region Data Contract Properties

        /// <summary>
        /// Gets/Sets the <see cref="Address"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember]
        LinkedResource DataContractAddress
        {
            get
            {
                return this._address;
            }

            // The raw setter is used on load. It raises no events, and it adopts the resource only
            // when the resource has no owner yet.
            set
            {
                this._address = value;

                if (!LinkedResource.IsNullOrEmpty(this._address) && this._address.ParentInternal == null)
                    this._address.ParentInternal = this;
            }
        }

        /// <summary>
        /// Gets/Sets the annotation ID of a <see cref="KnowledgeItem"/> for breeze serialization.
        /// </summary>
        [Serialization.BreezeDataMember]
        internal Guid? DataContractAnnotationId { get; set; }

        /// <summary>
        /// Gets a joined list of <see cref="KnowledgeItem.Categories"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "Categories")]
        [Serialization.BreezeDataMember(Name = "CategoriesIds")]
        string DataContractCategories
        {
            get
            {
                // Only cloud projects write joined category IDs. Other project types persist
                // categories through DataContractCategoriesSerialized.
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:
                        return this._categories.GetJoinedIds();
                    default:
                        return null;
                }
            }

            set
            {
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:
                    default:
                        // Reading uses IDs for every project type. IDs that are not found in
                        // AllCategories depend on InitializeBulkFromJoinedIds.
                        this._categories.InitializeBulkFromJoinedIds(value, this.Project.AllCategories.FindId);
                        break;
                }
            }
        }

        /// <summary>
        /// Gets a joined list of the category indexes of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "CategoryIndexes")]
        [Serialization.BreezeDataMember(Name = "CategoryIndexes")]
        string DataContractCategoryIndexes
        {
            get
            {
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:
                        // For each category, the position of this item within that category's
                        // list, joined with ';'. For example, "0;4" means first in one category
                        // and fifth in another. The value is write-only, because incoming values
                        // are ignored.
                        return string.Join(";", this._categories.Select(c => c.KnowledgeItems.IndexOf(this)));
                    default:
                        return null;
                }
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets a joined list of <see cref="Category"/>s for text json serialization.
        /// </summary>
        [Serialization.CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractCategoriesSerialized { get; set; }

        /// <summary>
        /// Gets/Sets the <see cref="CoreStatement"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember]
        string DataContractCoreStatement
        {
            get
            {
                return this._valueData.CoreStatement;
            }
            // Loading applies the same cleaning as the public setter, but raises no events.
            set
            {
                value = KnowledgeItemPropertyDescriptor.CoreStatement.Clean(value);
                this._valueData.CoreStatement = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="CoreStatementUpdateType"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember]
        UpdateType DataContractCoreStatementUpdateType
        {
            get
            {
                return this._valueData.CoreStatementUpdateType;
            }

            set
            {
                this._valueData.CoreStatementUpdateType = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="CoreStatementUpdateType"/> of a <see cref="KnowledgeItem"/> for breeze serialization.
        /// </summary>
        [Serialization.BreezeDataMember(Name = "CoreStatementUpdateType")]
        string DataContractCoreStatementUpdateType2
        {
            get
            {
                return this._valueData.CoreStatementUpdateType.ToString();
            }

            set
            {
                // Breeze sends enum names as strings. An empty value keeps the current setting,
                // and an unknown name throws.
                if (string.IsNullOrEmpty(value)) return;

                if (!Enum.TryParse(value, out UpdateType result))
                    throw new ArgumentException(StringUtility.FormatString("Illegal value for Reference.CoreStatementUpdateType: {0}", value));

                this._valueData.CoreStatementUpdateType = result;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="Groups"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember(Breeze = false)]
        IEnumerable<Group> DataContractGroups
        {
            get
            {
                return this._groups;
            }
            // The groups are filled silently, so that loading raises no collection-change events
            // and records no edit.
            set
            {
                _groups.SuspendNotification();
                _groups.InitializeBulk(value);
                _groups.ResumeNotification(false, false);
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="Groups"/> of a <see cref="KnowledgeItem"/> for breeze serialization
        /// and for data contract serialization for Citavi cloud projects.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "Groups")]
        [Serialization.BreezeDataMember(Name = "GroupsIds")]
        string DataContractGroupsIds2
        {
            get
            {
                // Unlike categories and keywords, groups are written as joined IDs for every
                // project type.
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:

                    default:
                        return _groups.GetJoinedIds();
                }
            }

            set
            {
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:

                    default:
                        // IDs are resolved against Project.Groups.
                        _groups.InitializeBulkFromJoinedIds(value, this.Project.Groups.FindId);
                        break;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="ImageDescription"/> of a <see cref="KnowledgeItem"/>  for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember]
        string DataContractImageDescription
        {
            get
            {
                return this._valueData.ImageDescription;
            }
            set
            {
                value = KnowledgeItemPropertyDescriptor.ImageDescription.Clean(value);
                this._valueData.ImageDescription = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="Keywords"/> <see cref="KnowledgeItemKeywordCollection"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember(Breeze = false)]
        IEnumerable<Keyword> DataContractKeywords
        {
            get
            {
                return this._keywords;
            }
            set
            {
                this._keywords.SuspendNotification();
                this._keywords.InitializeBulk(value);
                this._keywords.ResumeNotification(false, false);
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="Keywords"/> <see cref="KnowledgeItemKeywordCollection"/> of a <see cref="KnowledgeItem"/> for breeze serialization
        /// and for data contract serialization for Citavi cloud projects.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "Keywords")]
        [Serialization.BreezeDataMember(Name = "KeywordsIds")]
        string DataContractKeywords2
        {
            get
            {
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:
                        return this._keywords.GetJoinedIds();

                    default:
                        return null;
                }
            }

            set
            {
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:

                        default:
                            // Keywords are read from IDs for every project type, but only cloud
                            // projects write them.
                            this._keywords.InitializeBulkFromJoinedIds(value, this.Project.Keywords.FindId);
                            break;
                }
            }
        }

        /// <summary>
        /// Gets a joined list of the keyword indexes of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "KeywordIndexes")]
        [Serialization.BreezeDataMember(Name = "KeywordIndexes")]
        string DataContractKeywordIndexes
        {
            get
            {
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:
                        // Positions of this item within each keyword's item list, joined with ';'.
                        // Incoming values are ignored.
                        return string.Join(";", this._keywords.Select(c => c.KnowledgeItems.IndexOf(this)));
                    default:
                        return null;
                }
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="KnowledgeItemType"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember]
        KnowledgeItemType DataContractKnowledgeItemType
        {
            get
            {
                return this._valueData.KnowledgeItemType;
            }
            set
            {
                this._valueData.KnowledgeItemType = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="KnowledgeItemType"/> of a <see cref="KnowledgeItem"/> for breeze serialization.
        /// </summary>
        [Serialization.BreezeDataMember(Name = "KnowledgeItemType")]
        string DataContractKnowledgeItemType2
        {
            get
            {
                return this._valueData.KnowledgeItemType.ToString();
            }

            set
            {
                if (string.IsNullOrEmpty(value)) return;

                if (!Enum.TryParse(value, out KnowledgeItemType result))
                    throw new ArgumentException(StringUtility.FormatString("Illegal value for KnowledgeItem.KnowledgeItemType: {0}", value));

                this._valueData.KnowledgeItemType = result;
            }
        }

        /// <summary>
        /// Gets/Sets the logical name of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember]
        internal string DataContractLogicalName { get; set; }

        /// <summary>
        /// Gets/Sets the mirrored reference property ID of a data contract.
        /// </summary>
        [Serialization.CitaviDataMember]
        Citavi.Metadata.ReferencePropertyId DataContractMirrorsReferencePropertyId
        {
            get
            {
                return this._valueData.MirrorsReferencePropertyId;
            }
            set
            {
                this._valueData.MirrorsReferencePropertyId = value;
            }
        }

        /// <summary>
        /// Gets/Sets the mirrored reference property ID of a breeze serialization.
        /// </summary>
        [Serialization.BreezeDataMember(Name = "MirrorsReferencePropertyId")]
        string DataContractMirrorsReferencePropertyId2
        {
            get
            {
                // None is sent as null, so the breeze payload omits it. A null value read back
                // leaves the stored ID unchanged.
                if (this._valueData.MirrorsReferencePropertyId == Citavi.Metadata.ReferencePropertyId.None)
                    return null;

                return this._valueData.MirrorsReferencePropertyId.ToString();
            }

            set
            {
                if (string.IsNullOrEmpty(value)) return;

                if (!Enum.TryParse<Citavi.Metadata.ReferencePropertyId>(value, out var result))
                    throw new ArgumentException(StringUtility.FormatString("Illegal value for Location.MirrorsReferencePropertyId: {0}", value));

                this._valueData.MirrorsReferencePropertyId = result;
            }
        }

        /// <summary>
        /// Gets/Sets the page range of a data contract.
        /// </summary>
        [Serialization.CitaviDataMember]
        string DataContractPageRange
        {
            get
            {
                // An empty page range is written as null and skipped on read, so it stays
                // PageRange.Empty.
                if (_valueData.PageRange == PageRange.Empty)
                    return null;

                return JsonConvert.SerializeObject(_valueData.PageRange);
            }
            set
            {
                if (string.IsNullOrEmpty(value)) return;

                // The range is re-parsed from its original string to recompute the numeral system.
                // Lowercase roman is kept as stored, because parsing may classify it differently.
                var pageRange = JsonConvert.DeserializeObject<PageRange>(value);
                PageRange emptyPageRange = PageRange.Empty;
                var numberingSystemAdapted = emptyPageRange.Update(pageRange.OriginalString);
                pageRange = pageRange.Update(numberingSystemAdapted.OriginalString);

                if (pageRange.NumeralSystem != NumeralSystem.LetterLowerCaseRoman)
                    pageRange = pageRange.Update(numberingSystemAdapted.NumeralSystem);

                _valueData.PageRange = pageRange;
            }
        }

        /// <summary>
        /// Gets/Sets the _quotationIndex of a data contract.
        /// </summary>
        internal int? _dataContractQuotationIndex { get; set; }

        /// <summary>
        /// Gets/Sets the <see cref="QuotationIndex"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember]
        int? DataContractQuotationIndex
        {
            get
            {
                var projectType = this.Project.ProjectType;

                // The live index is written. Thoughts write null.
                if (this._reference != null)
                    return QuotationIndex;
                return null;
            }

            set
            {
                this._dataContractQuotationIndex = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="QuotationType"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember]
        QuotationType DataContractQuotationType
        {
            // Raw access used for loading. It bypasses the DirectQuotation fix-up and the
            // restriction in the public setter.
            get
            {
                return this._valueData.QuotationType;
            }
            set
            {
                this._valueData.QuotationType = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="QuotationType"/> of a <see cref="KnowledgeItem"/> for breeze serialization.
        /// </summary>
        [Serialization.BreezeDataMember(Name = "QuotationType")]
        string DataContractQuotationType2
        {
            get
            {
                return this._valueData.QuotationType.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value)) return;

                if (!Enum.TryParse(value, out QuotationType result))
                    throw new ArgumentException(StringUtility.FormatString("Illegal value for KnowledgeItem.QuotationType: {0}", value));

                this._valueData.QuotationType = result;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="Reference"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember(Breeze = false)]
        Reference DataContractReference
        {
            get
            {
                return _reference;
            }
            set
            {
                this._reference = value;
            }
        }

        /// <summary>
        /// This field is not used anywhere in the shown code. DataContractReferenceId2 resolves the
        /// reference directly.
        /// </summary>
        internal Guid? _dataContractReferenceId;

        /// <summary>
        /// Gets/Sets the reference ID of a <see cref="KnowledgeItem"/> for data contract serialization of Citavi Cloud projects.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "Reference")]
        [Serialization.BreezeDataMember(Name = "ReferenceId")]
        Guid? DataContractReferenceId2
        {
            get
            {
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:
                    default:
                        if (_reference != null)
                            return _reference.Id;
                        return null;
                }
            }

            set
            {
                // The reference must already be loaded, because an ID that is not found aborts
                // loading with an inconsistency error.
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopCloud:

                    default:

                        if (value.HasValue)
                        {
                            var reference = this.Project.References.FindId(value.Value);

                            if (reference == null)
                                throw new ProjectDatabaseInconsistencyException(string.Format("Inconsistency found when deserializing a knowledge item. Reference with ID {0} was not found in project.", value.Value));

                            this._reference = reference;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the static IDs of a data contract.
        /// </summary>
        [Serialization.CitaviDataMember]
        List<Guid> DataContractStaticIds
        {
            get
            {
                // The backing list is returned directly, so the serializer writes its current
                // contents.
                return this._valueData._staticIds;
            }
            set
            {
                // Unlike the public setter, duplicates from stored data are kept.
                this._valueData.StaticIds.Clear();
                this._valueData.StaticIds.AddRange(value);
            }
        }

        /// <summary>
        /// Gets/Sets the relevance of a data contract.
        /// </summary>
        [Serialization.CitaviDataMember]
        short DataContractRelevance
        {
            get
            {
                return this._valueData.Relevance;
            }
            set
            {
                this._valueData.Relevance = value;
            }
        }


        /// <summary>
        /// Gets/Sets the <see cref="Text"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractText
        {
            get
            {
                return this._valueData.TextText;
            }

            set
            {
                this._valueData.TextText = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="Text"/> of a <see cref="KnowledgeItem"/> for breeze serialization.
        /// </summary>
        [Serialization.BreezeDataMember(Name = "Text")]
        string DataContractTextBreeze
        {
            get
            {
                // Plain text that needs HTML escaping is converted on the way out, so breeze
                // always receives either safe text or HTML.
                if (this._valueData.TextSourceTextFormat == TextFormat.Text)
                {
                    if (StringUtility.PlainTextNeedsHtmlConversion(this._valueData.TextText))
                        return RtfUtility.DocumentToHtml(RtfUtility.PlainTextToDocument(this._valueData.TextText, false));
                    return this._valueData.TextText;
                }
                    return this._valueData.TextHtml;
            }

            set
            {
                // Incoming breeze text is always stored as HTML, even when it was sent as plain
                // text. UpdateMultiUserChanges later clears the other forms according to the
                // source format.
                this._valueData.TextHtml = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="Text"/> of a <see cref="KnowledgeItem"/> for data contract serialization of Citavi Cloud projects.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "Text")]
        string DataContractTextDesktopCloud
        {
            get
            {
                // Going through Text derives plain text from RTF or HTML if none is cached, so
                // cloud projects always receive the plain text.
                return this.Text;
            }

            set
            {
                this._valueData.TextText = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="TextComplexity"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember(DesktopCloud = false)]
        ComplexityLevel DataContractTextComplexity
        {
            get
            {
                return this._valueData.TextComplexity;
            }
            set
            {
                this._valueData.TextComplexity = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="TextComplexity"/> of a <see cref="KnowledgeItem"/> for data contract serialization for Citavi cloud projects.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "TextComplexity")]
        ComplexityLevel DataContractTextComplexityDesktopCloud
        {
            get
            {
                return this._valueData.TextComplexity;
            }

            set
            {
                this._valueData.TextComplexity = value;
            }
        }

        /// <summary>
        /// Gets/Sets the HTML-version of the <see cref="Text"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractTextHtml
        {
            get
            {
                return this._valueData.TextHtml;
            }

            set
            {
                this._valueData.TextHtml = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="TextHtml"/> of a <see cref="KnowledgeItem"/> for data contract serialization for Citavi cloud projects.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "TextHtml")]
        string DataContractTextHtmlDesktopCloud
        {
            get
            {
                // Simple text sends no HTML, so cloud consumers rely on the plain text field for
                // it.
                if (this._valueData.TextComplexity == ComplexityLevel.Simple)
                    return null;

                return this.TextHtml;
            }

            set
            {
                this._valueData.TextHtml = value;
            }
        }

        /// <summary>
        /// Gets/Sets the RTF-version of the <see cref="Text"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember(Breeze = false, DesktopCloud = false)]
        string DataContractTextRtf
        {
            get
            {
                return this._valueData.TextRtf;
            }

            set
            {
                this._valueData.TextRtf = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="TextRtf"/> <see cref="TextComplexity"/> of a <see cref="KnowledgeItem"/> for data contract serialization for Citavi cloud projects.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "TextRtf")]
        string DataContractTextRtfDesktopCloud
        {
            get
            {
                // RTF is sent only when RTF is the source format and the content is not Simple.
                if (TextSourceTextFormat == TextFormat.Rtf)
                {
                    if (this._valueData.TextComplexity == ComplexityLevel.Simple)
                        return null;

                    return _valueData.TextRtf;
                }
                return null;
            }

            set
            {
                this._valueData.TextRtf = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="TextSourceTextFormat"/> of a <see cref="KnowledgeItem"/> for data contract serialization.
        /// </summary>
        [Serialization.CitaviDataMember(Breeze = false, DesktopCloud = false)]
        TextFormat DataContractTextSourceTextFormat
        {
            get
            {
                return this._valueData.TextSourceTextFormat;
            }
            set
            {
                this._valueData.TextSourceTextFormat = value;
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="TextSourceTextFormat"/> of a <see cref="KnowledgeItem"/> for data contract serialization for Citavi cloud projects.
        /// </summary>
        [Serialization.DesktopCloudDataMember(Name = "TextSourceTextFormat")]
        TextFormat DataContractTextSourceTextFormatDesktopClouod
        {
            get
            {
                // Simple content is always reported as Text to cloud projects, matching the null
                // HTML and RTF fields sent with it.
                if (_valueData.TextComplexity == ComplexityLevel.Simple)
                    return TextFormat.Text;
                else
                    return _valueData.TextSourceTextFormat;
            }

            set
            {
                this._valueData.TextSourceTextFormat = value;
            }
        }

        #endregion Data Contract Properties
    }
}
