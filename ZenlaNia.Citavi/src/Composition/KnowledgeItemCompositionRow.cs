/*
 * Describes one row of a composition: the knowledge item property it shows, whether it is visible,
 * and a truncation value. The TruncateAfter and Visible setters raise PropertyChanged with the
 * previous value, and only when the value actually changes. A row can be stored as XML through
 * LoadXml and SaveXml or as JSON, where the property travels as its id rather than as the
 * descriptor.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class KnowledgeItemCompositionRow : INotifyPropertyChanged<KnowledgeItemCompositionRow>
	{
		#region Fields
		private KnowledgeItemPropertyDescriptor _property;
		[JsonProperty(PropertyName = "TruncateAfter")] private int _truncateAfter;
		[JsonProperty(PropertyName = "Visible")] private bool _visible = true;

		#endregion

		#region Events

		[field: NonSerialized] public event PropertyChangedEventHandler<KnowledgeItemCompositionRow> PropertyChanged;
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs<KnowledgeItemCompositionRow> e)
		{
			PropertyChanged?.RaiseOnUIThread(this, e);
		}

		#endregion

		#region Constructors
		internal KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor property, bool visible)
		{
			_property = property;
			_visible = visible;
		}

		internal KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor property, bool visible, int truncateAfter)
		{
			_property = property;
			_truncateAfter = truncateAfter;
			_visible = visible;
		}

		/// <summary>
		/// Used before LoadXml fills the fields. Until then the property is null, Visible is true
		/// and TruncateAfter is 0.
		/// </summary>
		internal KnowledgeItemCompositionRow()
		{
		}
		#endregion

		#region Properties

		[JsonIgnore] public KnowledgeItemPropertyDescriptor Property => _property;

		/// <summary>
		/// JSON stores only the property id. On reading, the id is resolved back to the shared
		/// descriptor through GetPropertyDescriptor.
		/// </summary>
		[JsonProperty] private KnowledgeItemPropertyId PropertyId
		{
			get => _property.PropertyId;
			set => _property = KnowledgeItemPropertyDescriptor.GetPropertyDescriptor(value);
		}

		[JsonIgnore]
		public int TruncateAfter
		{
			get { return _truncateAfter; }
			set
			{
				if(value == _truncateAfter) return;
				// The old value goes into the event args so handlers can see what changed.
				var oldValue = _truncateAfter;
				_truncateAfter = value;
				OnPropertyChanged(new PropertyChangedEventArgs<KnowledgeItemCompositionRow>(KnowledgeItemCompositionRowPropertyDescriptor.TruncateAfter, oldValue));
			}
		}

		[JsonIgnore]
		public bool Visible
		{
			get { return _visible; }
			set
			{
				if(value == _visible) return;
				var oldValue = _visible;
				_visible = value;
				OnPropertyChanged(new PropertyChangedEventArgs<KnowledgeItemCompositionRow>(KnowledgeItemCompositionRowPropertyDescriptor.Visible, oldValue));
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// The composition argument is not used. The copy carries only the property, visibility and
		/// truncation value and has no event subscribers.
		/// </summary>
		internal KnowledgeItemCompositionRow Clone(KnowledgeItemComposition composition) => new KnowledgeItemCompositionRow(Property, Visible, TruncateAfter);

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void LoadXml(XmlReader r, Version version)
		{
			// Uses the same loop pattern as the composition loader: element reads advance the
			// reader themselves and continue, and anything else is skipped by a single Read.
			r.Read();
			while(!r.EOF)
			{
				if(r.NodeType == XmlNodeType.Element)
				{
					switch(r.Name)
					{
						case "Property":
							// Relies on GetPropertyDescriptor accepting the same string that
							// SaveXml writes with Property.ToString().
							_property = KnowledgeItemPropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
							continue;
						case "TruncateAfter":
							_truncateAfter = r.ReadElementContentAsInt();
							continue;
						case "Visible":
							_visible = r.ReadElementContentAsBoolean();
							continue;
					}
				}
				r.Read();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void SaveXml(XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);
			w.WriteElementString("Property", Property.ToString());
			// Lowercased so ReadElementContentAsBoolean can parse the value on load.
			w.WriteElementString("Visible", _visible.ToString().ToLowerInvariant());
			w.WriteElementString("TruncateAfter", _truncateAfter.ToString());
			w.WriteEndElement();
		}
		#endregion
	}
}
