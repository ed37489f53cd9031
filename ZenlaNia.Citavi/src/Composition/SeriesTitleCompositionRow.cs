/*
 * Pairs one series-title property descriptor with a visibility flag and is the unit that
 * SeriesTitleComposition stores, clones and persists. Changing Visible raises PropertyChanged with
 * the old value, identified by the SeriesTitleCompositionRowPropertyDescriptor.Visible descriptor.
 * LoadXml and SaveXml read and write the Property and Visible child elements. For JSON, the
 * descriptor is persisted only through its PropertyId and the flag through the field named
 * "Visible".
 */
using System;
using System.Xml;
using System.ComponentModel;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
    [Serializable]
    public class SeriesTitleCompositionRow : INotifyPropertyChanged<SeriesTitleCompositionRow>
    {
        #region Private fields

        /// <summary>
        /// Left null by the parameterless constructor until LoadXml or the PropertyId setter
        /// assigns it.
        /// </summary>
        SeriesTitlePropertyDescriptor _property;
        /// <remarks>
        /// By default JsonConvert.DeserializeObject uses the default (non-parmaterized)
        /// constructor, so the initialized properties need a value in that case.
        /// </remarks>
        [JsonProperty(PropertyName = "Visible")]
        bool _visible = true;
        #endregion

        #region Events

        [field: NonSerialized]
        public event PropertyChangedEventHandler<SeriesTitleCompositionRow> PropertyChanged;

        /// <summary>
        /// PropertyChanged is forwarded through Environment.SendEvent only when at least one
        /// handler is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs<SeriesTitleCompositionRow> e)
        {
            if (this.PropertyChanged != null)
                Environment.SendEvent(d => PropertyChanged(this, e));
        }
        #endregion

        #region Ctor

        internal SeriesTitleCompositionRow(SeriesTitlePropertyDescriptor property, bool visible)
        {
            _property = property;
            _visible = visible;
        }

        /// <remarks>
        /// Should only be called by internal classes!
        /// </remarks>
        internal SeriesTitleCompositionRow()
        {

        }
        #endregion

        #region Public  Properties
        [JsonIgnore]
        public SeriesTitlePropertyDescriptor Property { get { return _property; } }

        /// <summary>
        /// JSON reads and writes this private member instead of Property; the setter looks the
        /// descriptor up by id, so a deserialized row refers to whatever GetPropertyDescriptor
        /// returns.
        /// </summary>
        [JsonProperty]
        SeriesTitlePropertyId PropertyId { get { return _property.PropertyId; } set { _property = SeriesTitlePropertyDescriptor.GetPropertyDescriptor(value); } }

        [JsonIgnore]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Equal values return early, so handlers hear only about real changes.
                if (value == _visible)
                    return;

                var oldValue = _visible;
                _visible = value;
                OnPropertyChanged(new PropertyChangedEventArgs<SeriesTitleCompositionRow>(SeriesTitleCompositionRowPropertyDescriptor.Visible, oldValue));
            }
        }
        #endregion

        #region Public methods
        internal SeriesTitleCompositionRow Clone()
        {
            // Used by SeriesTitleComposition.Clone; the new row shares the descriptor and starts
            // without subscribers.
            return new SeriesTitleCompositionRow(Property, Visible);
        }

        /// <remarks>
        /// Will be called by SeriesTitleComposition.LoadXml, so keep in sync.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void LoadXml(XmlReader r, Version version)
        {
            // There is no initial Read here, because the reader passed in by
            // SeriesTitleComposition.LoadXml is a fresh subtree reader; on the first pass its
            // unmatched starting node falls through to Read, which moves onto the Row element.
            while (!r.EOF)
            {
                if (r.NodeType == XmlNodeType.Element)
                    switch (r.Name)
                    {
                        case "Property":
                            // The text must match what Property.ToString writes in SaveXml.
                            this._property = SeriesTitlePropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
                            // Reading the content has already moved the reader beyond this
                            // element, so continue avoids a second Read that could skip Visible.
                            continue;
                        case "Visible":
                            this._visible = r.ReadElementContentAsBoolean();
                            continue;
                    }
                r.Read();
            }
        }

        /// <remarks>
        /// Will be called by SeriesTitleComposition.SaveXml, so keep in sync.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SaveXml(XmlWriterSafe w, string localName)
        {
            w.WriteStartElement(localName);
            w.WriteElementString("Property", this.Property.ToString());
            // Written in lower case because ReadElementContentAsBoolean does not accept "True" or
            // "False".
            w.WriteElementString("Visible", this._visible.ToString().ToLowerInvariant());
            w.WriteEndElement();
        }
        #endregion
    }
}
