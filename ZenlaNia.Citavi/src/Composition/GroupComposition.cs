/*
 * Holds which group properties appear in a composed group document, as an ordered row collection
 * with one row each for FullName, Notes, KnowledgeItems and References. A change to the row
 * collection raises Changed, unless BeginUpdate calls are outstanding. In that case one Changed is
 * raised when the matching EndUpdate brings the counter back to zero. Rows are saved to and loaded
 * from XML, and after loading any missing property is restored with its default visibility.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class GroupComposition
	{
		private GroupCompositionRowCollection _rows;
		[NonSerialized]
		private bool _compositionChangedPending;
		[NonSerialized]
		private int _updateCounter;

		[field: NonSerialized()]
		public event EventHandler Changed;

		#region Class methods

		/// <summary>
		/// While updates are open the event is only flagged as pending; EndUpdate raises it later.
		/// </summary>
		protected virtual void OnChanged(EventArgs e)
		{
			if (this._updateCounter > 0)
			{
				this._compositionChangedPending = true;
				return;
			}

			if (this.Changed != null)
				Environment.SendEvent((d) => { this.Changed(this, e); });
		}

		#endregion

		/// <summary>
		/// Reset fills the four default rows before the handler is attached, so construction raises
		/// no Changed.
		/// </summary>
		public GroupComposition()
		{
			this._rows = new GroupCompositionRowCollection();
			this.Reset();
			this._rows.CollectionChanged += _rows_CollectionChanged;
		}

		/// <summary>
		/// Leaves the collection empty so Clone can fill it with copied rows; the flag argument
		/// only selects this overload.
		/// </summary>
		private GroupComposition(bool clone)
		{
			this._rows = new GroupCompositionRowCollection();
			this._rows.CollectionChanged += _rows_CollectionChanged;
		}

		/// <summary>
		/// Rows are added in the given order with no completeness check.
		/// </summary>
		[JsonConstructor]
		private GroupComposition(IEnumerable<GroupCompositionRow> rows)
		{
			this._rows = new GroupCompositionRowCollection();
			foreach (var item in rows)
			{
				this._rows.AddItemInternal(item);
			}
			this._rows.CollectionChanged += _rows_CollectionChanged;
		}

		public GroupCompositionRowCollection Rows { get { if (this._rows == null) this.Reset(); return this._rows; } }

		public void BeginUpdate() => this._updateCounter++;

		public GroupComposition Clone()
		{
			// The rows are new objects, so changing visibility on the clone leaves this
			// composition unchanged.
			var gc = new GroupComposition(clone: true);
			foreach (var item in this._rows)
			{
				gc._rows.AddItemInternal(item.Clone());
			}

			return gc;
		}

		/// <summary>
		/// Inserts missing defaults at fixed positions. Example: with only a References row,
		/// FullName goes to 0, Notes to 1 and KnowledgeItems to 2, ending with References at 3.
		/// </summary>
		private void CheckCompleteness()
		{
			if (!this._rows.Any(row => row.Property == GroupPropertyDescriptor.FullName))
				this._rows.InsertItemInternal(0, new GroupCompositionRow(GroupPropertyDescriptor.FullName, true));

			if (!this._rows.Any(row => row.Property == GroupPropertyDescriptor.Notes))
				this._rows.InsertItemInternal(1, new GroupCompositionRow(GroupPropertyDescriptor.Notes, false));

			if (!this._rows.Any(row => row.Property == GroupPropertyDescriptor.KnowledgeItems))
				this._rows.InsertItemInternal(2, new GroupCompositionRow(GroupPropertyDescriptor.KnowledgeItems, false));

			if (!this._rows.Any(row => row.Property == GroupPropertyDescriptor.References))
				this._rows.InsertItemInternal(3, new GroupCompositionRow(GroupPropertyDescriptor.References, false));
		}

		public void EndUpdate()
		{
			// Extra EndUpdate calls are ignored because the counter never drops below zero.
			if (this._updateCounter > 0)
				this._updateCounter--;

			if (this._updateCounter == 0 && this._compositionChangedPending)
			{
				this._compositionChangedPending = false;
				this.OnChanged(EventArgs.Empty);
			}
		}

		public bool IsRowVisible(GroupPropertyDescriptor property)
		{
			// A property with no row counts as hidden.
			return this._rows.Any(row => row.Property == property && row.Visible);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void LoadXml(XmlReader r, Version version)
		{
			// Loading replaces the whole row collection rather than merging into it.
			this._rows = new GroupCompositionRowCollection();

			var hasException = false;

			while (r.Read())
			{
				if (r.NodeType != XmlNodeType.Element)
					continue;

				switch (r.Name)
				{
					case "Rows":
						using (var s = r.ReadSubtree())
						{
							while (s.ReadToFollowing("Row"))
							{
								using (var rr = s.ReadSubtree())
								{
									try
									{
										var g = new GroupCompositionRow();
										g.LoadXml(rr, version);
										this._rows.AddItemInternal(g);
									}
									catch (Exception ex)
									{
										// A row that fails to load is reported to telemetry and
										// skipped, and reading continues with the next row.
										hasException = true;
										ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
									}
								}
							}
						}
						if (this._rows.Count != 4)
							this.CheckCompleteness();
						break;
				}
			}

			if (hasException || this._rows.Count != 4)
				this.CheckCompleteness();
			// The handler is attached only after loading, so rebuilding the rows raises no
			// Changed.
			this._rows.CollectionChanged += _rows_CollectionChanged;
		}

		public void Reset()
		{
			// Notification is suspended while the rows are rebuilt, then a single reset is raised
			// for the finished set.
			this._rows.SuspendNotification();
			this._rows.ClearInternal();
			this._rows.AddItemInternal(new GroupCompositionRow(GroupPropertyDescriptor.FullName, true));
			this._rows.AddItemInternal(new GroupCompositionRow(GroupPropertyDescriptor.Notes, false));
			this._rows.AddItemInternal(new GroupCompositionRow(GroupPropertyDescriptor.KnowledgeItems, false));
			this._rows.AddItemInternal(new GroupCompositionRow(GroupPropertyDescriptor.References, false));
			this._rows.ResumeNotification(false, false);
			this._rows.RaiseReset();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Save(XmlWriterSafe w, string localName)
		{
			// Writes the Rows and Row elements that LoadXml reads back.
			w.WriteStartElement(localName);
			w.WriteStartElement("Rows");
			foreach (var rowComposition in this._rows)
			{
				rowComposition.SaveXml(w, "Row");
			}
			w.WriteEndElement();
			w.WriteEndElement();
		}

		private void _rows_CollectionChanged(object sender, CollectionChangedEventArgs<GroupCompositionRow> e)
		{
			this.OnChanged(EventArgs.Empty);
		}
	}
}
