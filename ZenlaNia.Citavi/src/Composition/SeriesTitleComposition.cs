/*
 * Holds the ordered set of six series-title rows (full name, two user abbreviations, notes,
 * references and editors) and raises Changed whenever its row collection reports a change. Changes
 * can be batched: BeginUpdate and EndUpdate bracket a section in which Changed is deferred and
 * then fired once. Rows come from the default set in Reset, from another instance in Clone, from
 * JSON through the private constructor, or from XML in LoadXml, which repairs incomplete input
 * with CheckCompleteness. SaveXml writes the rows back out in the shape LoadXml reads.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using System;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Composition
{
    [Serializable]
    public class SeriesTitleComposition
    {
        #region Private fields

        SeriesTitleCompositionRowCollection _rows;
        /// <summary>
        /// Set when a change arrives while updates are suspended, so that EndUpdate knows to fire
        /// the deferred Changed.
        /// </summary>
        [NonSerialized]
        bool _compositionChangedPending;
        /// <summary>
        /// Nesting depth of BeginUpdate calls; zero means Changed fires immediately.
        /// </summary>
        [NonSerialized]
        int _updateCounter;
        #endregion

        #region Events

        [field: NonSerialized]
        public event EventHandler Changed;
        protected virtual void OnChanged(EventArgs e)
        {
            // Inside a BeginUpdate/EndUpdate block only the pending flag is recorded; for example,
            // two BeginUpdate calls, three row changes and two EndUpdate calls produce a single
            // Changed.
            if (_updateCounter > 0)
            {
                _compositionChangedPending = true;
                return;
            }
            if (this.Changed != null)
                Environment.SendEvent(d => Changed(this, e));
        }
        #endregion

        #region Ctor

        public SeriesTitleComposition()
        {
            _rows = new SeriesTitleCompositionRowCollection();
            // Default rows are added before the handler is attached, so construction raises no
            // Changed.
            this.Reset();
            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        /// <summary>
        /// Starts with an empty collection and no default rows, so that Clone can fill it with
        /// copies.
        /// </summary>
        private SeriesTitleComposition(bool clone)
        {
            _rows = new SeriesTitleCompositionRowCollection();
            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        [JsonConstructor]
        private SeriesTitleComposition(IEnumerable<SeriesTitleCompositionRow> rows)
        {
            _rows = new SeriesTitleCompositionRowCollection();

            // Rows are taken as given, without the completion that LoadXml applies, and they are
            // added before subscribing, so deserialization raises no Changed.
            foreach (SeriesTitleCompositionRow row in rows)
                this._rows.AddItemInternal(row);

            _rows.CollectionChanged += _rows_CollectionChanged;
        }
        #endregion

        #region Public Properties
        public SeriesTitleCompositionRowCollection Rows { get { if (_rows == null) Reset(); return _rows; } }
        #endregion

        #region Public methods
        public void BeginUpdate()
        {
            _updateCounter++;
        }

        public SeriesTitleComposition Clone()
        {
            SeriesTitleComposition result = new SeriesTitleComposition(true);
            // Each row is cloned, so visibility changes on the copy leave this instance untouched;
            // the copy's Changed has no handlers.
            foreach (SeriesTitleCompositionRow row in _rows)
                result._rows.AddItemInternal(row.Clone());
            return result;
        }

        /// <summary>
        /// Inserts each missing one of the six expected rows at its fixed default position, with
        /// FullName visible and the rest hidden. Example: loaded rows [FullName, Notes] become
        /// [FullName, UserAbbreviation1, UserAbbreviation2, Notes]; References then goes to index 4
        /// and Editors to index 5, appending both.
        /// </summary>
        void CheckCompleteness()
        {
            if (!this._rows.Any(row => row.Property == SeriesTitlePropertyDescriptor.FullName))
                this._rows.InsertItemInternal(0, new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.FullName, true));
            if (!this._rows.Any(row => row.Property == SeriesTitlePropertyDescriptor.UserAbbreviation1))
                this._rows.InsertItemInternal(1, new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.UserAbbreviation1, false));
            if (!this._rows.Any(row => row.Property == SeriesTitlePropertyDescriptor.UserAbbreviation2))
                this._rows.InsertItemInternal(2, new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.UserAbbreviation2, false));
            if (!this._rows.Any(row => row.Property == SeriesTitlePropertyDescriptor.Notes))
                this._rows.InsertItemInternal(3, new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.Notes, false));
            if (!this._rows.Any(row => row.Property == SeriesTitlePropertyDescriptor.References))
                this._rows.InsertItemInternal(4, new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.References, false));
            if (!this._rows.Any(row => row.Property == SeriesTitlePropertyDescriptor.Editors))
                this._rows.InsertItemInternal(5, new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.Editors, false));
        }

        public void EndUpdate()
        {
            // The guard keeps the counter from dropping below zero when EndUpdate is called
            // without a matching BeginUpdate.
            if (_updateCounter > 0)
                _updateCounter--;
            if (_updateCounter == 0 && _compositionChangedPending)
            {
                // The flag is cleared before OnChanged, which now sees a zero counter and raises
                // the event instead of deferring it again.
                _compositionChangedPending = false;
                OnChanged(EventArgs.Empty);
            }
        }

        public bool IsRowVisible(SeriesTitlePropertyDescriptor property)
        {
            // Returns false both when no row exists for the property and when its row is hidden.
            return this._rows.Any(row => row.Property == property && row.Visible);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void LoadXml(XmlReader r, Version version)
        {
            // The current rows are discarded and the new collection is not yet subscribed, so
            // loading raises no Changed; the handler is attached only at the end.
            this._rows = new SeriesTitleCompositionRowCollection();
            bool fail = false;

            while (r.Read())
            {
                if (r.NodeType == XmlNodeType.Element && r.Name == "Rows")
                {
                    using (XmlReader sub = r.ReadSubtree())
                    {
                        // Each Row element is read through its own subtree reader, so a row's
                        // LoadXml cannot read past its end tag.
                        while (sub.ReadToFollowing("Row"))
                        {
                            using (XmlReader subsub = sub.ReadSubtree())
                            {
                                try
                                {
                                    SeriesTitleCompositionRow row = new SeriesTitleCompositionRow();
                                    row.LoadXml(subsub, version);
                                    this._rows.AddItemInternal(row);
                                }
                                catch (Exception ex)
                                {
                                    // A row that fails to load is reported and skipped, and the
                                    // fail flag forces a completeness check after the loop.
                                    Telemetry.TrackException(ex);
                                    fail = true;
                                }
                            }
                        }
                        if (this._rows.Count != 6)
                            this.CheckCompleteness();
                    }
                }
            }
            // This also covers input with no Rows element at all, where the collection is still
            // empty and all six default rows get inserted.
            if (fail || this._rows.Count != 6)
                this.CheckCompleteness();

            _rows.CollectionChanged += _rows_CollectionChanged;
        }

        public void Reset()
        {
            // The collection is rebuilt between SuspendNotification and ResumeNotification, and
            // RaiseReset then reports the whole replacement as one reset.
            this._rows.SuspendNotification();
            this._rows.ClearInternal();
            this._rows.AddItemInternal(new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.FullName,           true));
            this._rows.AddItemInternal(new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.UserAbbreviation1, false));
            this._rows.AddItemInternal(new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.UserAbbreviation2, false));
            this._rows.AddItemInternal(new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.Notes,             false));
            this._rows.AddItemInternal(new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.References,        false));
            this._rows.AddItemInternal(new SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor.Editors,           false));
            this._rows.ResumeNotification(false, false);
            this._rows.RaiseReset();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SaveXml(XmlWriterSafe w, string localName)
        {
            w.WriteStartElement(localName);
            w.WriteStartElement("Rows");
            foreach (var row in _rows)
                row.SaveXml(w, "Row");
            w.WriteEndElement();
            w.WriteEndElement(); // close localName
        }
        #endregion

        #region Event handling
        void _rows_CollectionChanged(object sender, CollectionChangedEventArgs<SeriesTitleCompositionRow> e)
        {
            OnChanged(EventArgs.Empty);
        }
        #endregion
    }
}
