/*
 * One entry of a publisher composition: the publisher property it refers to and whether that
 * property is shown. It is persisted through Json.NET, through XML via LoadXml and SaveXml, and
 * through binary serialization, and it raises PropertyChanged when its visibility changes.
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
    /// Provides information about a <see cref="Publisher"/> composition row.
    /// </summary>
    [Serializable]
    public class PublisherCompositionRow : INotifyPropertyChanged<PublisherCompositionRow>
    {

        /// <summary>
        /// Not serialized, so deserialized rows have no listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler<PublisherCompositionRow> PropertyChanged;

        /// <summary>
        /// Raised through Environment.SendEvent instead of being invoked directly.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs<PublisherCompositionRow> e)
        {
            if (PropertyChanged != null)
                Environment.SendEvent(d => PropertyChanged(this, e));
        }

        /// <summary>
        /// Starts as visible, which is what a row keeps when its XML has no Visible element.
        /// </summary>
        [JsonProperty("Visible")]
        bool _visible = true;

        /// <summary>
        /// Null after the parameterless constructor until LoadXml or the JSON PropertyId setter
        /// sets it.
        /// </summary>
        PublisherPropertyDescriptor _property;

        #region Constructors

        internal PublisherCompositionRow(PublisherPropertyDescriptor property, bool visible)
        {
            _property = property;
            _visible = visible;
        }

        internal PublisherCompositionRow()
        {
            
        }
        #endregion

        #region Properties

        [JsonIgnore]
        public PublisherPropertyDescriptor Property => _property;

        /// <summary>
        /// Private, for JSON only: the descriptor is written as its id and resolved back to a
        /// descriptor on read.
        /// </summary>
        [JsonProperty]
        PublisherPropertyId PropertyId
        {
            get => _property.PropertyId;
            set => _property = PublisherPropertyDescriptor.GetPropertyDescriptor(value);
        }

        [JsonIgnore]
        public bool Visible
        {
            // Setting the same value does nothing; a real change raises PropertyChanged with the
            // Visible descriptor and the previous value.
            get => _visible;
            set
            {
                if (value == _visible)
                    return;

                bool oldValue = _visible;

                _visible = value;

                OnPropertyChanged(new PropertyChangedEventArgs<PublisherCompositionRow>(PublisherCompositionRowPropertyDescriptor.Visible, oldValue));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The copy refers to the same descriptor object and takes over visibility, but not
        /// listeners.
        /// </summary>
        internal PublisherCompositionRow Clone()
        {
            var r = new PublisherCompositionRow(Property, Visible);

            return r;
        }
		
		/// <summary>
		/// Reads one Row element. ReadElementContentAs calls already advance past the element,
		/// hence continue instead of Read in those branches; every other node is skipped with Read.
		/// A Visible value that is not an XML boolean throws, which the composition's LoadXml
		/// catches.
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
                            _property = PublisherPropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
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
        /// bool.ToString yields "True" or "False"; lowercasing produces the form the XML boolean
        /// reader in LoadXml accepts, alongside 1 and 0.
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
