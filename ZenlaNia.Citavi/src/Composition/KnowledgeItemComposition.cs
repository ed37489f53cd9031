/*
 * Holds the settings that decide how knowledge items are composed: an ordered list of twelve rows,
 * each naming a property with its visibility and truncation, plus flags for page numbers, image
 * embedding and resampling, text format and reference handling. Property setters and row
 * collection changes all go through OnChanged. While BeginUpdate calls are open, OnChanged only
 * records a pending change, and EndUpdate raises a single Changed once the nesting count drops
 * back to zero. State is restored by LoadXml, the JSON constructor or binary deserialization.
 * Legacy reference handling values are mapped to current ones in the setter, in LoadXml and in
 * OnDeserialized, and CheckCompleteness fills in any rows missing after a load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Aspose.Words;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class KnowledgeItemComposition
	{
		#region Constants
		/// <summary>
		/// Equals the number of rows Reset adds. LoadXml compares the loaded count against it to
		/// decide whether CheckCompleteness must run.
		/// </summary>
		public const int RowCount = 12;
		#endregion

		#region Fields
		private bool _appendPageNumbersToReference;
		private bool _embedImage = true;
		/// <summary>
		/// These runtime-only values are set through internal properties. They are not serialized,
		/// not written by SaveXml and not copied by Clone, so a clone starts with them null.
		/// </summary>
		[NonSerialized] private List<AsposeWordsPlaceholderEntry> _asposeWordsPlaceholderEntries;
		[NonSerialized] private Style _coreStatementStyle;
		private KnowledgeItemCompositionRowCollection _rows;
		/// <summary>
		/// JSON reads and writes this field directly because the ReferenceHandling property is
		/// JsonIgnore, so JSON bypasses the setter's upgrade step and relies on the OnDeserialized
		/// callback instead.
		/// </summary>
		[JsonProperty(PropertyName = "ReferenceHandling")] private KnowledgeItemCompositionReferenceHandling _referenceHandling;
		private bool _resampleImage;
		[NonSerialized] private Style _subheadingStyle;
		private TextFormat _textFormat = TextFormat.Rtf;
		#endregion
		/// <summary>
		/// _updateCounter counts open BeginUpdate calls. _compositionChangedPending remembers that
		/// a change was suppressed while that count was above zero.
		/// </summary>
		[NonSerialized] private bool _compositionChangedPending;
		[NonSerialized] private int _updateCounter;
		#region Events
		[field: NonSerialized] public event EventHandler Changed;
		protected virtual void OnChanged(EventArgs e)
		{
			// Suppressed changes collapse into one event. For example, BeginUpdate, set EmbedImage
			// to false, set AppendPageNumbersToReference, then EndUpdate raises Changed exactly
			// once.
			if(_updateCounter > 0)
			{
				_compositionChangedPending = true;
				return;
			}

			Changed?.RaiseOnUIThread(this, e);
		}

		#endregion

		#region Constructors
		public KnowledgeItemComposition() : base()
		{
			_rows = new KnowledgeItemCompositionRowCollection();
			// Reset runs before the handler is attached, so the default rows raise no Changed on
			// construction.
			Reset();

			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		/// <summary>
		/// The bool only picks this overload. It starts with an empty row list so Clone can fill in
		/// copied rows without Reset's defaults.
		/// </summary>
		private KnowledgeItemComposition(bool clone)
		{
			_rows = new KnowledgeItemCompositionRowCollection();
			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="KnowledgeItemComposition"/> class from JSON.
		/// </summary>
		/// <param name="rows">The rows.</param>
		[JsonConstructor]
		private KnowledgeItemComposition(IEnumerable<KnowledgeItemCompositionRow> rows)
		{
			// Rows are added without notification and the handler is attached only afterwards, so
			// restoring from JSON raises no Changed. A null rows argument throws in the foreach.
			_rows = new KnowledgeItemCompositionRowCollection();

			foreach (var row in rows)
				_rows.AddItemInternal(row);

			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		#endregion

		#region Properties
		public bool AppendPageNumbersToReference
		{
			get { return _appendPageNumbersToReference; }
			set
			{
				if(value == _appendPageNumbersToReference) return;
				_appendPageNumbersToReference = value;

				OnChanged(EventArgs.Empty);
			}
		}
		internal List<AsposeWordsPlaceholderEntry> AsposeWordsPlaceholderEntries
		{
			get => _asposeWordsPlaceholderEntries;
			set => _asposeWordsPlaceholderEntries = value;
		}

		internal Style CoreStatementStyle
		{
			get => _coreStatementStyle;
			set => _coreStatementStyle = value;
		}

		/// <summary>
		/// Gets the collection of both visible and hidden rows.
		/// </summary>
		/// <value>The rows.</value>
		[JsonProperty] public KnowledgeItemCompositionRowCollection Rows
		{
			get
			{
				if(_rows == null)
					Reset();

				return _rows;
			}
		}

		[JsonIgnore]
		public KnowledgeItemCompositionReferenceHandling ReferenceHandling
		{
			get { return _referenceHandling; }
			set
			{
				// The value is mapped before the comparison. Assigning InsertPlaceholderAsFootnote
				// while FullFormatWithFootnotes is already set stores nothing new and raises no
				// event.
				value = UpgradeReferenceHandling(value);
				if(value == _referenceHandling) return;
				_referenceHandling = value;

				OnChanged(EventArgs.Empty);
			}
		}

		public bool EmbedImage
		{
			get { return _embedImage; }
			set
			{
				if(value == _embedImage) return;
				_embedImage = value;
				// Keeps the rule that ResampleImage can be true only while EmbedImage is true.
				// Turning embedding off clears resampling within the same single Changed.
				if(!value && _resampleImage) _resampleImage = false;

				OnChanged(EventArgs.Empty);
			}
		}

		public bool ResampleImage
		{
			get { return _resampleImage; }
			set
			{
				if(value == _resampleImage) return;
				// Enabling resampling while embedding is off is silently ignored. No state changes
				// and no event is raised.
				if(value && !_embedImage) return;
				_resampleImage = value;

				OnChanged(EventArgs.Empty);
			}
		}

		internal Style SubheadingStyle
		{
			get => _subheadingStyle;
			set => _subheadingStyle = value;
		}

		public TextFormat TextFormat
		{
			get { return _textFormat; }
			// Unlike the other setters this raises no Changed. SaveXml and LoadXml do not include
			// this value.
			set { _textFormat = value; }
		}
		#endregion

		#region Methods

		public void BeginUpdate()
		{
			// Calls nest. Every BeginUpdate needs a matching EndUpdate, or Changed stays
			// suppressed.
			++_updateCounter;
		}

		public KnowledgeItemComposition Clone()
		{
			var clone = new KnowledgeItemComposition(true);
			
			// Each row is copied and added without notification, so the clone raises no events
			// while being built.
			foreach (var row in _rows)
				clone._rows.AddItemInternal(row.Clone(clone));

			clone._appendPageNumbersToReference = _appendPageNumbersToReference;
			clone._embedImage = _embedImage;
			clone._resampleImage = _resampleImage;
			clone._textFormat = _textFormat;
			clone._referenceHandling = _referenceHandling;

			return clone;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CheckCompleteness()
		{
			// Each missing property is inserted at its position in Reset's order. Each index is
			// valid because every earlier property is present by then, so the list already has at
			// least that many rows. For example, starting from [Text], the steps give [PageRange,
			// CoreStatement, Address, ImageDescription, Text, …]. Rows that are already present
			// are neither moved nor removed, and duplicates are left in place.
			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.PageRange)) 
				_rows.InsertItemInternal(0, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.PageRange, visible: true));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.CoreStatement)) 
				_rows.InsertItemInternal(1, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.CoreStatement, visible: true));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.Address))
				_rows.InsertItemInternal(2, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Address, visible: true));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.ImageDescription))
				_rows.InsertItemInternal(3, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.ImageDescription, visible: false));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.Text)) 
				_rows.InsertItemInternal(4, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Text, visible: true));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.Reference))
				_rows.InsertItemInternal(5, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Reference, visible: false));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.Categories)) 
				_rows.InsertItemInternal(6, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Categories, visible: false));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.Groups))
				_rows.InsertItemInternal(7, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Groups, visible: false));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.Keywords))
				_rows.InsertItemInternal(8, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Keywords, visible: false));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.CreatedBy)) 
				_rows.InsertItemInternal(9, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.CreatedBy, visible: false));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.ModifiedBy)) 
				_rows.InsertItemInternal(10, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.ModifiedBy, visible: false));

			if(!_rows.Any(row => row.Property == KnowledgeItemPropertyDescriptor.StaticIds))
				_rows.InsertItemInternal(11, new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.StaticIds, visible: false));
		}

		public void EndUpdate()
		{
			// Extra EndUpdate calls cannot push the counter below zero. The pending event fires
			// only on the call that returns it to zero.
			if(_updateCounter > 0) --_updateCounter;
			if(_updateCounter == 0 && _compositionChangedPending)
			{
				_compositionChangedPending = false;
				OnChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns false when no row exists for the property as well as when its row is hidden.
		/// </summary>
		public bool IsRowVisible(KnowledgeItemPropertyDescriptor property) => _rows.Any(row => row.Property == property && row.Visible == true);

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void LoadXml(XmlReader r, Version version)
		{
			// A fresh collection replaces the current one. Its handler is attached only at the
			// end, so loading raises no Changed.
			_rows = new KnowledgeItemCompositionRowCollection();

			var loadFixedKnowledgeItemCompositions = false;

			// The ReadElementContentAs calls already move the reader past their element, so those
			// cases continue and skip the trailing Read. Unknown elements are stepped over by that
			// Read.
			r.Read();
			while(!r.EOF)
			{
				if(r.NodeType == XmlNodeType.Element)
				{
					switch(r.Name)
					{
						case "AppendPageNumbersToReference":
							_appendPageNumbersToReference = r.ReadElementContentAsBoolean();
							continue;
						case "EmbedImage":
							_embedImage = r.ReadElementContentAsBoolean();
							continue;
						case "ReferenceHandling":
							_referenceHandling = UpgradeReferenceHandling(r.ReadEnum<KnowledgeItemCompositionReferenceHandling>());
							continue;
						case "ResampleImage":
							_resampleImage = r.ReadElementContentAsBoolean();
							continue;
						case "Rows":
							// Each Row is parsed on its own subtree reader, so a row reader cannot
							// run past its element. A row that throws is reported to telemetry and
							// dropped, and it forces a completeness pass after the loop.
							using(var rowsReader = r.ReadSubtree())
							{
								while(rowsReader.ReadToFollowing("Row"))
								{
									using(var rowReader = rowsReader.ReadSubtree())
									{
										try
										{
											var row = new KnowledgeItemCompositionRow();
											row.LoadXml(rowReader, version);
											_rows.AddItemInternal(row);
										}
										catch(Exception ex)
										{
											Telemetry.TrackException(ex);
											loadFixedKnowledgeItemCompositions = true;
										}
									}
								}

								if(_rows.Count != RowCount)
									CheckCompleteness();
							}
							break;
					}
				}
				r.Read();
			}

			// This also covers input with no Rows element at all, where the count is zero and
			// CheckCompleteness builds all twelve default rows.
			if(loadFixedKnowledgeItemCompositions || _rows.Count != RowCount)
				CheckCompleteness();

			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Applies the legacy mapping to values restored by deserialization, which bypasses the
			// property setter.
			_referenceHandling = UpgradeReferenceHandling(_referenceHandling);
		}

		public void Reset()
		{
			// Notifications are suspended while the list is cleared and refilled in the fixed
			// default order. RaiseReset then sends one reset notification, which reaches OnChanged
			// once the handler is attached.
			_rows.SuspendNotification();
			_rows.ClearInternal();
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.PageRange, visible: true));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.CoreStatement, visible: true));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Address, visible: true));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.ImageDescription, visible: false));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Text, visible: true));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Reference, visible: false));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Categories, visible: false));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Groups, visible: false));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.Keywords, visible: false));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.CreatedBy, visible: false));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.ModifiedBy, visible: false));
			_rows.AddItemInternal(new KnowledgeItemCompositionRow(KnowledgeItemPropertyDescriptor.StaticIds, visible: false));
			_rows.ResumeNotification(false, false);
			_rows.RaiseReset();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SaveXml(XmlWriterSafe w, string localName)
		{
			// Rows are written before the flags. LoadXml matches elements by name, so this order
			// is not required for reading.
			w.WriteStartElement(localName);
			// Save rows
			w.WriteStartElement("Rows");
			foreach(var row in _rows)
				row.SaveXml(w, "Row");
			w.WriteEndElement();

			// Booleans are lowercased because ReadElementContentAsBoolean accepts the xs:boolean
			// forms "true" and "false", not "True".
			w.WriteElementString("AppendPageNumbersToReference", _appendPageNumbersToReference.ToString().ToLowerInvariant());
			w.WriteElementString("EmbedImage", _embedImage.ToString().ToLowerInvariant());
			// Written as the enum name. LoadXml reads it back with ReadEnum and upgrades it.
			w.WriteElementString("ReferenceHandling", _referenceHandling.ToString());
			w.WriteElementString("ResampleImage", _resampleImage.ToString().ToLowerInvariant());
			w.WriteEndElement();
		}

		private KnowledgeItemCompositionReferenceHandling UpgradeReferenceHandling(KnowledgeItemCompositionReferenceHandling handling)
		{
			// Maps each legacy placeholder value to its current equivalent. For example,
			// InsertPlaceholderInText becomes FullFormatWithInTextCitations. All other values pass
			// through unchanged.
			switch(handling)
			{
				case KnowledgeItemCompositionReferenceHandling.InsertPlaceholderAsFootnote:
					return KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes;
				case KnowledgeItemCompositionReferenceHandling.InsertPlaceholderAuto:
					return KnowledgeItemCompositionReferenceHandling.FullFormatAuto;
				case KnowledgeItemCompositionReferenceHandling.InsertPlaceholderInText:
					return KnowledgeItemCompositionReferenceHandling.FullFormatWithInTextCitations;
				case KnowledgeItemCompositionReferenceHandling.ReferencePlaceholder:
					return KnowledgeItemCompositionReferenceHandling.InsertShortTitle;
				default:
					return handling;
			}
		}

		private void _rows_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItemCompositionRow> e)
		{
			// Any add, insert, remove or reset on the row collection counts as a change to the
			// composition.
			OnChanged(EventArgs.Empty);
		}

		#endregion
	}
}
