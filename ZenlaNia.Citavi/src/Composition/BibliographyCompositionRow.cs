/*
 * Holds one row of a bibliography composition: a reference property descriptor plus its visibility
 * and a TruncateAfter count. Rows are built by the internal constructors, by Clone or by LoadXml,
 * and written back by SaveXml or by Json.NET through the annotated fields and the private
 * PropertyId. Setting TruncateAfter or Visible to a different value raises PropertyChanged,
 * carrying the old value and a BibliographyCompositionRowPropertyDescriptor that names the changed
 * setting.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System;
using System.Xml;

using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class BibliographyCompositionRow : INotifyPropertyChanged<BibliographyCompositionRow>
	{
		[field: NonSerialized]
		public event PropertyChangedEventHandler<BibliographyCompositionRow> PropertyChanged;
		/// <summary>
		/// The event is raised only when a handler is attached, and the call goes through
		/// Environment.SendEvent rather than invoking the handlers inline.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs<BibliographyCompositionRow> e)
		{
			if (PropertyChanged != null)
				Environment.SendEvent(d =>
				{
					PropertyChanged(this, e);
				});
		}

		private ReferencePropertyDescriptor _property;
		[JsonProperty(PropertyName = "TruncateAfter")]
		private int _truncateAfter;
		[JsonProperty(PropertyName = "Visible")]
		private bool _visible = true;

		internal BibliographyCompositionRow(BibliographyComposition composition, ReferencePropertyDescriptor property, bool visible) : this()
		{
			BibliographyComposition = composition;
			_property = property;
			_visible = visible;
		}

		internal BibliographyCompositionRow(BibliographyComposition composition, ReferencePropertyDescriptor property, bool visible, int truncateAfter) : this(composition, property, visible)
		{
			_truncateAfter = truncateAfter;
		}

		internal BibliographyCompositionRow()
		{
		}

		[JsonIgnore]
		public BibliographyComposition BibliographyComposition { get; internal set; }
		[JsonIgnore]
		public ReferencePropertyDescriptor Property => _property;
		/// <summary>
		/// Json.NET stores the descriptor as its id and rebuilds the descriptor from the id on
		/// read; a row without a property writes ReferencePropertyId.None.
		/// </summary>
		[JsonProperty]
		private ReferencePropertyId PropertyId
		{
			get => _property?.PropertyId ?? ReferencePropertyId.None;
			set => _property = ReferencePropertyDescriptor.GetPropertyDescriptor(value);
		}
		[JsonIgnore]
		public int TruncateAfter
		{
			get => _truncateAfter;
			set
			{
				// Assigning the current value returns here, so no event fires for a no-op
				// assignment; the previous value is kept in o for the event args.
				if (value == _truncateAfter)
					return;
				var o = _truncateAfter;
				_truncateAfter = value;
				OnPropertyChanged(new PropertyChangedEventArgs<BibliographyCompositionRow>(BibliographyCompositionRowPropertyDescriptor.TruncateAfter, o));
			}
		}
		[JsonIgnore]
		public bool Visible
		{
			get => _visible;
			set
			{
				if (value == _visible)
					return;
				var o = _visible;
				_visible = value;
				OnPropertyChanged(new PropertyChangedEventArgs<BibliographyCompositionRow>(BibliographyCompositionRowPropertyDescriptor.Visible, o));
			}
		}

		/// <summary>
		/// The copy shares the same descriptor instance and is attached to the given composition;
		/// handlers on this row's PropertyChanged are not carried over.
		/// </summary>
		internal BibliographyCompositionRow Clone(BibliographyComposition composition)
		{
			return new BibliographyCompositionRow(composition, Property, Visible, TruncateAfter);
		}
		internal void LoadXml(BibliographyComposition composition, XmlReader r, Version version)
		{
			BibliographyComposition = composition;

			// Elements may come in any order, and a repeated element overwrites the earlier value.
			// The ReadElementContentAs calls already move past their element, so only non-element
			// nodes and unknown elements need the extra Read.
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
						_property = ReferencePropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
						break;
					case "TruncateAfter":
						_truncateAfter = r.ReadElementContentAsInt();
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
		internal void SaveXml(XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);
			w.WriteElementString("Property", Property.ToString());
			// The value is written in lowercase, as true or false, which is the form
			// ReadElementContentAsBoolean accepts on load.
			w.WriteElementString("Visible", _visible.ToString().ToLowerInvariant());
			w.WriteElementString("TruncateAfter", _truncateAfter.ToString());
			w.WriteEndElement();
		}
	}
}
