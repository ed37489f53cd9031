/*
 * One entry of a person composition: the person property it stands for and whether that property
 * is shown. It persists through Json.NET, through XML with LoadXml and SaveXml, and through binary
 * serialization, and it reports visibility changes through PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
    /// <summary>
    /// Provides information about a <see cref="Person"/> composition row.
    /// </summary>
    [Serializable]
    public class PersonCompositionRow : INotifyPropertyChanged<PersonCompositionRow>
    {

        /// <summary>
        /// Not serialized, so deserialized rows start with no listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler<PersonCompositionRow> PropertyChanged;

        /// <summary>
        /// Dispatched through Environment.SendEvent, not invoked directly.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs<PersonCompositionRow> e)
        {
            if (PropertyChanged != null)
                Environment.SendEvent(d => PropertyChanged(this, e));
        }

        /// <summary>
        /// Defaults to visible, so a row loaded without a Visible element is shown.
        /// </summary>
        [JsonProperty("Visible")]
        bool _visible = true;

        /// <summary>
        /// Stays null after the parameterless constructor until LoadXml or the JSON PropertyId
        /// setter fills it.
        /// </summary>
        PersonPropertyDescriptor _property;

        #region Constructors

        internal PersonCompositionRow(PersonPropertyDescriptor property, bool visible)
        {
            _property = property;
            _visible = visible;
        }

        internal PersonCompositionRow()
        {
            
        }
        #endregion

        #region Properties

        [JsonIgnore]
        public PersonPropertyDescriptor Property => _property;

        /// <summary>
        /// Private and JSON-only: the descriptor is stored as its id and looked up again when read
        /// back.
        /// </summary>
        [JsonProperty]
        PersonPropertyId PropertyId
        {
            get => _property.PropertyId;
            set => _property = PersonPropertyDescriptor.GetPropertyDescriptor(value);
        }

        [JsonIgnore]
        public bool Visible
        {
            get => _visible;
            // Assigning the current value does nothing and raises no event; otherwise
            // PropertyChanged carries the Visible descriptor and the previous value.
            set
            {
                if (value == _visible)
                    return;

                bool oldValue = _visible;

                _visible = value;

                OnPropertyChanged(new PropertyChangedEventArgs<PersonCompositionRow>(PersonCompositionRowPropertyDescriptor.Visible, oldValue));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The new row shares the same descriptor object and copies visibility; listeners are not
        /// copied.
        /// </summary>
        internal PersonCompositionRow Clone()
        {
            var r = new PersonCompositionRow(Property, Visible);

            return r;
        }
		
		/// <summary>
		/// Expects a reader over one Row element. ReadElementContentAs calls move past the element
		/// they read, so those branches continue without another Read, while any other node is
		/// stepped over with Read. A Visible value that is not an XML boolean throws, which the
		/// composition's LoadXml catches.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void LoadXml(XmlReader r, Version version)
		{
			r.Read();
			while (!r.EOF)
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					switch (r.Name)
					{
						case "Property":
                            _property = PersonPropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
                            continue;
                        case "Visible":
                            _visible = r.ReadElementContentAsBoolean();
                            continue;
                    }
				}
				r.Read();
			}
		}

        /// <summary>
        /// Visible is lowercased because bool.ToString gives "True" or "False", while the XML
        /// boolean reader used by LoadXml accepts only lowercase true or false, or 1 or 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SaveXml(XmlWriterSafe w, string localName)
        {
            w.WriteStartElement(localName);

            w.WriteElementString("Property", Property.ToString());
            w.WriteElementString("Visible", _visible.ToString().ToLowerInvariant());          
            
            w.WriteEndElement();
        }
		#endregion
	}
}
