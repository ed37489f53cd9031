/*
 * A repeater over KnowledgeItem values whose rows are QuotationSmartRepeaterRow instances and
 * whose layout follows a KnowledgeItemComposition. The composition is created on first read and
 * subscribed to at once. Assigning a different one moves the Changed subscription to it and resets
 * the layout. Every Changed event from the current composition also resets the layout.
 */
using System;
using System.ComponentModel;
using ZenlaNia.Collections;
using System.Windows.Forms;
using ZenlaNia.Citavi.Composition;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	public class QuotationSmartRepeater : SmartRepeater<KnowledgeItem>
	{
		public QuotationSmartRepeater() {}

		internal override bool AllowInvokeOnSizeChanged => false;

		private KnowledgeItemComposition _knowledgeItemComposition;
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZenlaNia.Citavi.Composition.KnowledgeItemComposition KnowledgeItemComposition
		{
			get
			{
				if (_knowledgeItemComposition == null)
				{
					// The lazy path subscribes but does not call ResetLayout, so a first read
					// never forces a relayout.
					_knowledgeItemComposition = new ZenlaNia.Citavi.Composition.KnowledgeItemComposition();
					ObserveKnowledgeItemComposition(true);
				}
				return  _knowledgeItemComposition;
			}
			set
			{
				// Null is rejected so that ObserveKnowledgeItemComposition can always dereference
				// the field after assignment.
				if (value == null) throw new System.ArgumentNullException("KnowledgeItemComposition");
				if (value == _knowledgeItemComposition) return;
				// The old composition is unsubscribed first, so its later changes no longer reset
				// this repeater's layout.
				if (_knowledgeItemComposition != null) ObserveKnowledgeItemComposition(false);
				_knowledgeItemComposition = value;
				ObserveKnowledgeItemComposition(true);
				ResetLayout();
			}
		}

		internal override SmartRepeaterRow<KnowledgeItem> CreateRow()
		{
			return new QuotationSmartRepeaterRow(this);
		}

		private void ObserveKnowledgeItemComposition(bool start)
		{
			if (start) _knowledgeItemComposition.Changed += knowledgeItemComposition_Changed;
			else _knowledgeItemComposition.Changed -= knowledgeItemComposition_Changed;
		}

		void knowledgeItemComposition_Changed(object sender, EventArgs e)
		{
			ResetLayout();
		}
	}
}
