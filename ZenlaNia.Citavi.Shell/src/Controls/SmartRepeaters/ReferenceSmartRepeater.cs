/*
 * Shows references in a smart repeater tied to a bibliography composition. The composition is
 * either created lazily or assigned. Its Changed event is observed so that any change resets the
 * layout; the subscription moves on reassignment and is removed on dispose.
 * ShouldIgnoreDataSourceChange uses the composition's row visibility to ignore instance changes
 * whose triggering property the composition hides.
 */
using System;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	public class ReferenceSmartRepeater : SmartRepeater<Reference>
	{
		private BibliographyComposition _bibliographyComposition;
		private bool _showLineAfterLastProperty = true;

		public ReferenceSmartRepeater() { }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BibliographyComposition BibliographyComposition
		{
			// The first read creates an empty composition and subscribes to it, so callers never
			// get null.
			get
			{
				if (_bibliographyComposition == null)
				{
					_bibliographyComposition = new BibliographyComposition();
					ObserveBibliographyComposition(true);
				}
				return _bibliographyComposition;
			}
			// Null is rejected. The old composition is unsubscribed before the new one is
			// observed, so only the current one can reset the layout, which is then rebuilt.
			set
			{
				if (value == null) throw new ArgumentNullException("BibliographyComposition");
				if (value == _bibliographyComposition) return;
				if (_bibliographyComposition != null) ObserveBibliographyComposition(false);
				_bibliographyComposition = value;
				ObserveBibliographyComposition(true);
				ResetLayout();
			}
		}
		[DefaultValue(true)]
		public bool ShowLineAfterLastProperty
		{
			get { return _showLineAfterLastProperty; }
			set
			{
				if (value == _showLineAfterLastProperty) return;
				_showLineAfterLastProperty = value;
				ResetLayout();
			}
		}

		internal override SmartRepeaterRow<Reference> CreateRow()
		{
			return new ReferenceSmartRepeaterRow(this);
		}
		/// <summary>
		/// Unsubscribing means the composition's event no longer refers to this repeater.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_bibliographyComposition != null) ObserveBibliographyComposition(false);
			}
			base.Dispose(disposing);
		}

		private void ObserveBibliographyComposition(bool start)
		{
			if (start) _bibliographyComposition.Changed += bibliographyComposition_Changed;
			else _bibliographyComposition.Changed -= bibliographyComposition_Changed;
		}

		/// <summary>
		/// Only instance changes are decided here; reset and other change types go to the base
		/// class. A change whose first record is itself a reset, or whose trigger is not a
		/// reference property, is never ignored.
		/// </summary>
		protected override bool ShouldIgnoreDataSourceChange(CollectionChangedEventArgs<Reference> e)
		{
			switch (e.ChangeType)
			{
				case CollectionChangeType.Reset:
					break;
				case CollectionChangeType.InstanceChanged:
					if (e.Records.First().Trigger.IsReset) return false;
					ReferencePropertyDescriptor triggerProperty = e.FirstRecordTriggerProperty as ReferencePropertyDescriptor;
					if (triggerProperty == null) return false;
					switch (triggerProperty.PropertyId)
					{
						case ReferencePropertyId.AbstractNotes:
						case ReferencePropertyId.Author:
						case ReferencePropertyId.BibliographyNotes:
						case ReferencePropertyId.Cover:
						case ReferencePropertyId.CreatedBy:
						case ReferencePropertyId.ModifiedBy:
						case ReferencePropertyId.Abstract:
						case ReferencePropertyId.Additions:
						case ReferencePropertyId.OriginalPublication:
						case ReferencePropertyId.Date:
						case ReferencePropertyId.LocationsInLibrary:
						case ReferencePropertyId.PlaceOfPublication:
						case ReferencePropertyId.Quotations:
						case ReferencePropertyId.Series:
						case ReferencePropertyId.StandardNumber:
						case ReferencePropertyId.TableOfContents:
						case ReferencePropertyId.Tasks:
						case ReferencePropertyId.YearResolved:
							// Each of these is ignored when its own composition row is hidden; for
							// example, an edit to Series is skipped while the Series row is
							// unchecked.
							return !_bibliographyComposition.Rows[triggerProperty].Visible;
						case ReferencePropertyId.Evaluation:
							return !_bibliographyComposition.Rows[ReferencePropertyDescriptor.Evaluation].Visible;
						case ReferencePropertyId.Notes:
							// This field is always ignored, whatever the composition shows.
							return true;
						case ReferencePropertyId.ReferenceType:
						case ReferencePropertyId.Title:
							return false;
						// Both label properties follow the visibility of the HasLabel1 row.
						case ReferencePropertyId.Labels:
						case ReferencePropertyId.LabelsReference:
							return !_bibliographyComposition.Rows[ReferencePropertyDescriptor.HasLabel1].Visible;
						default:
							return false;
					}
			}
			return base.ShouldIgnoreDataSourceChange(e);
		}

		private void bibliographyComposition_Changed(object sender, EventArgs e)
		{
			ResetLayout();
		}
	}
}
