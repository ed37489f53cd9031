/*
 * Represents one row of a keyword composition: which keyword property it stands for and whether
 * that property is shown. Changing Visible raises PropertyChanged, carrying the old value, through
 * Environment.SendEvent. JSON stores PropertyId and the _visible field, while XML uses the
 * Property and Visible elements written by SaveXml and read by LoadXml.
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
	public class KeywordCompositionRow : INotifyPropertyChanged<KeywordCompositionRow>
	{
		#region Fields
		KeywordPropertyDescriptor _property;
		/// <summary>
		/// Defaults to true, so a row built with the parameterless constructor from XML that lacks
		/// a Visible element stays visible.
		/// </summary>
		[JsonProperty(PropertyName = "Visible")]
		bool _visible = true;
		#endregion

		#region Events

		[field: NonSerialized]
		public event PropertyChangedEventHandler<KeywordCompositionRow> PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event
		/// </summary>
		/// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs<KeywordCompositionRow> e)
		{
			if (PropertyChanged != null)
				Environment.SendEvent(d => { PropertyChanged(this, e); });
		}

		#endregion

		#region Constructors

		internal KeywordCompositionRow(KeywordPropertyDescriptor property, bool visible)
		{
			this._property = property;
			this._visible = visible;
		}

		internal KeywordCompositionRow() { }

		#endregion

		#region Properties

		[JsonIgnore]
		public KeywordPropertyDescriptor Property
		{
			get { return this._property; }
			private set { this._property = value; }
		}

		/// <summary>
		/// JSON carries the id rather than the descriptor object; the setter maps it back through
		/// GetPropertyDescriptor.
		/// </summary>
		[JsonProperty]
		KeywordPropertyId PropertyId
		{
			get { return _property.PropertyId; }
			set { _property = KeywordPropertyDescriptor.GetPropertyDescriptor(value); }
		}

		[JsonIgnore]
		public bool Visible
		{
			get
			{
				return this._visible;
			}
			set
			{
				// Assigning the current value returns early, so no event is raised.
				if (value == this._visible)
					return;
				bool oldValue = this._visible;
				this._visible = value;
				this.OnPropertyChanged(new PropertyChangedEventArgs<KeywordCompositionRow>(KeywordCompositionRowPropertyDescriptor.Visible, oldValue));
			}
		}

		#endregion

		#region Public Methods

		internal KeywordCompositionRow Clone()
		{
			return new KeywordCompositionRow(Property, Visible);
		}

		#endregion

		#region Internal Methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void LoadXml(XmlReader r, Version version)
		{
			// The first Read moves onto the Row element. The ReadElementContentAs calls consume
			// their whole element, so they need no extra Read, while every other node is stepped
			// over one at a time until the subtree reaches EOF.
			r.Read();
			while (!r.EOF)
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					switch (r.Name)
					{
						case "Property":
							this._property = KeywordPropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
							break;
						case "Visible":
							this._visible = r.ReadElementContentAsBoolean();
							break;
						default:
							r.Read();
							break;
					}
				}
				else
					r.Read();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void SaveXml(XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);
			// Property is written with its ToString, which LoadXml hands back to
			// GetPropertyDescriptor.
			w.WriteElementString("Property", Property.ToString());
			// Lowercased so the value is written as the XML boolean text "true" or "false" that
			// ReadElementContentAsBoolean reads back.
			w.WriteElementString("Visible", this._visible.ToString().ToLowerInvariant());
			w.WriteEndElement();
		}

		#endregion
	}
}
