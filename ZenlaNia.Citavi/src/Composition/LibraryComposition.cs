using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Composition
{
	/// <summary>
	/// Holds which library fields are shown: FullName, Notes and Locations, in that order. Changes
	/// to the rows raise Changed, and any changes made between BeginUpdate and EndUpdate are raised
	/// as a single event.
	/// </summary>
	[Serializable]
	public class LibraryComposition
	{
		#region Events

		[field: NonSerialized]
		public event EventHandler Changed;

		protected virtual void OnChanged(EventArgs e)
		{
			// While an update is open, the event is only marked as pending. EndUpdate raises it
			// once the counter is back at zero.
			if (_updateCounter > 0)
			{
				_compositionChangedPending = true;
			}
			else if (Changed != null)
			{
				Environment.SendEvent(d => Changed.Invoke(this, e));
			}
		}

		#endregion

		#region Constructors

		public LibraryComposition()
		{
			_rows = new LibraryCompositionRowCollection();
			// Reset runs before the handler is attached, so filling in the defaults raises no
			// Changed event.
			Reset();

			// Automatically call OnChanged when one of the Rows notifies that it changed in any way.
			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		/// <summary>
		/// Starts with empty rows so that Clone can add copies without defaults being filled in
		/// first. The parameter is used only to pick this overload.
		/// </summary>
		LibraryComposition(bool clone)
		{
			_rows = new LibraryCompositionRowCollection();

			// Automatically call OnChanged when one of the Rows notifies that it changed in any way.
			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		[Newtonsoft.Json.JsonConstructor]
		LibraryComposition(IEnumerable<LibraryCompositionRow> rows)
		{
			_rows = new LibraryCompositionRowCollection();
			foreach (var r in rows)
			{
				_rows.AddItemInternal(r);
			}

			// Automatically call OnChanged when one of the Rows notifies that it changed in any way.
			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		#endregion

		#region Properties

		LibraryCompositionRowCollection _rows;
		public LibraryCompositionRowCollection Rows
		{
			get
			{
				// _rows is assigned in every constructor. Reset dereferences _rows, so this branch
				// fails when reached with _rows null.
				if (_rows is null)
					Reset();
				return _rows;
			}
		}

		#endregion

		#region Methods

		[NonSerialized]
		bool _compositionChangedPending;
		[NonSerialized]
		int _updateCounter;

		/// <summary>
		/// Queues a change event for this <see cref="LibraryComposition"/>. Faster operation when multiple changes are don to the <see cref="Rows"/>.
		/// Do not forget to call EndUpdate afterward.
		/// </summary>
		public void BeginUpdate()
		{
			// Calls nest: each BeginUpdate needs a matching EndUpdate before Changed can fire.
			_updateCounter++;
		}

		/// <summary>
		/// Stops queue and fires <see cref="Changed"/> event if something changed while updating.
		/// </summary>
		public void EndUpdate()
		{
			// The counter never goes below zero, so an extra EndUpdate does nothing to it.
			if (_updateCounter > 0)
				_updateCounter--;

			// Updating finished, fire event now if something changed meanwhile.
			if (_updateCounter == 0 && _compositionChangedPending)
			{
				_compositionChangedPending = false;
				OnChanged(EventArgs.Empty);
			}
		}

		public LibraryComposition Clone()
		{
			var clone = new LibraryComposition(true);
			foreach (var row in _rows)
			{
				clone._rows.AddItemInternal(row.Clone());
			}
			return clone;
		}

		/// <summary>
		/// Inserts any missing standard row at its fixed position 0, 1 or 2. The indexes are valid
		/// only if the rows before each one already exist.
		/// </summary>
		void CheckCompleteness()
		{
			if (!(_rows.Any(row => row.Property == Metadata.LibraryPropertyDescriptor.FullName)))
				_rows.InsertItemInternal(0, new LibraryCompositionRow(Metadata.LibraryPropertyDescriptor.FullName, true));

			if (!(_rows.Any(row => row.Property == Metadata.LibraryPropertyDescriptor.Notes)))
				_rows.InsertItemInternal(1, new LibraryCompositionRow(Metadata.LibraryPropertyDescriptor.Notes, false));


			if (!(_rows.Any(row => row.Property == Metadata.LibraryPropertyDescriptor.Locations)))
				_rows.InsertItemInternal(2, new LibraryCompositionRow(Metadata.LibraryPropertyDescriptor.Locations, false));

		}
		public bool IsRowVisible(Metadata.LibraryPropertyDescriptor property) => _rows.Any(row => (row.Property == property) && row.Visible);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public void LoadXml(System.Xml.XmlReader r, Version version)
		{
			// A new collection replaces the old one, so handlers attached to the old collection no
			// longer fire.
			_rows = new LibraryCompositionRowCollection();

			var didFinishReadingCorrectly = false;

			while (r.Read())
			{
				if ((r.NodeType == System.Xml.XmlNodeType.Element) && (r.Name == "Rows"))
				{
					using (var rr = r.ReadSubtree())
					{
						while (rr.ReadToFollowing("Row"))
						{
							using (var srr = rr.ReadSubtree())
							{
								try
								{
									var row = new LibraryCompositionRow();
									row.LoadXml(srr, version);
									_rows.AddItemInternal(row);
								}
								catch (Exception ex)
								{
									ApplicationInsights.Telemetry.TrackException(ex);
									// Despite its name, this flag is set when reading a row fails,
									// and it forces a reset to the defaults.
									didFinishReadingCorrectly = true;
								}
							}
						}
						// If the _rows.Count is wrong only create the default rows for a new composition
						if (_rows.Count != 3)
							Reset();
					}
				}
			}
			// We've got some problems => create the standard composition from scratch if there was an exception or the row count is wrong
			if ((didFinishReadingCorrectly) || _rows.Count != 3)
				Reset();

			// Automatically call OnChanged when one of the Rows notifies that it changed in any way.
			_rows.CollectionChanged += _rows_CollectionChanged;
		}

		/// <summary>
		/// Rebuilds the three default rows with notification suspended, then raises one reset
		/// notification in place of several adds. Only FullName starts visible.
		/// </summary>
		public void Reset()
		{
			_rows.SuspendNotification();
			_rows.ClearInternal();

			_rows.AddItemInternal(new LibraryCompositionRow(Metadata.LibraryPropertyDescriptor.FullName, true));
			_rows.AddItemInternal(new LibraryCompositionRow(Metadata.LibraryPropertyDescriptor.Notes, false));
			_rows.AddItemInternal(new LibraryCompositionRow(Metadata.LibraryPropertyDescriptor.Locations, false));

			_rows.ResumeNotification(false, false);
			_rows.RaiseReset();
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public void SaveXml(System.Xml.XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);
			w.WriteStartElement("Rows");
			foreach (var row in _rows)
			{
				row.SaveXml(w, "Row");
			}
			w.WriteEndElement();
			w.WriteEndElement();
		}

		#endregion

		#region Event Handlers

		void _rows_CollectionChanged(object sender, Collections.CollectionChangedEventArgs<LibraryCompositionRow> e)
		{
			OnChanged(EventArgs.Empty);
		}

		#endregion
	}
}
