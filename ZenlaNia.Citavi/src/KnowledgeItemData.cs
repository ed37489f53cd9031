/*
 * Holds the stored values of a knowledge item as a serializable data object tied to a
 * KnowledgeItem entity, which the base constructor receives. String properties keep null in their
 * fields but read back as empty strings. Reserved data is read from the owning entity whenever
 * that entity holds its own copy. Clone builds a copy for another parent and chooses where the
 * static ids come from by the reference property the item mirrors. GetChanges compares two
 * instances property by property.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ZenlaNia.Citavi;

[Serializable]
internal class KnowledgeItemData : CitaviEntityData
{
    #region Fields

    private string           _coreStatement;
    private UpdateType       _coreStatementUpdateType;
    private string           _imageDescription;
    private KnowledgeItemType _knowledgeItemType;
    /// <summary>
    /// Defaults to None, so a new item mirrors no reference property and Clone takes the default
    /// branch for its static ids.
    /// </summary>
    private ReferencePropertyId _mirrorsReferencePropertyId = ReferencePropertyId.None;
    private QuotationType       _quotationType;
    private string              _reservedData;
    /// <summary>
    /// Internal so that Clone can read a parent's list directly without going through StaticIds,
    /// which would create an empty list.
    /// </summary>
    internal List<Guid>         _staticIds;
    private string              _textHtml;
    private string              _textRtf;
    private string              _textText;

    #endregion

    #region Constructors

    public KnowledgeItemData(KnowledgeItem knowledgeItem) : base(knowledgeItem) { }

    #endregion

    #region Properties
    public string CoreStatement
    {
        // Null is kept in the field but reads as empty, so GetChanges treats null and "" as equal.
        get => _coreStatement ?? string.Empty;
        set => _coreStatement = value;
    }

    public UpdateType CoreStatementUpdateType
    {
        get => _coreStatementUpdateType;
        set => _coreStatementUpdateType = value;
    }

    public string ImageDescription
    {
        get => _imageDescription ?? string.Empty;
        set=> _imageDescription = value;
    }

    public KnowledgeItemType KnowledgeItemType
    {
        get => _knowledgeItemType;
        set => _knowledgeItemType = value;
    }

    public ReferencePropertyId MirrorsReferencePropertyId
    {
        get => _mirrorsReferencePropertyId;
        set => _mirrorsReferencePropertyId = value;
    }

    public PageRange PageRange { get; set; }

    public QuotationType QuotationType
    {
        get => _quotationType;
        set => _quotationType = value;
    }

    public short Relevance { get; set; }

    /// <summary>
    /// The owning entity's own reserved data wins when it is present: the getter serializes it with
    /// SaveToString, and the stored string is used only as a fallback.
    /// </summary>
    public string ReservedData
    {
        get
        {
            var knowledgeItem = (KnowledgeItem)Entity;
            return knowledgeItem._reservedData != null ? knowledgeItem._reservedData.SaveToString() : _reservedData;
        }
        set
        {
            // Blank or whitespace-only input is stored as null, so "  " and "" both read back as
            // null when the entity holds no data of its own.
            if (string.IsNullOrWhiteSpace(value))
            {
                value = null;
            }
            _reservedData = value;
        }
    }

    /// <summary>
    /// The first read creates an empty list, so callers never get null even though the field may
    /// still be null.
    /// </summary>
    public List<Guid> StaticIds
    {
        get => LazyInitializer.EnsureInitialized(ref _staticIds);
    }

    public TextFormat TextSourceTextFormat { get; set; }

    public string TextHtml
    {
        get => _textHtml ?? string.Empty;
        set => _textHtml = value; 
    }

    public ComplexityLevel TextComplexity { get; set; }

    public string TextRtf
    {
        get => _textRtf ?? string.Empty;
        set => _textRtf = value;
    }

    public string TextText
    {
        get => _textText ?? string.Empty;
        set => _textText = value;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies the values onto a new data object for the given parent. ReservedData is copied
    /// through this instance's getter, so the clone receives the entity's serialized reserved data
    /// when it exists. The static ids are then taken either from this instance or from the parent,
    /// and the text values are copied last.
    /// </summary>
    public KnowledgeItemData Clone(KnowledgeItem parent)
    {
        var knowledgeItemData = new KnowledgeItemData(parent)
        {
            _coreStatement           = this._coreStatement,
            _coreStatementUpdateType = this._coreStatementUpdateType,
            _imageDescription        = this._imageDescription,
            _knowledgeItemType       = this._knowledgeItemType,
            MirrorsReferencePropertyId = MirrorsReferencePropertyId,
            PageRange                  = this.PageRange,
            _quotationType             = this._quotationType,
            Relevance                  = this.Relevance,
            ReservedData               = ReservedData
        };

        // Items that mirror Abstract, Evaluation or TableOfContents always take a fresh copy of
        // this instance's own ids. A null list stays null.
        switch (MirrorsReferencePropertyId)
        {
            case ReferencePropertyId.Abstract:
            case ReferencePropertyId.Evaluation:
            case ReferencePropertyId.TableOfContents:
                knowledgeItemData._staticIds = _staticIds != null ? [.. _staticIds] : null;
                break;
            default:
                // For any other item bound to a parent that has value data, the ids come from the
                // parent's value data rather than from this instance.
                if (parent._valueData != null && parent.IsBound)
                {
                    // A null or empty id list on the bound parent stops the clone with an
                    // exception, so no bound item ends up with an empty list.
                    if (parent._valueData._staticIds?.Any() != true)
                    {
                        throw new Exception("Error while cloning KnowledgeItemData for a bound entity. Parent._valueData._staticIds are missing.");
                    }
                    knowledgeItemData._staticIds = [.. parent._valueData._staticIds];
                }
                else
                {
                    knowledgeItemData._staticIds = _staticIds != null ? [.. _staticIds] : null;
                }
                break;
        }

        // These values go through the property getters, so a null text field becomes an empty
        // string in the clone.
        knowledgeItemData.TextSourceTextFormat = this.TextSourceTextFormat;
        knowledgeItemData.TextHtml             = this.TextHtml;
        knowledgeItemData.TextComplexity       = this.TextComplexity;
        knowledgeItemData.TextRtf              = this.TextRtf;
        knowledgeItemData.TextText             = this.TextText;

        return knowledgeItemData;
    }

    /// <summary>
    /// Yields lazily, in this fixed order, one descriptor for each property whose value differs
    /// from other. Strings are compared ordinally after null has been read as empty.
    /// KnowledgeItemType, ReservedData and StaticIds are not compared.
    /// </summary>
    public IEnumerable<KnowledgeItemPropertyDescriptor> GetChanges(KnowledgeItemData other)
    {
        if (!CoreStatement.Equals(other.CoreStatement, StringComparison.Ordinal))
            yield return KnowledgeItemPropertyDescriptor.CoreStatement;
        if (CoreStatementUpdateType != other.CoreStatementUpdateType)
            yield return KnowledgeItemPropertyDescriptor.CoreStatementUpdateType;
        if (!ImageDescription.Equals(other.ImageDescription, StringComparison.Ordinal))
            yield return KnowledgeItemPropertyDescriptor.ImageDescription;
        if (MirrorsReferencePropertyId != other.MirrorsReferencePropertyId)
            yield return KnowledgeItemPropertyDescriptor.MirrorsReferencePropertyId;
        if (PageRange != other.PageRange)
            yield return KnowledgeItemPropertyDescriptor.PageRange;
        if (QuotationType != other.QuotationType)
            yield return KnowledgeItemPropertyDescriptor.QuotationType;
        if (Relevance != other.Relevance)
            yield return KnowledgeItemPropertyDescriptor.Relevance;
        if (TextSourceTextFormat != other.TextSourceTextFormat)
            yield return KnowledgeItemPropertyDescriptor.TextSourceTextFormat;
        if (!TextHtml.Equals(other.TextHtml, StringComparison.Ordinal))
            yield return KnowledgeItemPropertyDescriptor.TextHtml;
        if (TextComplexity != other.TextComplexity)
            yield return KnowledgeItemPropertyDescriptor.TextComplexity;
        if (!TextRtf.Equals(other.TextRtf, StringComparison.Ordinal))
            yield return KnowledgeItemPropertyDescriptor.TextRtf;
        // A change to the plain text is reported under the Text descriptor.
        if (!TextText.Equals(other.TextText, StringComparison.Ordinal))
            yield return KnowledgeItemPropertyDescriptor.Text;
    }

    #endregion
}
