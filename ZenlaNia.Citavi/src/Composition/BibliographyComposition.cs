/*
 * Keeps an ordered list of rows, one per reference property, plus three flags, and raises a
 * Changed event when the flags or the row collection change. Rows come from Reset's fixed default
 * set, from XML through LoadXml, from JSON through the private constructor, or from formatter
 * deserialization through OnDeserialized. Each of the last three calls CheckCompleteness when the
 * row count is not 52; LoadXml also calls it after a row fails. Flag setters and collection events
 * both go through OnChanged, which BeginUpdate and EndUpdate can hold back so that a batch of
 * edits yields one event.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi.Composition;

/// <summary>
/// The event, the pending flag and the update counter are excluded from serialization. A
/// deserialized instance therefore starts with no subscribers, a counter of 0 and no pending
/// change.
/// </summary>
[Serializable]
public class BibliographyComposition
{
    /// <summary>
    /// Number of rows in a complete composition. Reset adds exactly 52 rows, and CheckCompleteness
    /// covers 52 properties at positions 0 to 51. Loaders compare the loaded count with this value
    /// to decide whether to run CheckCompleteness.
    /// </summary>
    public const int RowCount = 52;

    #region Properties

    /// <summary>
    /// The row list; Rows returns this same instance. LoadXml replaces it with a new collection and
    /// attaches the change handler to that new collection.
    /// </summary>
    private BibliographyCompositionRowCollection _rows;
    /// <summary>
    /// Starts true, so a new composition embeds images unless this is turned off. ResampleImage can
    /// only be switched on while this is true.
    /// </summary>
    private bool _embedImage = true;
    private bool _resampleImage;
    private bool _useLargeTitlePreview;

    /// <summary>
    /// Set by OnChanged when a change arrives while an update is open. EndUpdate consumes it to
    /// raise the deferred event once.
    /// </summary>
    [NonSerialized]
    bool _compositionChangedPending;

    /// <summary>
    /// Nesting depth of BeginUpdate calls. While it is above 0, OnChanged only records that a
    /// change happened.
    /// </summary>
    [NonSerialized]
    int _updateCounter;
    #endregion

    #region Methods

    /// <summary>
    /// Field-level NonSerialized keeps subscribers out of the serialized state.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler Changed;

    /// <summary>
    /// Either defers or raises Changed. While an update is open it sets the pending flag and
    /// returns, so any number of changes inside one BeginUpdate/EndUpdate pair collapse into one
    /// later call. Otherwise, when Changed has a subscriber, it passes a delegate that invokes
    /// Changed to Environment.SendEvent instead of invoking it inline.
    /// </summary>
    protected virtual void OnChanged(EventArgs e)
    {
        if (_updateCounter > 0)
        {
            _compositionChangedPending = true;
            return;
        }

        if (Changed != null)
            Environment.SendEvent(d => Changed.Invoke(this, e));
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Builds a composition holding the default 52 rows.
    /// </summary>
    public BibliographyComposition()
    {
        _rows = [];
        // Reset runs before the handler is attached, so filling in the defaults raises no Changed
        // event on the new object.
        Reset();

        _rows.CollectionChanged += _rows_CollectionChanged;
    }

    /// <summary>
    /// The bool only selects this overload for Clone; its value is never read. The row list starts
    /// empty with the handler already attached, and Clone fills in the rows.
    /// </summary>
    private BibliographyComposition(bool clone)
    {
        _rows = [];
        _rows.CollectionChanged += _rows_CollectionChanged;
    }

    /// <summary>
    /// Newtonsoft.Json uses this constructor to build an instance from its serialized rows.
    /// </summary>
    [Newtonsoft.Json.JsonConstructor]
    private BibliographyComposition(IEnumerable<BibliographyCompositionRow> rows)
    {
        _rows = [];

        foreach (BibliographyCompositionRow row in rows)
        {
            // Each deserialized row is pointed back at this composition before it is added.
            row.BibliographyComposition = this;
            _rows.AddItemInternal(row);
        }

        // Only the count is tested. A list of 52 is kept as read; any other count gets its missing
        // properties inserted. Extra rows are not removed.
        if (_rows.Count != RowCount)
            CheckCompleteness();

        // Attached last, so adding the rows and any completion inserts raise no Changed.
        _rows.CollectionChanged += _rows_CollectionChanged;
    }
    #endregion

    /// <summary>
    /// Returns the live collection, not a copy. Collection events from it reach
    /// _rows_CollectionChanged and so go through OnChanged.
    /// </summary>
    public BibliographyCompositionRowCollection Rows
    {
        get
        {
            if (_rows is null)
                Reset();

            return _rows;
        }
    }
    public bool EmbedImage
    {
        get => _embedImage;
        set
        {
            if (value == _embedImage)
                return;

            _embedImage = value;

            // Switching embedding off also clears resampling, so through these setters
            // ResampleImage is never true while EmbedImage is false. Both field changes produce a
            // single OnChanged call.
            if (!value && _resampleImage)
                _resampleImage = false;

            OnChanged(EventArgs.Empty);
        }
    }
    public bool ResampleImage
    {
        get => _resampleImage;
        set
        {
            if (value == _resampleImage)
                return;

            // Turning resampling on is ignored while embedding is off: the value stays the same
            // and no event is raised. Example: with EmbedImage false, setting ResampleImage to
            // true leaves it false.
            if (value && !_embedImage)
                return;

            _resampleImage = value;
            OnChanged(EventArgs.Empty);
        }
    }
    public bool UseLargeTitlePreview
    {
        get => _useLargeTitlePreview;
        set
        {
            // Assigning the current value returns early, as in the other two flag setters, so only
            // a real change reaches OnChanged.
            if (value == _useLargeTitlePreview)
                return;
            _useLargeTitlePreview = value;
            OnChanged(EventArgs.Empty);
        }
    }

    /// <summary>
    /// Opens an update. Calls nest, and each needs a matching EndUpdate before deferred changes are
    /// reported.
    /// </summary>
    public void BeginUpdate()
    {
        _updateCounter++;
    }

    /// <summary>
    /// Builds a separate composition with the same flags and a clone of every row, in the same
    /// order. The flags are assigned to the fields directly, not through the setters, and the new
    /// object has no Changed subscribers yet. The update counter and pending flag are not copied,
    /// so the clone starts outside any update.
    /// </summary>
    public BibliographyComposition Clone()
    {
        var clone = new BibliographyComposition(true)
        {
            _embedImage = _embedImage,
            _resampleImage = _resampleImage,
            _useLargeTitlePreview = _useLargeTitlePreview
        };

        // Each row is cloned with the new composition passed as its owner.
        foreach (BibliographyCompositionRow row in _rows)
            clone._rows.AddItemInternal(row.Clone(clone));

        return clone;
    }

    /// <summary>
    /// Inserts a row for each of 52 known properties that has none yet, at that property's fixed
    /// index from 0 to 51. TableOfContents, Quotations, Tasks and Locations also get an extra
    /// argument of 5. Existing rows are neither moved nor removed, so an index means a position in
    /// the current list. Example: if only CoverPath is missing, its row goes in at index 2 and
    /// later rows shift down by one. Some defaults differ from Reset: ShortTitle gets true here but
    /// false there, and AuthorsOrEditorsOrOrganizations sits at index 5 here but near the end in
    /// Reset.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void CheckCompleteness()
    {
        // Each check scans the whole list. A property that already has a row, even a duplicated
        // one, is left as is.
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.HasLabel1))
            _rows.InsertItemInternal(0, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.HasLabel1, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.ReferenceType))
            _rows.InsertItemInternal(1, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ReferenceType, true));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CoverPath))
            _rows.InsertItemInternal(2, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CoverPath, true));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.ShortTitle))
            _rows.InsertItemInternal(3, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ShortTitle, true));

        //formatted
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.FormattedReference))
            _rows.InsertItemInternal(4, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.FormattedReference, true));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations))
            _rows.InsertItemInternal(5, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Periodical))
            _rows.InsertItemInternal(6, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Periodical, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Publishers))
            _rows.InsertItemInternal(7, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Publishers, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.SeriesTitle))
            _rows.InsertItemInternal(8, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.SeriesTitle, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.YearResolved))
            _rows.InsertItemInternal(9, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.YearResolved, false));

        //text
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Abstract))
            _rows.InsertItemInternal(10, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Abstract, true));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.TableOfContents))
            _rows.InsertItemInternal(11, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.TableOfContents, true, 5));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Keywords))
            _rows.InsertItemInternal(12, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Keywords, true));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Categories))
            _rows.InsertItemInternal(13, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Categories, true));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Groups))
            _rows.InsertItemInternal(14, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Groups, true));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Evaluation))
            _rows.InsertItemInternal(15, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Evaluation, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Quotations))
            _rows.InsertItemInternal(16, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Quotations, true, 5));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Tasks))
            _rows.InsertItemInternal(17, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Tasks, true, 5));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Locations))
            _rows.InsertItemInternal(18, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Locations, true, 5));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.BibTeXKey))
            _rows.InsertItemInternal(19, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.BibTeXKey, false));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CitationKey))
            _rows.InsertItemInternal(20, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CitationKey, false));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Notes))
            _rows.InsertItemInternal(21, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Notes, false));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Affiliation))
            _rows.InsertItemInternal(22, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Affiliation, false));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Isbn))
            _rows.InsertItemInternal(23, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Isbn, false));

        //optional
        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Doi))
            _rows.InsertItemInternal(24, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Doi, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.PubMedId))
            _rows.InsertItemInternal(25, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.PubMedId, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.ArxivId))
            _rows.InsertItemInternal(26, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ArxivId, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.PmcId))
            _rows.InsertItemInternal(27, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.PmcId, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.OthersInvolved))
            _rows.InsertItemInternal(28, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.OthersInvolved, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Translators))
            _rows.InsertItemInternal(29, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Translators, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.OriginalPublication))
            _rows.InsertItemInternal(30, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.OriginalPublication, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Language))
            _rows.InsertItemInternal(31, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Language, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Additions))
            _rows.InsertItemInternal(32, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Additions, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.Price))
            _rows.InsertItemInternal(33, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Price, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.PageCount))
            _rows.InsertItemInternal(34, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.PageCount, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.TitleInOtherLanguages))
            _rows.InsertItemInternal(35, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.TitleInOtherLanguages, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.ParallelTitle))
            _rows.InsertItemInternal(36, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ParallelTitle, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.UniformTitle))
            _rows.InsertItemInternal(37, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.UniformTitle, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.TranslatedTitle))
            _rows.InsertItemInternal(38, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.TranslatedTitle, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CustomField1))
            _rows.InsertItemInternal(39, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField1, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CustomField2))
            _rows.InsertItemInternal(40, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField2, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CustomField3))
            _rows.InsertItemInternal(41, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField3, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CustomField4))
            _rows.InsertItemInternal(42, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField4, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CustomField5))
            _rows.InsertItemInternal(43, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField5, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CustomField6))
            _rows.InsertItemInternal(44, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField6, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CustomField7))
            _rows.InsertItemInternal(45, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField7, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CustomField8))
            _rows.InsertItemInternal(46, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField8, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CustomField9))
            _rows.InsertItemInternal(47, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField9, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.SourceOfBibliographicInformation))
            _rows.InsertItemInternal(48, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.SourceOfBibliographicInformation, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.CreatedBy))
            _rows.InsertItemInternal(49, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CreatedBy, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.ModifiedBy))
            _rows.InsertItemInternal(50, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ModifiedBy, false));

        if (!_rows.Any(row => row.Property == ReferencePropertyDescriptor.OriginalCheckedBy))
            _rows.InsertItemInternal(51, new BibliographyCompositionRow(this, ReferencePropertyDescriptor.OriginalCheckedBy, false));
    }

    /// <summary>
    /// Closes one BeginUpdate level. The counter is never decremented below 0, so an unmatched call
    /// leaves it alone. Example: BeginUpdate twice, three property changes, then one EndUpdate
    /// leaves the counter at 1 with nothing raised. The second EndUpdate brings it to 0 and raises
    /// one Changed.
    /// </summary>
    public void EndUpdate()
    {
        if (_updateCounter > 0)
            _updateCounter--;

        if (_updateCounter == 0 && _compositionChangedPending)
        {
            // The flag is cleared before OnChanged runs. With the counter at 0, OnChanged raises
            // the event at once instead of deferring it again.
            _compositionChangedPending = false;
            OnChanged(EventArgs.Empty);
        }
    }

    /// <summary>
    /// True only when a row for the property exists and is visible. A property with no row counts
    /// as hidden.
    /// </summary>
    public bool IsRowVisible(ReferencePropertyDescriptor property)
    {
        return _rows.Any(row => row.Property == property && row.Visible);
    }

    /// <summary>
    /// Replaces the flags and rows from the element that r is in, and passes version on to each
    /// row's LoadXml. The flag elements and Rows may come in any order, and names without a case
    /// are not acted on. Bad rows are dropped, CheckCompleteness tops up the list when needed, and
    /// the handler is attached only at the end, so loading raises no Changed.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void LoadXml(XmlReader r, Version version)
    {
        // A fresh collection replaces the current one. It has no handler until the end of this
        // method, so rows added here raise nothing.
        _rows = new BibliographyCompositionRowCollection();
        var hasError = false;

        while (XmlReaderUtility.ReadToElement(r))
            switch (r.Name)
            {
                // ReadElementContentAsBoolean accepts the lowercase xs:boolean forms that SaveXml
                // writes.
                case "UseLargeTitlePreview":
                    _useLargeTitlePreview = r.ReadElementContentAsBoolean();
                    break;
                case "EmbedImage":
                    _embedImage = r.ReadElementContentAsBoolean();
                    break;
                case "ResampleImage":
                    _resampleImage = r.ReadElementContentAsBoolean();
                    break;
                case "Rows":
                {
                    // A subtree reader keeps the search for Row elements inside this Rows element,
                    // so Row elements elsewhere are not picked up.
                    using (var subR = r.ReadSubtree())
                    {
                        while (subR.ReadToFollowing("Row"))
                        {
                            // Each row reads from its own subtree, so a row's LoadXml cannot
                            // consume the next Row. Disposing the subtree reader leaves the outer
                            // reader at the end of this row.
                            using (var rs = subR.ReadSubtree())
                            {
                                try
                                {
                                    var row = new BibliographyCompositionRow();
                                    row.LoadXml(this, rs, version);

                                    // A row whose property could not be resolved marks the load as
                                    // faulty and is dropped. Dropping a TextLinks row does not set
                                    // hasError. TextLinks is not one of the 52 properties, so a
                                    // saved list of 53 rows that includes it drops to 52 and
                                    // passes the count check.
                                    if (row.Property is null)
                                        hasError = true;
                                    else if (row.Property != ReferencePropertyDescriptor.TextLinks) // Remove obsolete TextLinks row here:
                                        _rows.AddItemInternal(row);
                                }
                                catch (Exception ex)
                                {
                                    // A failing row is reported to telemetry as a user-operational
                                    // exception and skipped, so one bad row does not stop the rest
                                    // from loading.
                                    Telemetry.TrackException(
                                        ex,
                                        callerMemberName: nameof(LoadXml),
                                        exceptionFlow: ApplicationInsights.ExceptionFlow.UserOperational);

                                    hasError = true;
                                }
                            }
                        }
                    }

                    break;
                }
            }

        // Completion runs after any dropped row or any count mismatch. Example: 52 saved rows with
        // one unresolved property leave 51 rows and set hasError, so CheckCompleteness inserts
        // whichever of the 52 properties has no row. 52 valid rows skip this step.
        if (hasError || _rows.Count != RowCount)
            CheckCompleteness();

        // Attached after loading and completion, so neither of them raises Changed.
        _rows.CollectionChanged += _rows_CollectionChanged;
    }

    /// <summary>
    /// Runs after formatter deserialization. Rows whose property did not resolve are removed, then
    /// missing ones are inserted when the count differs from 52.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
        // ToList copies the matching rows first, so the collection is not modified while it is
        // being enumerated.
        foreach (BibliographyCompositionRow row in _rows.Where(row => row.Property is null).ToList())
            _rows.RemoveItemInternal(row);

        if (_rows.Count != RowCount)
            CheckCompleteness();
    }

    #region Methods

    /// <summary>
    /// Rebuilds the 52 default rows in the default order and sets UseLargeTitlePreview to true.
    /// EmbedImage and ResampleImage keep their values. The flag is assigned to the field directly,
    /// so it does not go through OnChanged.
    /// </summary>
    public void Reset()
    {
        // The clear and all additions happen between SuspendNotification and ResumeNotification.
        // The rebuild ends with a single RaiseReset call.
        _rows.SuspendNotification();

        _useLargeTitlePreview = true;
        _rows.ClearInternal();
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.HasLabel1, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ReferenceType, true));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CoverPath, true));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ShortTitle, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.FormattedReference, true));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Abstract, true, 5));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.TableOfContents, false, 5));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Keywords, true));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Categories, true));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Groups, true));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Evaluation, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Quotations, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Tasks, true));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Locations, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.BibTeXKey, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CitationKey, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Notes, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Affiliation, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Isbn, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Doi, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.PubMedId, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ArxivId, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.PmcId, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.OthersInvolved, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Translators, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.OriginalPublication, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Language, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Additions, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Price, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.PageCount, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.TitleInOtherLanguages, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ParallelTitle, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.UniformTitle, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.TranslatedTitle, false));

        //Freie Felder
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField1, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField2, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField3, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField4, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField5, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField6, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField7, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField8, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CustomField9, false));

        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.SourceOfBibliographicInformation, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.CreatedBy, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.ModifiedBy, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.OriginalCheckedBy, false));
        // These five rows come last in Reset. CheckCompleteness inserts them at indexes 5 to 9, in
        // a different order.
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.YearResolved, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Periodical, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.Publishers, false));
        _rows.AddItemInternal(new BibliographyCompositionRow(this, ReferencePropertyDescriptor.SeriesTitle, false));

        _rows.ResumeNotification(false, false);
        _rows.RaiseReset();
    }

    /// <summary>
    /// Writes a localName element holding the three flags and a Rows element with one Row per row,
    /// in the current order. LoadXml reads this layout back.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void SaveXml(XmlWriterSafe w, string localName)
    {
        w.WriteStartElement(localName);
        // bool.ToString gives "True" or "False". Lowercasing gives the xs:boolean form that
        // ReadElementContentAsBoolean accepts on load.
        w.WriteElementString("UseLargeTitlePreview", _useLargeTitlePreview.ToString().ToLowerInvariant());
        w.WriteElementString("EmbedImage", _embedImage.ToString().ToLowerInvariant());
        w.WriteElementString("ResampleImage", _resampleImage.ToString().ToLowerInvariant());
        w.WriteStartElement("Rows");

        foreach (BibliographyCompositionRow row in _rows)
            row.SaveXml(w, "Row");

        // The first end tag closes Rows; the second closes the localName element.
        w.WriteEndElement();
        w.WriteEndElement();
    }
    #endregion

    /// <summary>
    /// Forwards every collection change to OnChanged, so row changes are reported, and deferred
    /// during an update, the same way as flag changes.
    /// </summary>
    void _rows_CollectionChanged(object sender, Collections.CollectionChangedEventArgs<BibliographyCompositionRow> e)
    {
        OnChanged(EventArgs.Empty);
    }
}
