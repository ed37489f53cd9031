/*
 * Pairs one group property with a visibility flag. Setting Visible raises PropertyChanged only on
 * an actual change, passing the old value. JSON stores the row through the private PropertyId and
 * the field named Visible, and XML through Property and Visible child elements.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System;
using System.ComponentModel;
using System.Xml;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class GroupCompositionRow : INotifyPropertyChanged<GroupCompositionRow>
	{
		private GroupPropertyDescriptor _property;

		[field: NonSerialized()]
		public event PropertyChangedEventHandler<GroupCompositionRow> PropertyChanged;

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs<GroupCompositionRow> e)
		{
			if (PropertyChanged != null)
				Environment.SendEvent((d) => { PropertyChanged(this, e); });
		}

		internal GroupCompositionRow(GroupPropertyDescriptor property, bool visible)
		{
			_property = property;
			_visible = visible;
		}

		internal GroupCompositionRow()
		{
		}

		[JsonIgnore]
		public GroupPropertyDescriptor Property { get => _property; private set => _property = value; }

		[JsonProperty]
		private GroupPropertyId PropertyId
		{
			get => _property.PropertyId;
			// Setting the id replaces the descriptor with the one GetPropertyDescriptor returns
			// for that id.
			set => _property = GroupPropertyDescriptor.GetPropertyDescriptor(value);
		}

		[JsonIgnore]
		public bool Visible
		{
			get => _visible;
			set
			{
				// Assigning the current value raises no event.
				if (value == _visible)
					return;
				var oldValue = _visible;
				_visible = value;
				OnPropertyChanged(new PropertyChangedEventArgs<GroupCompositionRow>(GroupCompositionRowPropertyDescriptor.Visible, oldValue));
			}
		}

		[JsonProperty("Visible")]
		private bool _visible = true;

		internal GroupCompositionRow Clone() => new GroupCompositionRow(Property, Visible);

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void LoadXml(XmlReader r, Version version)
		{
			// The first Read moves the fresh subtree reader onto the Row element itself.
			r.Read();
			while (!r.EOF)
			{
				if (r.NodeType != XmlNodeType.Element)
				{
					r.Read();
					continue;
				}

				switch (r.Name)
				{
					case "Property":
						// ReadElementContentAs methods consume the whole element, so these cases
						// need no extra Read; any other node is passed over one Read at a time.
						_property = GroupPropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
						break;
					case "Visible":
						_visible = r.ReadElementContentAsBoolean();
						break;
					default:
						r.Read();
						break;
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void SaveXml(XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);
			w.WriteElementString("Property", Property.ToString());
			// Lowercase text matches the xs:boolean form that ReadElementContentAsBoolean parses
			// on load.
			w.WriteElementString("Visible", _visible.ToString().ToLowerInvariant());
			w.WriteEndElement();
		}
	}
}
