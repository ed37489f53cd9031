/*
 * Keeps an ordered list of rows that records which person properties (full name, notes,
 * references, series titles) are shown, and turns edits to that list into a Changed event. Each
 * way of building the object creates a fresh row collection, fills it, and subscribes
 * _rows_CollectionChanged only afterwards, so the initial fill is never forwarded as Changed.
 * BeginUpdate and EndUpdate keep a nesting counter that holds Changed back until the outermost
 * EndUpdate. Reset, LoadXml and CheckCompleteness share one default layout: full name visible, the
 * other three hidden.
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
    /// Contains the composition rows of a <see cref="Person"/>.
    /// </summary>
    [Serializable]
    public class PersonComposition
    {
        /// <summary>
        /// Not serialized, so a deserialized instance starts with no listeners.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Changed;

        /// <summary>
        /// Set when a change arrives inside an update batch; EndUpdate consumes it to raise one
        /// deferred Changed.
        /// </summary>
        [NonSerialized]
        bool _compositionChangedPending;

        /// <summary>
        /// Nesting depth of BeginUpdate calls; not serialized, so a deserialized instance starts
        /// outside any batch.
        /// </summary>
        [NonSerialized]
        int _updateCounter;

        PersonCompositionRowCollection _rows;

        #region Protected Methods

        /// <summary>
        /// Inside a batch only the pending flag is set, so any number of row changes collapse into
        /// one event; outside a batch the event is dispatched through Environment.SendEvent rather
        /// than invoked directly.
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
        /// Starts with the four default rows; subscribing after Reset keeps that initial fill from
        /// reaching Changed.
        /// </summary>
        public PersonComposition()
        {
            _rows = new PersonCompositionRowCollection();

            Reset();

            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        /// <summary>
        /// Used by Clone: the argument only selects this overload, and the rows start empty so
        /// Clone can copy rows in without defaults being added first.
        /// </summary>
        PersonComposition(bool clone)
        {
            _rows = new PersonCompositionRowCollection();

            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        /// <summary>
        /// Json.NET builds the instance from the serialized rows, taken as given and in order with
        /// no completeness check.
        /// </summary>
        [JsonConstructor]
        PersonComposition(IEnumerable<PersonCompositionRow> rows)
        {
            _rows = new PersonCompositionRowCollection();

            foreach (var row in rows)
                _rows.AddItemInternal(row);

            _rows.CollectionChanged += _rows_CollectionChanged;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the live collection rather than a copy.
        /// </summary>
        public PersonCompositionRowCollection Rows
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
        /// Calls nest, and each must be matched by an EndUpdate before a held-back Changed is
        /// raised.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCounter++;
        }

        /// <summary>
        /// Each row is cloned, so changing visibility in the copy leaves the original untouched;
        /// the copy keeps row order but has no Changed subscribers.
        /// </summary>
        public PersonComposition Clone()
        {
            var cp = new PersonComposition(true);

            foreach (var row in _rows)
                cp._rows.AddItemInternal(row.Clone());

            return cp;
        }

        /// <summary>
        /// Inserts each missing default row at its fixed slot, checking in order so earlier inserts
        /// make room for later ones. Example: rows [Notes, References] get FullName at 0, giving
        /// [FullName, Notes, References], then SeriesTitles at 3. Only presence is tested, so
        /// duplicates stay and existing rows keep their visibility.
        /// </summary>
        void CheckCompleteness()
        {
            if (!_rows.Any((row => row.Property == PersonPropertyDescriptor.FullName)))
                _rows.InsertItemInternal(0, new PersonCompositionRow(PersonPropertyDescriptor.FullName, true));

            if (!_rows.Any((row => row.Property == PersonPropertyDescriptor.Notes)))
                _rows.InsertItemInternal(1, new PersonCompositionRow(PersonPropertyDescriptor.Notes, false));

            if (!_rows.Any((row => row.Property == PersonPropertyDescriptor.References)))
                _rows.InsertItemInternal(2, new PersonCompositionRow(PersonPropertyDescriptor.References, false));

            if (!_rows.Any((row => row.Property == PersonPropertyDescriptor.SeriesTitles)))
                _rows.InsertItemInternal(3, new PersonCompositionRow(PersonPropertyDescriptor.SeriesTitles, false));
        }

        /// <summary>
        /// The counter stops at zero, so an unmatched EndUpdate leaves it there. Example: two
        /// BeginUpdate calls and three edits produce one Changed, on the second EndUpdate; the flag
        /// is cleared first so that call sends it.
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
        /// False both when the property has no row and when its row is hidden.
        /// </summary>
        public bool IsRowVisible(PersonPropertyDescriptor property)
        {
            return _rows.Any((row => row.Property == property && row.Visible));
        }

        /// <summary>
        /// Discards the current rows and rebuilds them from the reader. Each Row element is read
        /// through its own subtree reader, so a row that throws is logged with TrackException and
        /// skipped while later rows are still read.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void LoadXml(XmlReader r, Version version)
        {
            _rows = new PersonCompositionRowCollection();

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
                                    var row = new PersonCompositionRow();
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

                        // Fills gaps as soon as a Rows element has been read; four rows with no
                        // failures skip this.
                        if (_rows.Count != 4)
                            CheckCompleteness();
                    }
                }
            }

            // Also covers input with no Rows element at all: the empty collection then receives
            // all four defaults in order.
            if (unknownRowsFound || _rows.Count != 4)
                CheckCompleteness();

            // Listening starts only after loading, so the load itself is not forwarded as Changed.
            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        /// <summary>
        /// Notifications are suspended while the collection is cleared and refilled; RaiseReset
        /// then announces the whole replacement at once instead of once per row.
        /// </summary>
        public void Reset()
        {
            _rows.SuspendNotification();

            _rows.ClearInternal();
            _rows.AddItemInternal(new PersonCompositionRow(PersonPropertyDescriptor.FullName, true));
            _rows.AddItemInternal(new PersonCompositionRow(PersonPropertyDescriptor.Notes, false));
            _rows.AddItemInternal(new PersonCompositionRow(PersonPropertyDescriptor.References, false));
            _rows.AddItemInternal(new PersonCompositionRow(PersonPropertyDescriptor.SeriesTitles, false));

            _rows.ResumeNotification(false, false);
            _rows.RaiseReset();
        }

        /// <summary>
        /// Writes localName &gt; Rows &gt; Row elements in collection order, the shape LoadXml
        /// searches for.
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
        /// Every collection change, whatever its kind, becomes a plain Changed, subject to update
        /// batching in OnChanged.
        /// </summary>
        void _rows_CollectionChanged(object sender,CollectionChangedEventArgs<PersonCompositionRow> e)
        {
            OnChanged(EventArgs.Empty);
        }

        #endregion
    }
}
