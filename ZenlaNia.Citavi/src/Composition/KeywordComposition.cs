/*
 * Keeps an ordered, observable list of four keyword rows (full name, notes, knowledge items,
 * references), each with a visibility flag, and raises Changed whenever that list reports a
 * change. Rows come from Reset for a new composition, from XML through LoadXml, from JSON through
 * the rows constructor, or from Clone. Each path fills the list through the internal add and
 * insert methods and only afterwards attaches _rows_CollectionChanged, so the handler is not wired
 * while the list is being built. BeginUpdate and EndUpdate nest a counter that holds back Changed
 * until the outermost EndUpdate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]

	#region public class KeywordComposition

	public class KeywordComposition
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="KeywordComposition"/> class.
		/// </summary>
		public KeywordComposition()
		{
			_rows = new KeywordCompositionRowCollection();

			Reset();
			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		/// <summary>
		/// Builds an empty composition without calling Reset, so Clone can fill it with copies of
		/// the source rows instead of the defaults.
		/// </summary>
		private KeywordComposition(bool clone)
		{
			_rows = new KeywordCompositionRowCollection();
			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		/// <summary>
		/// Takes the deserialized rows in their given order without running CheckCompleteness; a
		/// null rows argument throws at the foreach.
		/// </summary>
		[JsonConstructor]
		KeywordComposition(IEnumerable<KeywordCompositionRow> rows)
		{
			_rows = new KeywordCompositionRowCollection();
			foreach (var row in rows)
				_rows.AddItemInternal(row);
			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		#endregion

		#region Properties

		KeywordCompositionRowCollection _rows;
		public KeywordCompositionRowCollection Rows
		{
			get
			{
				if(_rows == null)
					this.Reset();
				return this._rows;
			}
		}

		#endregion

		#region Events

		[field: NonSerialized]
		public event EventHandler Changed;
		[NonSerialized]
		private bool _compositionChangedPending;
		[NonSerialized]
		private int _updateCounter;

		/// <summary>
		/// Raises the <see cref="Changed"/> event
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data</param>
		protected virtual void OnChanged(EventArgs e)
		{
			// While an update is open the change is only remembered, and EndUpdate raises it once
			// when the counter returns to zero; otherwise handlers run through
			// Environment.SendEvent.
			if (_updateCounter > 0)
				_compositionChangedPending = true;
			else if (Changed != null)
				Environment.SendEvent(d =>
				{
					Changed(this, e);
				});
		}

		#endregion

		#region Methods

		public void BeginUpdate()
		{
			_updateCounter++;
		}

		public KeywordComposition Clone()
		{
			var newComposition = new KeywordComposition(true);

			foreach (var row in _rows)
				newComposition._rows.AddItemInternal(row.Clone());
			return newComposition;
		}

		/// <summary>
		/// This guarantees that all rows are in the collection in the right order. If they are not, we add them
		/// </summary>
		private void CheckCompleteness()
		{
			// Missing rows are inserted at fixed positions and existing rows are not reordered.
			// Example: [FullName, References] gets Notes at 1, giving [FullName, Notes,
			// References], then KnowledgeItems at 2, giving [FullName, Notes, KnowledgeItems,
			// References]. Because the checks run in order, each index is at most the current
			// count.
			if (!_rows.Any(row => row.Property == KeywordPropertyDescriptor.FullName))
				_rows.InsertItemInternal(0, new(KeywordPropertyDescriptor.FullName, true));
			if (!_rows.Any(row => row.Property == KeywordPropertyDescriptor.Notes))
				_rows.InsertItemInternal(1, new(KeywordPropertyDescriptor.Notes, false));
			if (!_rows.Any(row => row.Property == KeywordPropertyDescriptor.KnowledgeItems))
				_rows.InsertItemInternal(2, new(KeywordPropertyDescriptor.KnowledgeItems, false));
			if (!_rows.Any(row => row.Property == KeywordPropertyDescriptor.References))
				_rows.InsertItemInternal(3, new(KeywordPropertyDescriptor.References, false));
		}

		public void EndUpdate()
		{
			// This guard keeps an unmatched EndUpdate from driving the counter below zero.
			if (_updateCounter > 0)
				_updateCounter--;

			if (_updateCounter == 0 && _compositionChangedPending)
			{
				_compositionChangedPending = false;
				// The pending flag is cleared first; with the counter at zero, OnChanged then
				// sends the event instead of deferring it again.
				OnChanged(EventArgs.Empty);
			}
		}

		public bool IsRowVisible(KeywordPropertyDescriptor property)
		{
			// A property with no row counts as hidden.
			return _rows.Any(row => row.Property == property && row.Visible == true);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void LoadXml(XmlReader r, Version version)
		{
			// Replaces the row collection with a new one; _rows_CollectionChanged is attached only
			// after loading, at the end.
			this._rows = new KeywordCompositionRowCollection();
			bool gotCorruptComposition = false;
			while (r.Read())
			{
				if (r.NodeType == XmlNodeType.Element && r.Name == "Rows")
				{
					using (XmlReader s = r.ReadSubtree())
					{
						while (s.ReadToFollowing("Row"))
						{
							using (XmlReader t = s.ReadSubtree())
							{
								try
								{
									// Each Row is parsed from its own subtree, so a row that
									// throws is logged and skipped without stopping the rest.
									var row = new KeywordCompositionRow();
									row.LoadXml(t, version);
									_rows.AddItemInternal(row);
								}
								catch (Exception ex)
								{
									Telemetry.TrackException(ex);
									gotCorruptComposition = true;
								}
							}
						}
						// Exactly four rows are taken as complete; any other count fills in the
						// missing defaults.
						if (_rows.Count != 4)
							this.CheckCompleteness();
					}
				}
			}

			// Also covers input with no Rows element, which leaves the list empty so all four
			// defaults are added.
			if (gotCorruptComposition || _rows.Count != 4)
				CheckCompleteness();

			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		public void Reset()
		{
			// Notifications are suspended while the list is cleared and refilled with the
			// defaults, where only FullName is visible, and then a single reset notification is
			// raised.
			_rows.SuspendNotification();
			_rows.ClearInternal();
			_rows.AddItemInternal(new(KeywordPropertyDescriptor.FullName, true));
			_rows.AddItemInternal(new(KeywordPropertyDescriptor.Notes, false));
			_rows.AddItemInternal(new(KeywordPropertyDescriptor.KnowledgeItems, false));
			_rows.AddItemInternal(new(KeywordPropertyDescriptor.References, false));
			_rows.ResumeNotification(false, false);
			_rows.RaiseReset();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Save(XmlWriterSafe w, string localName)
		{
			// Writes <localName><Rows><Row>…</Row>…</Rows></localName>, the shape LoadXml looks
			// for.
			w.WriteStartElement(localName);

			// Rows
			w.WriteStartElement("Rows");
			foreach (var row in _rows)
				row.SaveXml(w, "Row");
			w.WriteEndElement();

			w.WriteEndElement();
		}

		#endregion

		void _rows_CollectionChanged(object sender, CollectionChangedEventArgs<KeywordCompositionRow> e)
		{
			OnChanged(EventArgs.Empty);
		}
	}

	#endregion
}
