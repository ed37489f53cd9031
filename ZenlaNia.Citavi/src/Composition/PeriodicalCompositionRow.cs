/*
 * Holds one row of a periodical composition, pairing a property descriptor with a visibility flag.
 * Changing Visible raises PropertyChanged with the previous value. The row round-trips through XML
 * via LoadXml and SaveXml, which the owning composition calls once per row element. It also
 * round-trips through JSON, where the descriptor is stored as its PropertyId and the flag under
 * the name "Visible". The parameterless constructor leaves the descriptor unset until LoadXml or
 * the JSON PropertyId setter fills it.
 */
using Newtonsoft.Json;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System;
using System.ComponentModel;
using System.Xml;

namespace ZenlaNia.Citavi.Composition
{
    [Serializable]
    public class PeriodicalCompositionRow : INotifyPropertyChanged<PeriodicalCompositionRow>
    {
        #region Private fields

        PeriodicalPropertyDescriptor _property;        
        /// <remarks>
        /// By default JsonConvert.DeserializeObject uses the default (non-parmaterized)
        /// constructor, so the initialized properties need a value in that case.
        /// </remarks>
        [JsonProperty(PropertyName = "Visible")]
        bool _visible = true;
        #endregion

        #region Events

        [field: NonSerialized]
        public event PropertyChangedEventHandler<PeriodicalCompositionRow> PropertyChanged;

        /// <summary>
        /// Nothing is raised when no handler is attached; otherwise the call to the handlers is
        /// passed to Environment.SendEvent rather than invoked directly.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs<PeriodicalCompositionRow> e)
        {
            if (this.PropertyChanged != null)
                Environment.SendEvent(d => PropertyChanged(this, e));
        }
        #endregion

        #region Ctor

        internal PeriodicalCompositionRow(PeriodicalPropertyDescriptor property, bool visible)
        {
            _property = property;
            _visible = visible;
        }

        /// <remarks>
        /// Should only be called by internal classes!
        /// </remarks>
        internal PeriodicalCompositionRow()
        {

        }
        #endregion

        #region Public  Properties
        [JsonIgnore]
        public PeriodicalPropertyDescriptor Property { get { return _property; } }

        /// <summary>
        /// Private but serialized, so JSON stores the descriptor as its id; on reading, the setter
        /// resolves the id back to a descriptor through GetPropertyDescriptor.
        /// </summary>
        [JsonProperty]
        PeriodicalPropertyId PropertyId { get { return _property.PropertyId; } set { _property = PeriodicalPropertyDescriptor.GetPropertyDescriptor(value); } }

        [JsonIgnore]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Setting the current value again returns here without raising PropertyChanged.
                if (value == _visible)
                    return;

                var oldValue = _visible;
                _visible = value;
                // The event args carry the old value; for example, switching from true to false
                // reports oldValue true.
                OnPropertyChanged(new PropertyChangedEventArgs<PeriodicalCompositionRow>(PeriodicalCompositionRowPropertyDescriptor.Visible, oldValue));
            }
        }
        #endregion

        #region Public methods
        internal PeriodicalCompositionRow Clone()
        {
            // The copy reuses the same descriptor reference and duplicates only the flag, and it
            // starts with no handlers attached.
            return new PeriodicalCompositionRow(Property, Visible);
        }

        /// <remarks>
        /// Will be called by PeriodicalComposition.LoadXml, so keep in sync.
        /// </remarks>
        internal void LoadXml(XmlReader r, Version version)
        {
            // Moves off the starting position before the loop; elements other than Property and
            // Visible are stepped over one node at a time until the reader reaches EOF.
            r.Read();
            while (!r.EOF)
            {
                if (r.NodeType == XmlNodeType.Element)
                    switch (r.Name)
                    {
                        case "Property":
                            this._property = PeriodicalPropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
                            // ReadElementContentAsString already advances past the end tag, so
                            // continue skips the extra Read that would otherwise jump over the
                            // following sibling.
                            continue;
                        case "Visible":
                            this._visible = r.ReadElementContentAsBoolean();
                            continue;
                    }
                r.Read();
            }
        }

        /// <remarks>
        /// Will be called by PeriodicalComposition.Save, so keep in sync.
        /// </remarks>
        internal void SaveXml(XmlWriterSafe w, string localName)
        {
            w.WriteStartElement(localName);
            w.WriteElementString("Property", Property.ToString());
            // bool.ToString yields "True" or "False"; lower-casing gives the "true" or "false"
            // form that ReadElementContentAsBoolean accepts in LoadXml.
            w.WriteElementString("Visible", this._visible.ToString().ToLowerInvariant());
            w.WriteEndElement();
        }
        #endregion
    }
}
