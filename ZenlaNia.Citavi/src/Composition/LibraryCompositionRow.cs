/*
 * A single row in a library composition, pairing a library property with a visibility flag.
 * Changes to Visible raise PropertyChanged through Environment.SendEvent, carrying the old value.
 * Rows persist through XML via LoadXml and SaveXml, and through JSON via the private PropertyId
 * and the "Visible" field.
 */
using Newtonsoft.Json;
using System;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class LibraryCompositionRow : Collections.INotifyPropertyChanged<LibraryCompositionRow>
	{
		#region Events

		[field: NonSerialized]
		public event Collections.PropertyChangedEventHandler<LibraryCompositionRow> PropertyChanged;

		protected virtual void OnPropertyChanged(Collections.PropertyChangedEventArgs<LibraryCompositionRow> e)
		{
			if (PropertyChanged is not null)
			{
				Environment.SendEvent(d => PropertyChanged(this, e));
			}
		}

		#endregion

		#region Constructors

		internal LibraryCompositionRow(Metadata.LibraryPropertyDescriptor property, bool visible)
		{
			this._property = property;
			this._visible = visible;
		}

		internal LibraryCompositionRow()
		{
		}

		#endregion

		#region Properties

		Metadata.LibraryPropertyDescriptor _property;
		[JsonIgnore]
		public Metadata.LibraryPropertyDescriptor Property
		{
			get => _property;
		}

		/// <summary>
		/// For JSON, the descriptor is stored as its enum id and resolved back through
		/// GetPropertyDescriptor when set.
		/// </summary>
		[JsonProperty]
		Metadata.LibraryPropertyId PropertyId
		{
			get => _property.PropertyId;
			set => _property = Metadata.LibraryPropertyDescriptor.GetPropertyDescriptor(value);
		}

		[JsonProperty("Visible")]
		bool _visible = true;
		[JsonIgnore]
		public bool Visible
		{
			get => _visible;
			set
			{
				// Assigning the current value raises no event.
				if (value == _visible)
				{
					return;
				}
				var oldValue = _visible;
				_visible = value;
				OnPropertyChanged(new Collections.PropertyChangedEventArgs<LibraryCompositionRow>(LibraryCompositionRowPropertyDescriptor.Visible, oldValue));
			}
		}

		#endregion

		#region Methods



		internal LibraryCompositionRow Clone()
		{
			// Copies only property and visibility, not event subscribers.
			return new LibraryCompositionRow(Property, Visible);
		}

		internal void LoadXml(System.Xml.XmlReader r, Version version)
		{
			var more = r.Read();
			while (more)
			{
				if (r.NodeType == System.Xml.XmlNodeType.Element)
				{

					switch (r.Name)
					{

						case "Property":
							// ReadElementContent moves the reader past the element, so continue
							// skips the Read at the bottom, which would otherwise skip the next
							// sibling. Unknown elements are passed over.
							_property = Metadata.LibraryPropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
							more = !r.EOF;
							continue;
						case "Visible":
							_visible = r.ReadElementContentAsBoolean();
							more = !r.EOF;
							continue;
					}
				}
				more = r.Read();
			}
		}

		internal void SaveXml(System.Xml.XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);
			w.WriteElementString("Property", Property.ToString());
			// Lowercase "true" or "false" is the XML boolean form that ReadElementContentAsBoolean
			// reads back.
			w.WriteElementString("Visible", _visible.ToString().ToLowerInvariant());
			w.WriteEndElement();
		}

		#endregion
	}
}
