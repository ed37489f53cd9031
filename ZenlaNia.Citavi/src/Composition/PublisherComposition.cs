/*
 * Keeps an ordered list of rows that records which publisher properties (full name, notes,
 * references) are shown, and reports edits to that list through Changed. The row collection is
 * created and filled first, and _rows_CollectionChanged is attached only afterwards, so
 * constructors, Clone and LoadXml never forward their own fill as Changed. A BeginUpdate and
 * EndUpdate counter postpones Changed until the outermost batch ends. Reset, LoadXml and
 * CheckCompleteness share one default layout of three rows, with only full name visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
    /// <summary>
    /// Contains the composition rows of a <see cref="Publisher"/>.
    /// </summary>
    [Serializable]
    public class PublisherComposition
    {
        /// <summary>
        /// Not serialized, so a deserialized instance has no listeners.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Changed;

        /// <summary>
        /// Remembers that a change happened during a batch, so EndUpdate can raise Changed once.
        /// </summary>
        [NonSerialized]
        bool _compositionChangedPending;

        /// <summary>
        /// Depth of open BeginUpdate calls; not serialized, so a deserialized instance is outside
        /// any batch.
        /// </summary>
        [NonSerialized]
        int _updateCounter;

        PublisherCompositionRowCollection _rows;

        #region Protected Methods

        /// <summary>
        /// While a batch is open, changes only set the pending flag; otherwise the event goes out
        /// through Environment.SendEvent.
        /// </summary>
        protected virtual void OnChanged(EventArgs e)
        {
            if (_updateCounter > 0)
            {
                _compositionChangedPending = true;
                return;
            }

            if (Changed != null)
                Environment.SendEvent(d => Changed(this, e));
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Fills the three default rows before subscribing, so that fill is not forwarded as
        /// Changed.
        /// </summary>
        public PublisherComposition()
        {
            _rows = new PublisherCompositionRowCollection();

            Reset();

            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        /// <summary>
        /// Clone's overload: the flag only selects it, and the rows start empty so copied rows are
        /// not mixed with defaults.
        /// </summary>
        PublisherComposition(bool clone)
        {
            _rows = new PublisherCompositionRowCollection();

            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        /// <summary>
        /// Json.NET builds the instance from the serialized rows, kept as given and in order,
        /// without a completeness check.
        /// </summary>
        [JsonConstructor]
        PublisherComposition(IEnumerable<PublisherCompositionRow> rows)
        {
            _rows = new PublisherCompositionRowCollection();

            foreach (var row in rows)
                _rows.AddItemInternal(row);

            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hands out the live collection, not a copy.
        /// </summary>
        public PublisherCompositionRowCollection Rows
        {
            get
            {
                if (_rows == null)
                    Reset();

                return _rows;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must be paired with EndUpdate; nested pairs are counted.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCounter++;
        }

        /// <summary>
        /// Rows are cloned one by one in order, so the copy's visibility can change independently;
        /// the copy starts without Changed subscribers.
        /// </summary>
        public PublisherComposition Clone()
        {
            var cp = new PublisherComposition(true);

            foreach (var row in _rows)
                cp._rows.AddItemInternal(row.Clone());

            return cp;
        }

        /// <summary>
        /// Puts back any missing default row at its fixed index, FullName first, so earlier inserts
        /// make room for later ones. Example: rows [References] get FullName at 0 and Notes at 1,
        /// giving [FullName, Notes, References]. Only presence is checked; duplicates and existing
        /// visibility are left as they are.
        /// </summary>
        void CheckCompleteness()
        {
            if (!_rows.Any((row => row.Property == PublisherPropertyDescriptor.FullName)))
                _rows.InsertItemInternal(0, new PublisherCompositionRow(PublisherPropertyDescriptor.FullName, true));

            if (!_rows.Any((row => row.Property == PublisherPropertyDescriptor.Notes)))
                _rows.InsertItemInternal(1, new PublisherCompositionRow(PublisherPropertyDescriptor.Notes, false));

            if (!_rows.Any((row => row.Property == PublisherPropertyDescriptor.References)))
                _rows.InsertItemInternal(2, new PublisherCompositionRow(PublisherPropertyDescriptor.References, false));


        }

        /// <summary>
        /// Decrements only above zero, so surplus calls leave the counter at zero. Example:
        /// BeginUpdate, two edits, EndUpdate gives exactly one Changed; the flag is reset before
        /// OnChanged, which then sends because the counter is zero.
        /// </summary>
        public void EndUpdate()
        {
            if (_updateCounter > 0)
                _updateCounter--;

            if (_updateCounter == 0 && _compositionChangedPending)
            {
                _compositionChangedPending = false;
                OnChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// False when the property has no row as well as when its row is hidden.
        /// </summary>
        public bool IsRowVisible(PublisherPropertyDescriptor property)
        {
            return _rows.Any((row => row.Property == property && row.Visible));
        }

        /// <summary>
        /// Replaces the rows with those read from the reader. Each Row is parsed from its own
        /// subtree reader; a row that throws is logged with TrackException and left out, and
        /// reading moves on to the next Row.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void LoadXml(XmlReader r, Version version)
        {
            _rows = new PublisherCompositionRowCollection();

            bool unknownRowsFound = false;

            while (r.Read())
            {
                if (r.NodeType == XmlNodeType.Element && r.Name == "Rows")
                {
                    using (var rowsReader = r.ReadSubtree())
                    {
                        while (rowsReader.ReadToFollowing("Row"))
                        {
                            using (var rowReader = rowsReader.ReadSubtree())
                            {
                                try
                                {
                                    var row = new PublisherCompositionRow();
                                    row.LoadXml(rowReader, version);
                                    _rows.AddItemInternal(row);
                                }
                                catch (Exception ex)
                                {
                                    ex.TrackException();
                                    unknownRowsFound = true;
                                }
                            }
                        }

                        // Repairs gaps right after a Rows element unless exactly three rows were
                        // read.
                        if (_rows.Count != 3)
                            CheckCompleteness();
                    }
                }
            }

            // Runs again after the whole input; with no Rows element at all, the empty collection
            // receives the three defaults in order.
            if (unknownRowsFound || _rows.Count != 3)
                CheckCompleteness();

            // Attached only after loading, so the load itself is not forwarded as Changed.
            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        /// <summary>
        /// Notification is suspended while the collection is cleared and refilled, and RaiseReset
        /// then reports the replacement as one reset.
        /// </summary>
        public void Reset()
        {
            _rows.SuspendNotification();

            _rows.ClearInternal();
            _rows.AddItemInternal(new PublisherCompositionRow(PublisherPropertyDescriptor.FullName, true));
            _rows.AddItemInternal(new PublisherCompositionRow(PublisherPropertyDescriptor.Notes, false));
            _rows.AddItemInternal(new PublisherCompositionRow(PublisherPropertyDescriptor.References, false));

            _rows.ResumeNotification(false, false);
            _rows.RaiseReset();
        }

        /// <summary>
        /// Writes localName &gt; Rows &gt; Row elements in collection order, matching what LoadXml
        /// looks for.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SaveXml(XmlWriterSafe w, string localName)
        {
            w.WriteStartElement(localName);

            w.WriteStartElement("Rows");

            foreach (var row in _rows)
                row.SaveXml(w, "Row");

            w.WriteEndElement();

            w.WriteEndElement();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Any kind of collection change becomes a plain Changed, subject to batching in OnChanged.
        /// </summary>
        void _rows_CollectionChanged(object sender, CollectionChangedEventArgs<PublisherCompositionRow> e)
        {
            OnChanged(EventArgs.Empty);
        }

        #endregion
    }
}
